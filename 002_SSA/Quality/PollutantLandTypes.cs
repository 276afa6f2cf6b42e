/*
 * Models land uses for water-quality analysis. Each PollutantLandType carries sweeping times, an
 * availability value and a list of per-pollutant build-up and wash-off settings, and
 * PollutantLandTypes is the list that holds the land types. The per-pollutant settings are structs
 * keyed by a pollutant handle, so copying a land type's list copies each setting by value. The
 * collection finds a land type by entity handle or by a case-insensitive label. It also reports
 * whether a label already belongs to an object with a different handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Quality
{
    public struct BUILDUP_DATA
    {
        public BUILDUP_FUNCTION_TYPE FunctionType;
        public double MaxBuildUp;
        public double RateConstant;
        public double PowerConstant;
        public BUILDUP_NORMALIZER_TYPE NormalizerType;

        /// <summary>
        /// Changes the struct in place; when called on a copy, such as a value read through a list
        /// indexer, only that copy changes.
        /// </summary>
        public void InitDefaults()
        {
            FunctionType = BUILDUP_FUNCTION_TYPE.NONE;
            MaxBuildUp = 0.0;
            RateConstant = 0.0;
            PowerConstant = 0.0;
            NormalizerType = BUILDUP_NORMALIZER_TYPE.LAND_AREA;
        }
    }

    public struct WASHOFF_DATA
    {
        public WASHOFF_FUNCTION_TYPE FunctionType;
        public double C1Cofficent;
        public double C2Cofficent;
        public double CleaningEfficency;
        public double BMPEfficency;

        public void InitDefaults()
        {
            FunctionType = WASHOFF_FUNCTION_TYPE.EVENT_MEAN;
            C1Cofficent = 0.0;
            C2Cofficent = 0.0;
            CleaningEfficency = 0.0;
            BMPEfficency = 0.0;
        }
    }

    public struct POLLUTANT_DEFINATION
    {
        public long PollutantHandle;
        public BUILDUP_DATA BuildUpData;
        public WASHOFF_DATA WashOffData;

        /// <summary>
        /// Resets the handle to -1 and both nested parts to their starting values. A
        /// default(POLLUTANT_DEFINATION) that never calls this has a handle of 0 instead.
        /// </summary>
        public void InitDefaults()
        {
            PollutantHandle = -1;
            BuildUpData.InitDefaults();
            WashOffData.InitDefaults();
        }

        /// <summary>
        /// The two new assignments make each struct field definitely assigned before a method is
        /// called on it, and InitDefaults then gives them their real starting values. For example,
        /// new POLLUTANT_DEFINATION(12) has handle 12, FunctionType NONE and wash-off type
        /// EVENT_MEAN.
        /// </summary>
        public POLLUTANT_DEFINATION(long Handle)
        {
            PollutantHandle = Handle;
            BuildUpData = new BUILDUP_DATA();
            WashOffData = new WASHOFF_DATA();
            BuildUpData.InitDefaults();
            WashOffData.InitDefaults();
        }
    }


    public class PollutantLandType : SOLLETROObject, ICloneable
    {
        #region Members

        private string m_Description;
        private TimeSpan m_SweepingInterval;
        private TimeSpan m_LastSwept;
        private double m_Availability;
        private List<POLLUTANT_DEFINATION> m_LstPollutantDefinations;


        #endregion


        public PollutantLandType()
        {
            InitDefaults();   
        }

        public PollutantLandType(PollutantLandType ObjToCopy)
            : base(ObjToCopy)
        {
            m_Description = ObjToCopy.Description;
            m_SweepingInterval = ObjToCopy.SweepingInterval;
            m_LastSwept = ObjToCopy.LastSwept;
            m_Availability = ObjToCopy.Availability;
            // Builds a new list, and since its entries are struct copies, changing an entry in the
            // copy leaves the source's entries unchanged. If the source's list is null, the List
            // constructor throws ArgumentNullException.
            m_LstPollutantDefinations = new List<POLLUTANT_DEFINATION>(ObjToCopy.LstPollutantDefinations);
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public TimeSpan SweepingInterval
        {
            get { return m_SweepingInterval; }
            set { m_SweepingInterval = value; }
        }

        public TimeSpan LastSwept
        {
            get { return m_LastSwept; }
            set { m_LastSwept = value; }
        }

        public double Availability
        {
            get { return m_Availability; }
            set { m_Availability = value; }
        }

        public List<POLLUTANT_DEFINATION> LstPollutantDefinations
        {
            get { return m_LstPollutantDefinations; }
            set { m_LstPollutantDefinations = value; }
        }

        private void InitDefaults()
        {
            m_Description = string.Empty;
            // new TimeSpan() is zero, so both sweeping times start at TimeSpan.Zero.
            m_SweepingInterval = new TimeSpan();
            m_LastSwept = new TimeSpan();
            m_Availability = 0.0;
            m_LstPollutantDefinations = new List<POLLUTANT_DEFINATION>();   
        }
        
        #region ICloneable Members

        /// <summary>
        /// Mirrors the copy constructor, but starts from InitDefaults, sets values through the
        /// properties and copies EntityHandle explicitly, so the clone keeps the source's handle
        /// and gets its own list of definition copies.
        /// </summary>
        public object Clone()
        {
            PollutantLandType CloneObj = new PollutantLandType();
            CloneObj.CopyProperties(this);
            CloneObj.EntityHandle = this.EntityHandle;
            CloneObj.Description = this.Description;
            CloneObj.SweepingInterval = this.SweepingInterval;
            CloneObj.LastSwept = this.LastSwept;
            CloneObj.Availability = this.Availability;
            CloneObj.LstPollutantDefinations = new List<POLLUTANT_DEFINATION>(this.LstPollutantDefinations);
            return CloneObj;
        }

        #endregion
    }

    public class PollutantLandTypes : List<PollutantLandType>
    {
        #region Constructor and Destructor
        
        public PollutantLandTypes()
            : base() { }

        /// <summary>
        /// Fills the new collection from the result of ObjToCopy.Clone(), which ToList turns into a
        /// list before AddRange; the items added are whatever that Clone call returns.
        /// </summary>
        public PollutantLandTypes(PollutantLandTypes ObjToCopy)
        {
            this.AddRange(ObjToCopy.Clone().ToList());
        }
        #endregion //Constructor and Destructor

        #region Properties
        /// <summary>
        /// True when the collection holds no items.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (this == null)
                    return true;
                else if (!(this.Count > 0))
                    return true;
                else
                    return false;
            }
        }

        #endregion //Properties

        #region public Methods

        /// <summary>
        /// Collects every match into a temporary list and returns the first, or null when nothing
        /// matches or SearchParamter is neither handled value. For a handle search, each item's
        /// handle is compared with Convert.ToInt64(SearchValue): 5, 5L and "5" all match handle 5,
        /// null becomes 0, and a non-numeric string throws FormatException once the list has items.
        /// For a label search both sides are upper-cased, so "urban" finds "Urban", while a null
        /// SearchValue or Label throws.
        /// </summary>
        public PollutantLandType GetPollutantLandType(POLLUTANTLAND_TYPE_SEARCH_ON SearchParamter, object SearchValue)
        {
            PollutantLandTypes TempLandTypes = new PollutantLandTypes();
            IEnumerable<PollutantLandType> CurrPollutantLandType;

            try
            {
                switch (SearchParamter)
                {
                    case POLLUTANTLAND_TYPE_SEARCH_ON.ON_ENTITY_HANDLE:
                        CurrPollutantLandType = from PollutantLandType in this where PollutantLandType.EntityHandle == Convert.ToInt64(SearchValue) select PollutantLandType;
                        TempLandTypes.AddRange(CurrPollutantLandType);
                        break;
                    case POLLUTANTLAND_TYPE_SEARCH_ON.ON_LABEL:
                        CurrPollutantLandType = from PollutantLandType in this where PollutantLandType.Label.ToUpper() == SearchValue.ToString().ToUpper() select PollutantLandType;
                        TempLandTypes.AddRange(CurrPollutantLandType);
                        break;
                }
                // When several items match, the one earliest in list order is returned.
                if (TempLandTypes != null && TempLandTypes.Count > 0)
                    return TempLandTypes.ElementAt(0);
                else
                    return null;

            }
            catch
            {
                // Rethrows unchanged, which keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns true when the first item labelled IDToCheck has a handle other than Handle, and
        /// false for an empty list or an unused label. Unlike the label search, the match is
        /// case-sensitive. For example, with "LT1" on handle 5, ("LT1", 5) is false because the
        /// match is the object itself, ("LT1", 7) is true, and ("lt1", 7) is false.
        /// </summary>
        public bool IsDuplicateID(string IDToCheck,long Handle)
        {
            PollutantLandType LandType = null;
            if (IsEmpty)
                return false;
            LandType = this.FirstOrDefault(CurrSnowPack => CurrSnowPack.Label == IDToCheck);
            if (LandType == null)
                return false;
            if (LandType.EntityHandle == Handle)
                return false;
            else
                return true;
        }

        #endregion
    }
}
