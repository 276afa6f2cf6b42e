/*
 * Holds the settings for one simulation run: run and report start and end dates and times, sweep
 * window, time steps, which processes to compute, routing options, external file maps and batch
 * storm options. AnalysisOption keeps these in private fields behind plain get/set properties, and
 * IsVariableStep is the only derived value. A new instance gets its values from InitDefaults, and
 * the copy constructor fills the fields from another instance through CopyAnalysisOption. The two
 * structs nest the batch settings: BATCH_ANALYSIS_OPTIONS holds one SINGLE_STROM_OPTIONS plus
 * three lists of MULTIPLE_STROM_OPTIONS. Each struct has InitDefaults, and the batch struct also
 * has CopyProperties.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// A value type, so every copy, including each element read out of a List, is independent of
    /// the others. Its OutputFileName is null until InitDefaults runs.
    /// </summary>
    public struct MULTIPLE_STROM_OPTIONS
    {
        public SINGLE_STROM_OPTIONS StormOptions;
        public string OutputFileName;
        public bool IsEnabled;

        /// <summary>
        /// After this call the entry has an empty file name, is disabled and holds a freshly
        /// constructed storm options value.
        /// </summary>
        public void InitDefaults()
        {
            StormOptions = new SINGLE_STROM_OPTIONS();
            OutputFileName = string.Empty;
            IsEnabled = false;
        }
    }

    /// <summary>
    /// Because this is a struct, assigning it copies the fields. The three List fields are
    /// references, though, so a copy still shares the same lists until InitDefaults or
    /// CopyProperties gives it new ones.
    /// </summary>
    public struct BATCH_ANALYSIS_OPTIONS
    {
        public SINGLE_STROM_OPTIONS SingleStormOptions;
        public List<MULTIPLE_STROM_OPTIONS> IDFMultipleStormOptions;
        public List<MULTIPLE_STROM_OPTIONS> RaingageMultipleStormOptions;
        public List<MULTIPLE_STROM_OPTIONS> UKMultipleStormOptions;
        public bool IsBatchRun;
        public long OutputTimeSeriesHandle;
        public int OutputReturnPeriod;

        /// <summary>
        /// Replaces every field, so any lists held before are dropped rather than cleared. Lists
        /// that other copies of this struct still reference are left as they were.
        /// </summary>
        public void InitDefaults()
        {
            SingleStormOptions = new SINGLE_STROM_OPTIONS();
            IDFMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>();
            RaingageMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>();
            UKMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>();
            IsBatchRun = false;
            // -1 is the value used here when no time series is set. Outlet and Outfall use the
            // same convention for their handles.
            OutputTimeSeriesHandle = -1;
            OutputReturnPeriod = 0;
            SingleStormOptions.InitDefaults();
        }

        /// <summary>
        /// Builds new lists that hold the source's elements. Since MULTIPLE_STROM_OPTIONS is a
        /// struct, the elements are copied by value, and adding or removing entries later does not
        /// affect the source. The source's three lists must not be null: a default-constructed
        /// struct that never went through InitDefaults makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        public void CopyProperties(BATCH_ANALYSIS_OPTIONS BatchRunOptions)
        {
            SingleStormOptions = new SINGLE_STROM_OPTIONS();
            IDFMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>(BatchRunOptions.IDFMultipleStormOptions);
            RaingageMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>(BatchRunOptions.RaingageMultipleStormOptions);
            UKMultipleStormOptions = new List<MULTIPLE_STROM_OPTIONS>(BatchRunOptions.UKMultipleStormOptions);
            IsBatchRun = BatchRunOptions.IsBatchRun;
            OutputTimeSeriesHandle = BatchRunOptions.OutputTimeSeriesHandle;
            OutputReturnPeriod = BatchRunOptions.OutputReturnPeriod;
            SingleStormOptions.CopyProperties(BatchRunOptions.SingleStormOptions);
            
        }
    }

    /// <summary>
    /// A mutable container whose properties read and write the fields directly, with no checks on
    /// ranges or ordering. For example, nothing stops EndDate from being set earlier than
    /// StartDate.
    /// </summary>
    public class AnalysisOption
    {
        #region Class Members
        private DateTime m_StartDate;
        private DateTime m_StartTime;
        private DateTime m_EndDate;
        private DateTime m_EndTime;
        private bool m_IsStartReportingOn;
        private DateTime m_ReportStartDate;
        private DateTime m_ReportStartTime;
        private DateTime m_SweepStart;
        private DateTime m_SweepEnd;
        private double m_DryDays;
        private TimeSpan m_ReportStep;
        private TimeSpan m_WetStep;
        private TimeSpan m_DryStep;
        private TimeSpan m_RoutingStep;
        private bool m_IsComputeRunoff;
        private bool m_IsComputeFlowRouting;
        private bool m_IsComputeWaterQaulity;
        private bool m_IsComputeGorundWater;
        private bool m_IsComputeSnowMelt;
        private INTIAL_TERMS m_InitalTerm;
        private double m_LengtheningStep;
        private double m_MinSurfaceArea;
        private double m_SafetyFactor;
        private FLOW_CONDITION m_SuperCrticalFlowCond;
        private Dictionary<int, string> m_ReadExternalFiles;
        private Dictionary<int, string> m_WriteExternalFiles;
        private BATCH_ANALYSIS_OPTIONS m_BatchRunOptions;
        #endregion

        #region Constructors
        public AnalysisOption()
        {
            InitDefaults();
        }

        /// <summary>
        /// Does not call InitDefaults. The fields come only from CopyAnalysisOption, and ObjToCopy
        /// must not be null.
        /// </summary>
        public AnalysisOption(AnalysisOption ObjToCopy)
        {
            CopyAnalysisOption(ObjToCopy);
        }
        #endregion

        #region Properties

        public DateTime StartDate 
        {
            get { return this.m_StartDate; }
            set { this.m_StartDate = value; }
        }

        public DateTime StartTime
        {
            get { return this.m_StartTime; }
            set { this.m_StartTime = value; }
        }

        public DateTime EndDate 
        {
            get { return this.m_EndDate; }
            set { this.m_EndDate = value; }
        }

        public DateTime EndTime
        {
            get { return this.m_EndTime; }
            set { this.m_EndTime = value; }
        }

        public bool IsStartReportingOn 
        {
            get { return this.m_IsStartReportingOn; }
            set { this.m_IsStartReportingOn = value; }
        }

        public DateTime ReportStartDate 
        {
            get { return this.m_ReportStartDate; }
            set { this.m_ReportStartDate = value; } 
        }

        public DateTime ReportStartTime
        {
            get { return this.m_ReportStartTime; }
            set { this.m_ReportStartTime = value; }
        }
        
        public DateTime SweepStart 
        {
            get { return this.m_SweepStart; }
            set { this.m_SweepStart = value; }
        }
        
        public DateTime SweepEnd 
        {
            get { return this.m_SweepEnd; }
            set { this.m_SweepEnd = value; }
        }

        public double DryDays
        {
            get { return this.m_DryDays; }
            set { this.m_DryDays = value; }
        }
        
        public TimeSpan ReportStep
        {
            get { return this.m_ReportStep; }
            set { this.m_ReportStep = value; }
        }

        public TimeSpan WetStep
        {
            get { return this.m_WetStep; }
            set { this.m_WetStep = value; }
        }
        
        public TimeSpan DryStep
        {
            get { return this.m_DryStep; }
            set { this.m_DryStep = value; }
        }
        
        public TimeSpan RoutingStep
        {
            get { return this.m_RoutingStep; }
            set { this.m_RoutingStep = value; }
        }
        
        public bool IsComputeRunoff 
        {
            get { return this.m_IsComputeRunoff; }
            set { this.m_IsComputeRunoff = value; }
        }

        public bool IsComputeFlowRouting 
        {
            get { return this.m_IsComputeFlowRouting; }
            set { this.m_IsComputeFlowRouting = value; }
        }

        public bool IsComputeWaterQaulity 
        {
            get { return this.m_IsComputeWaterQaulity; }
            set { this.m_IsComputeWaterQaulity = value;}
        }

        public bool IsComputeGorundWater 
        {
            get { return this.m_IsComputeGorundWater; }
            set { this.m_IsComputeGorundWater = value;}
        }

        public bool IsComputeSnowMelt 
        {
            get { return this.m_IsComputeSnowMelt; }
            set { this.m_IsComputeSnowMelt = value; }
        }

        public INTIAL_TERMS InitalTerm 
        {
            get { return this.m_InitalTerm; }
            set {this.m_InitalTerm = value;}
        }

        public double LengtheningStep
        {
            get { return this.m_LengtheningStep; }
            set { this.m_LengtheningStep = value; }
        }

        public double MinSurfaceArea
        {
            get { return this.m_MinSurfaceArea; }
            set { this.m_MinSurfaceArea = value; }
        }

        /// <summary>
        /// Derived from SafetyFactor alone: it is false only when the factor is exactly 0.0, and
        /// true for any other value, including negative ones. With the default of 0.75 it is true,
        /// and setting SafetyFactor to 0 switches it off.
        /// </summary>
        public bool IsVariableStep
        {
            get
            {
                if (m_SafetyFactor == 0.0) return false;

                return true;
            }
            
        }
        
        public double SafetyFactor
        {
            get { return this.m_SafetyFactor; }
            set { this.m_SafetyFactor = value; }
        }

        public FLOW_CONDITION SuperCrticalFlowCond
        {
            get { return this.m_SuperCrticalFlowCond; }
            set { this.m_SuperCrticalFlowCond = value; }
        }

        public Dictionary<int, string> ReadExternalFiles
        {
            get { return this.m_ReadExternalFiles; }
            set { this.m_ReadExternalFiles = value; }
        }

        public Dictionary<int, string> WriteExternalFiles
        {
            get { return this.m_WriteExternalFiles; }
            set { this.m_WriteExternalFiles = value; }
        }

        /// <summary>
        /// Returns a copy of the struct. Calling InitDefaults or CopyProperties on the getter's
        /// result does not change this object, so assign the whole struct back. Adding to one of
        /// its lists does reach the stored options, because the list references are shared.
        /// </summary>
        public BATCH_ANALYSIS_OPTIONS BatchRunOptions
        {
            get { return this.m_BatchRunOptions; }
            set { this.m_BatchRunOptions = value; }
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// Called only from the parameterless constructor. It sets each setting to a starting
        /// value, and the batch options are set last through their own InitDefaults.
        /// </summary>
        private void InitDefaults()
        {
            this.m_ReadExternalFiles = new Dictionary<int, string>();
            this.m_WriteExternalFiles = new Dictionary<int, string>();

            this.m_InitalTerm = INTIAL_TERMS.PARTIAL;
            this.m_SuperCrticalFlowCond = FLOW_CONDITION.BOTH;

            // Convert.ToDateTime on a DateTime returns that value, so the start, end and report
            // start dates carry the current time of day as well as today's date.
            this.m_StartDate = Convert.ToDateTime(DateTime.Now, System.Globalization.CultureInfo.InvariantCulture);
            this.m_StartTime = Convert.ToDateTime("00:00:00");
            
            this.m_EndDate = Convert.ToDateTime(DateTime.Now, System.Globalization.CultureInfo.InvariantCulture);
            this.m_EndTime = Convert.ToDateTime("00:00:00");

            this.m_ReportStartDate = Convert.ToDateTime(DateTime.Now, System.Globalization.CultureInfo.InvariantCulture);
            this.m_ReportStartTime = Convert.ToDateTime("00:00:00", System.Globalization.CultureInfo.InvariantCulture);

            // Invariant culture reads month first, so "01/01" gives January 1 and "12/31" gives
            // December 31, both in the current year.
            this.m_SweepStart = Convert.ToDateTime("01/01", System.Globalization.CultureInfo.InvariantCulture);
            this.m_SweepEnd = Convert.ToDateTime("12/31", System.Globalization.CultureInfo.InvariantCulture);


            // The routing step is 30 seconds, the wet and report steps are 5 minutes and the dry
            // step is 1 hour.
            this.m_RoutingStep = TimeSpan.Parse("00:00:30");
            this.m_WetStep = TimeSpan.Parse("00:05:00");
            this.m_DryStep = TimeSpan.Parse("01:00:00");
            this.m_ReportStep = TimeSpan.Parse("00:05:00");

            this.m_DryDays = 0.0;
            // Being non-zero, this value makes IsVariableStep true by default.
            this.m_SafetyFactor = 0.75;
            this.m_LengtheningStep = 0.0;
            this.m_MinSurfaceArea = 0.0;

            this.m_IsComputeWaterQaulity = false;
            this.m_IsComputeSnowMelt = false;
            this.m_IsComputeRunoff = false;
            this.m_IsComputeGorundWater = false;
            this.m_IsComputeFlowRouting = false;

            // The struct is assigned first and then initialised in place through the field. Doing
            // this through the BatchRunOptions property would only change a copy.
            this.m_BatchRunOptions = new BATCH_ANALYSIS_OPTIONS();
            this.m_BatchRunOptions.InitDefaults();
        }

        /// <summary>
        /// ObjToCopy is read through its public properties. The dictionaries are rebuilt, so adding
        /// or removing keys later does not affect the source.
        /// </summary>
        private void CopyAnalysisOption(AnalysisOption ObjToCopy)
        {
            // The new Dictionary takes the source's pairs. The source dictionaries must not be
            // null, or the constructor throws.
            this.m_ReadExternalFiles = new Dictionary<int,string>(ObjToCopy.ReadExternalFiles);
            this.m_WriteExternalFiles = new Dictionary<int, string>(ObjToCopy.WriteExternalFiles);

            this.m_InitalTerm = ObjToCopy.InitalTerm;
            this.m_SuperCrticalFlowCond = ObjToCopy.SuperCrticalFlowCond;

            this.m_StartDate = ObjToCopy.StartDate;
            this.m_StartTime = ObjToCopy.StartTime;

            this.m_EndDate = ObjToCopy.EndDate;
            this.m_EndTime = ObjToCopy.EndTime;

            this.m_ReportStartDate = ObjToCopy.ReportStartDate;
            this.m_ReportStartTime = ObjToCopy.ReportStartTime;

            this.m_SweepStart = ObjToCopy.SweepStart;
            this.m_SweepEnd = ObjToCopy.SweepEnd;

            this.m_RoutingStep = ObjToCopy.RoutingStep;
            this.m_WetStep = ObjToCopy.WetStep;
            this.m_DryStep = ObjToCopy.DryStep;
            this.m_ReportStep = ObjToCopy.ReportStep;

            this.m_DryDays = ObjToCopy.DryDays;
            this.m_SafetyFactor = ObjToCopy.SafetyFactor;
            this.m_LengtheningStep = ObjToCopy.LengtheningStep;
            this.m_MinSurfaceArea = ObjToCopy.MinSurfaceArea;

            this.m_IsComputeWaterQaulity = ObjToCopy.IsComputeWaterQaulity;
            this.m_IsComputeSnowMelt = ObjToCopy.IsComputeSnowMelt;
            this.m_IsComputeRunoff = ObjToCopy.IsComputeRunoff;
            this.m_IsComputeGorundWater = ObjToCopy.IsComputeGorundWater;
            this.m_IsComputeFlowRouting = ObjToCopy.IsComputeFlowRouting;

            // The struct gets its own lists through CopyProperties instead of sharing the source's
            // list references, as a plain struct assignment would.
            this.m_BatchRunOptions = new BATCH_ANALYSIS_OPTIONS();
            this.m_BatchRunOptions.CopyProperties(ObjToCopy.BatchRunOptions);
        }
        #endregion
    }
}
