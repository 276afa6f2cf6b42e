/*
 * Stores a set of multiplier lists and a selected pattern type, and supports copying and lookup. A
 * new Pattern starts with 7 daily, 24 weekend and 12 monthly multipliers all set to 1.0, 24 preset
 * hourly multipliers, and an empty MultiplierData list. The copy constructor and Clone give the
 * new object its own lists, so editing one pattern's multipliers leaves the other unchanged.
 * Patterns is a List of Pattern that adds a copy constructor and GetPattern. GetPattern finds the
 * first pattern whose entity handle or label matches, comparing labels without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    /// <summary>
    /// Semantics: Holds the pattern with multiple named periodic adjustment factors (multipliers) that 
    ///            can be assigned to demand values.
    /// </summary>
    public class Pattern : SOLLETROObject, ICloneable
    {
        #region Class Members
            private PATTERN_TYPE m_Type;                                                           //Type of the pattern (hourly, Daily,weekend or monthly).
            /// <summary>
            /// The only list the default constructor leaves empty, and no method here fills it.
            /// </summary>
            private List<double> m_MultiplierData;                                                 //Time multiplier factor based on the pattern type.
            private List<double> m_MultiplierHourly;                                               //Collection of multipliers hour by hour for the week.
            private List<double> m_MultiplierDaily;                                                //Collection of multipliers day by day for the week.
            private List<double> m_MultiplierWeekend;                                              //Collection of multipliers hour by hour for he weekend.
            private List<double> m_MultiplierMonthly;                                              //Collection of multipliers month by month for the year.
            private string m_Description;                                                          //Brief description about the pattern.
        #endregion

        #region Constructors

        /// <summary>
        /// Safe Default Constructor.
        /// </summary>
        public Pattern():base()
        {
            this.m_Type = PATTERN_TYPE.HOURLY;
            this.m_Description = String.Empty;

            this.m_MultiplierData = new List<double>();
            this.m_MultiplierDaily = new List<double>();
            this.m_MultiplierHourly = new List<double>();
            this.m_MultiplierWeekend = new List<double>();
            this.m_MultiplierMonthly = new List<double>();
            
            // Each of these appends to an empty list, so the counts come out as 7, 12, 24 and 24.
            // The hourly method clears first anyway, so it can be called again safely.
            this.SetDefaultValMultiplierDaily();
            this.SetDefaultValMultiplierMonthly();
            this.SetDefaultValMultiplierWeekend();
            this.SetDefaultValMultiplierHourly();
           

        }
        /// <summary>
        /// The base copy constructor copies the inherited state first. Each list is then rebuilt
        /// from ObjToCopy's private fields, so the two patterns never share a list.
        /// </summary>
        public Pattern(Pattern ObjToCopy):base(ObjToCopy)
        {
            this.m_Type = ObjToCopy.Type;
            this.m_MultiplierData = new List<double>(ObjToCopy.m_MultiplierData);
            this.m_MultiplierHourly=new List<double>(ObjToCopy.m_MultiplierHourly);         
            this.m_MultiplierDaily=new List<double>(ObjToCopy.m_MultiplierDaily);
            this.m_MultiplierWeekend=new List<double>(ObjToCopy.m_MultiplierWeekend);
            this.m_MultiplierMonthly=new List<double>(ObjToCopy.m_MultiplierMonthly);
            this.m_Description = ObjToCopy.Description;
        }
        #endregion

        #region Class Properties

        public PATTERN_TYPE Type
        {
            get { return this.m_Type ; }
            set { this.m_Type =  value; }
        }

        public List<double> MultiplierData
        {
            get { return this.m_MultiplierData; }
            set { this.m_MultiplierData = value; }

        }
        public List<double> MultiplierHourly
        {
            get { return this.m_MultiplierHourly; }
            set { this.m_MultiplierHourly = value; }
        }
        public List<double> MultiplierDaily
        {
            get { return this.m_MultiplierDaily; }
            set { this.m_MultiplierDaily = value; }
        }
        public List<double> MultiplierWeekend
        {
            get { return this.m_MultiplierWeekend; }
            set { this.m_MultiplierWeekend = value; }
        }
        
        public List<double> MultiplierMonthly
        {
            get { return this.m_MultiplierMonthly; }
            set { this.m_MultiplierMonthly = value; }
        }
        
        public String Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        }

        #endregion

        #region Class Methods
        
        #region Private Methods
        /// <summary>
        /// Daily, monthly and weekend filling do not clear the list first. A second call would
        /// append more 1.0 entries and change the count.
        /// </summary>
        private void SetDefaultValMultiplierDaily()
        {
            for (int i = 0; i < 7; i++)
            {
                this.m_MultiplierDaily.Add(1.0);
            }
        }


        private void SetDefaultValMultiplierMonthly()
        {
            for (int i = 1; i <= 12; i++)
            {
                this.m_MultiplierMonthly.Add(1.0);
            }
        }

        private void SetDefaultValMultiplierWeekend()
        {
            for (int i = 1; i <= 24; i++)
            {
                this.m_MultiplierWeekend.Add(1.0);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Public so that callers can reset the hourly list. Clearing first keeps it at exactly 24
        /// entries, and any previous values are replaced rather than appended to.
        /// </summary>
        public void SetDefaultValMultiplierHourly()
        {
            this.m_MultiplierHourly.Clear();

            this.m_MultiplierHourly.Add(0.7);
            this.m_MultiplierHourly.Add(0.6);
            this.m_MultiplierHourly.Add(0.4);
            this.m_MultiplierHourly.Add(0.3);
            this.m_MultiplierHourly.Add(0.35);
            this.m_MultiplierHourly.Add(1.6);
            this.m_MultiplierHourly.Add(1.7);
            this.m_MultiplierHourly.Add(1.6);
            this.m_MultiplierHourly.Add(1.0);
            this.m_MultiplierHourly.Add(0.8);
            this.m_MultiplierHourly.Add(0.7);
            this.m_MultiplierHourly.Add(0.75);
            this.m_MultiplierHourly.Add(0.8);
            this.m_MultiplierHourly.Add(0.95);
            this.m_MultiplierHourly.Add(0.8);
            this.m_MultiplierHourly.Add(0.75);
            this.m_MultiplierHourly.Add(0.9);
            this.m_MultiplierHourly.Add(1.7);
            this.m_MultiplierHourly.Add(1.8);
            this.m_MultiplierHourly.Add(1.7);
            this.m_MultiplierHourly.Add(1.3);
            this.m_MultiplierHourly.Add(1.2);
            this.m_MultiplierHourly.Add(1.0);
            // This is the last of the 24 values, at index 23.
            this.m_MultiplierHourly.Add(0.8);
            
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Returns a new Pattern as object, so callers must cast. The default constructor's lists
        /// are built and then replaced by copies of this pattern's lists.
        /// </summary>
        public Object Clone()
        {
            Pattern aNewCopyPattern=new Pattern();
    
            // Inherited state is copied first. The handle, type and description are then set
            // explicitly, so they match this pattern whatever CopyProperties does.
            aNewCopyPattern.CopyProperties(this);
            aNewCopyPattern.m_Type = this.Type;
            aNewCopyPattern.EntityHandle = this.EntityHandle;
            aNewCopyPattern.Description = this.Description;
            
            // New lists are assigned through the setters, so the clone and the original can be
            // edited separately.
            aNewCopyPattern.MultiplierData = new List<double>(this.m_MultiplierData);
            aNewCopyPattern.MultiplierHourly =new List<double>(this.m_MultiplierHourly);
            aNewCopyPattern.MultiplierDaily = new List<double>(this.m_MultiplierDaily);
            aNewCopyPattern.MultiplierWeekend = new List<double>(this.m_MultiplierWeekend);
            aNewCopyPattern.MultiplierMonthly = new List<double>(this.m_MultiplierMonthly);
            
           
            return aNewCopyPattern;
        }

        #endregion
        #endregion
    }
    #region Class :Patterns
    /// <summary>
    /// Semantics: Patterns is a derived strongly typed list of Pattern class.
    ///</summary>
    /// <remarks>
    /// Patterns class is typed to create a type safe list specific for Pattern class objects
    /// Standard List property and method will be available for this class.
    ///</remarks>
    public class Patterns : List<Pattern>
    {
        /// <summary>
        /// Default Constructor. 
        /// </summary>
        public Patterns()
        {
        }

        /// <summary>
        /// Copy Constructor
        ///</summary>
        ///<param name="ObjToCopy">Object whose construct is to be copied</param>
        public Patterns(Patterns ObjToCopy)
        {
            // The Clone result is materialised with ToList and then appended, so this list starts
            // with those items in their original order.
            this.AddRange(ObjToCopy.Clone().ToList());
        }

        
        /// <summary>
        /// This Function return the Pattern will be searched on basis of SearchParamter.
        /// </summary>
        /// <param name="SearchParamter">Enum : Entity Handle or Label</param>
        /// <param name="SearchValue">Can be any of Entity Handle,Label</param>
        public Pattern GetPattern(PATTERN_SEARCH_ON SearchParamter, object SearchValue)
        {
            // Matches are collected into a temporary list, and only its first element is returned.
            Patterns aPatterns = new Patterns();
            try
            {
                switch (SearchParamter)
                {
                    case PATTERN_SEARCH_ON.ON_ENTITY_HANDLE:
                        {
                            // SearchValue is converted inside the lambda, so it is converted once
                            // per pattern. A value that cannot be converted throws as soon as the
                            // first pattern is checked, and a null SearchValue converts to 0.
                            IEnumerable<Pattern> Selection = this.Where(CurrPattern => CurrPattern.EntityHandle == Convert.ToInt64(SearchValue));
                            aPatterns.AddRange(Selection);
                        }
                        break;
                    case PATTERN_SEARCH_ON.ON_LABEL:
                        {
                            // Both sides are upper-cased, so "p1" matches a pattern labelled "P1".
                            // A null SearchValue or a null Label throws a NullReferenceException.
                            IEnumerable<Pattern> Selection = this.Where(CurrPattern => CurrPattern.Label.ToUpper() == SearchValue.ToString().ToUpper());
                            aPatterns.AddRange(Selection);
                        }
                        break;
                }
                // If several patterns match, the earliest one in list order is returned. A
                // SearchParamter outside the two cases matches nothing.
                if (aPatterns != null && aPatterns.Count > 0)
                {
                    return aPatterns.ElementAt(0);
                }
                else
                {
                    // Null means that no pattern matched, so callers must check for it.
                    return null;
                }
            }
            catch
            {
                // Rethrows without wrapping, so the caller sees the original exception and stack
                // trace.
                throw;
            }
        }
        
    }
    #endregion
}
