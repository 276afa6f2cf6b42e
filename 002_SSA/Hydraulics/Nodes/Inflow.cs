/*
 * Holds the inflow data for a node, which an Inflow ties to its node through NodeHandle: direct
 * flow settings, per-pollutant direct inflows and dry weather flow. Each of these lives in a
 * value-type struct whose InitDefaults sets handles to -1, inflows to double.MinValue and factors
 * to 1.0. Inflow holds one of each struct plus two lists, and fills them through its private
 * InitDefaults when built with the parameterless constructor. The copy constructor and Clone both
 * give the copy new List objects. DRY_WHEATHER_DATA items also get their own TimePatternHandle
 * list through CopyDryWheatherData, because copying that struct alone would still share the list.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    using Autodesk.SOLLETRO.Data;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This structure holds data that defines the direct inflow
    /// for a specific pollutant.
    /// </summary>
    public struct DIRECT_FLOW_DATA
    {
        /// <summary>
        /// InitDefaults sets this to double.MinValue rather than 0.0. A DIRECT_FLOW_DATA made with
        /// new alone holds 0.0 here, 0 in both handles and 0.0 in ScaleFactor, so InitDefaults must
        /// run to get the -1 handles and the 1.0 factor.
        /// </summary>
        public double BaselineInflow;
        public long BaseLinePatternHandle;
        public long TimeSeriesHandle;
        public double ScaleFactor;

        public void InitDefaults()
        {
            BaselineInflow = double.MinValue;
            BaseLinePatternHandle = -1;
            TimeSeriesHandle = -1;
            ScaleFactor = 1.0;
        }
    }

    /// <summary>
    /// This structure holds data that defines the direct inflow
    /// for a specific pollutant.
    /// </summary>
    public struct DIRECT_INFLOW
    {
        public long PollutantHandle;
        public DIRECT_FLOW_DATA FlowData;
        public INFLOW_TYPE InflowType;
        public double ConversionFactor;

        public void InitDefaults()
        {
            PollutantHandle = -1;
            FlowData = new DIRECT_FLOW_DATA();
            // FlowData is a field, so this call changes the stored value in place. Through a
            // property it would act on a returned copy, and the defaults would be lost.
            FlowData.InitDefaults();
            InflowType = INFLOW_TYPE.CONCEN;
            ConversionFactor = 1.0;
        }
    }

    /// <summary>
    /// This structure hold the dry wheather inflow data.
    /// </summary>
    public struct DRY_WHEATHER_FLOW_DATA
    {
        public double AverageInflow;
        public long TimePattern1Handle;
        public long TimePattern2Handle;
        public long TimePattern3Handle;
        public long TimePattern4Handle;

        public void InitDefaults()
        {
            AverageInflow = double.MinValue;
            TimePattern1Handle = -1;
            TimePattern2Handle = -1;
            TimePattern3Handle = -1;
            TimePattern4Handle = -1;
        }
    }

    /// <summary>
    /// This structure hold the dry wheather inflow data.
    /// </summary>
    public struct DRY_WHEATHER_DATA
    {
        public long PollutantHandle;
        public double AverageInflow;
        /// <summary>
        /// This is the only reference-type member in these structs: assigning a DRY_WHEATHER_DATA
        /// copies the struct, but both copies keep the same list, so a deep copy needs
        /// CopyDryWheatherData.
        /// </summary>
        public List<long> TimePatternHandle;

        public void InitDefaults()
        {
            PollutantHandle = -1;
            AverageInflow = double.MinValue;
            TimePatternHandle = new List<long>();
        }
    }

    public class Inflow : SOLLETROObject, ICloneable
    {
        #region Constructors

        public Inflow()
        {
            InitDefaults();
        }

        public Inflow(Inflow ObjToCopy)
            : base(ObjToCopy)
        {
            m_NodeHandle = ObjToCopy.NodeHandle;
            m_RDIIHydroHandle = ObjToCopy.RDIIHydroHandle;
            m_SewershedArea = ObjToCopy.SewershedArea;
            m_DirectFlowData = ObjToCopy.DirectFlowData;
            // new List copies the elements, and DIRECT_INFLOW items are struct values, so
            // replacing an item in one list does not touch the other. Neither source list may be
            // null, since both the List constructor and ConvertAll would then throw.
            m_LstDirectInflows = new List<DIRECT_INFLOW>(ObjToCopy.LstDirectInflows);
            m_DryWheatherFlowData = ObjToCopy.DryWheatherFlowData;
            // ConvertAll runs CopyDryWheatherData on each item, so every copied item owns its own
            // TimePatternHandle list.
            m_LstDryWheatherInflows = ObjToCopy.LstDryWheatherInflows.ConvertAll(CopyDryWheatherData);
            m_DirectInflow = ObjToCopy.DirectInflow;
            m_DryWheatherData = CopyDryWheatherData(ObjToCopy.DryWheatherData);
        }

        #endregion Constructors

        #region Public Properties

        private long m_NodeHandle;
        private long m_RDIIHydroHandle;
        private double m_SewershedArea;
        private DIRECT_FLOW_DATA m_DirectFlowData;
        private List<DIRECT_INFLOW> m_LstDirectInflows;
        private DRY_WHEATHER_FLOW_DATA m_DryWheatherFlowData;
        private List<DRY_WHEATHER_DATA> m_LstDryWheatherInflows;
        private DIRECT_INFLOW m_DirectInflow;
        private DRY_WHEATHER_DATA m_DryWheatherData;

        public long NodeHandle
        {
            get
            {
                return m_NodeHandle;
            }
            set
            {
                m_NodeHandle = value;
            }
        }

        public long RDIIHydroHandle
        {
            get
            {
                return m_RDIIHydroHandle;
            }
            set
            {
                m_RDIIHydroHandle = value;
            }
        }

        public double SewershedArea
        {
            get
            {
                return m_SewershedArea;
            }
            set
            {
                m_SewershedArea = value;
            }
        }

        public DIRECT_FLOW_DATA DirectFlowData
        {
            get { return m_DirectFlowData; }
            set { m_DirectFlowData = value; }
        }

        #endregion Public Properties

        #region Direct Inflow

        /// <summary>
        /// Gets or sets the optional collection of objects,
        /// that hold data that defines the direct inflow
        /// for a specific pollutant.
        /// </summary>
        public List<DIRECT_INFLOW> LstDirectInflows
        {
            // The getter returns the stored list itself, not a copy, and the setter keeps the
            // given reference, including null.
            get { return m_LstDirectInflows; }
            set { m_LstDirectInflows = value; }
        }

        #endregion Direct Inflow

        #region Dry Wheather Flow

        /// <summary>
        /// Gets or sets the dry wheather flow data.
        /// </summary>
        public DRY_WHEATHER_FLOW_DATA DryWheatherFlowData
        {
            get { return m_DryWheatherFlowData; }
            set { m_DryWheatherFlowData = value; }
        }

        /// <summary>
        /// Gets or sets the optional collection of objects,
        /// that hold data that defines the direct dry wheather inflow
        /// for a specific pollutant.
        /// </summary>
        public List<DRY_WHEATHER_DATA> LstDryWheatherInflows
        {
            get { return m_LstDryWheatherInflows; }
            set { m_LstDryWheatherInflows = value; }
        }

        #endregion Dry Wheather Flow

        #region Public Methods

        /// <summary>
        /// Initializes the object to their default values.
        /// </summary>
        private void InitDefaults()
        {
            // The catch only rethrows with a bare throw, which keeps the original stack trace, so
            // any exception reaches the caller unchanged.
            try
            {
                m_NodeHandle = -1;
                m_RDIIHydroHandle = -1;
                m_SewershedArea = 0.0;

                m_DirectFlowData = new DIRECT_FLOW_DATA();
                m_LstDirectInflows = null;

                m_DryWheatherFlowData = new DRY_WHEATHER_FLOW_DATA();
                // Both lists end up empty, not null, so a fresh Inflow allows Add, Count or
                // ConvertAll without a null check.
                m_LstDryWheatherInflows = new List<DRY_WHEATHER_DATA>();

                m_LstDirectInflows = new List<DIRECT_INFLOW>();
                m_DirectInflow = new DIRECT_INFLOW();
                m_DryWheatherData = new DRY_WHEATHER_DATA();
                m_DirectFlowData.InitDefaults();
                m_DryWheatherFlowData.InitDefaults();
                m_DirectInflow.InitDefaults();
                m_DryWheatherData.InitDefaults();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Starts from an Inflow built by the parameterless constructor, runs CopyProperties(this),
        /// then assigns each Inflow field with the same list copying as the copy constructor. A
        /// field added to Inflow must be added both here and in the copy constructor to be copied.
        /// </summary>
        public object Clone()
        {
            Inflow LocalInflow = new Inflow();
            LocalInflow.CopyProperties(this);
            LocalInflow.NodeHandle = NodeHandle;
            LocalInflow.RDIIHydroHandle = RDIIHydroHandle;
            LocalInflow.SewershedArea = SewershedArea;
            LocalInflow.DirectFlowData = DirectFlowData;
            LocalInflow.LstDirectInflows = new List<DIRECT_INFLOW>(LstDirectInflows);
            LocalInflow.DryWheatherFlowData = DryWheatherFlowData;
            LocalInflow.LstDryWheatherInflows = LstDryWheatherInflows.ConvertAll(CopyDryWheatherData);
            LocalInflow.DirectInflow = DirectInflow;
            LocalInflow.DryWheatherData = CopyDryWheatherData(DryWheatherData);
            return LocalInflow;
        }

        /// <summary>
        /// Source arrives by value, so replacing its TimePatternHandle changes only the local copy
        /// that is returned. Example: a source with list [5, 7] yields a copy with a new list [5,
        /// 7], and adding 9 to the copy's list leaves the source with two items. A null list stays
        /// null.
        /// </summary>
        private static DRY_WHEATHER_DATA CopyDryWheatherData(DRY_WHEATHER_DATA Source)
        {
            if (Source.TimePatternHandle != null)
            {
                Source.TimePatternHandle = new List<long>(Source.TimePatternHandle);
            }
            return Source;
        }

        #endregion Public Methods

        /// <summary>
        /// The getter returns a copy of the struct, so a changed value must be written back as a
        /// whole through the setter.
        /// </summary>
        public DIRECT_INFLOW DirectInflow
        {
            get
            {
                return m_DirectInflow;
            }
            set
            {
                m_DirectInflow = value;
            }
        }

        /// <summary>
        /// Getting this copies the struct but not its list.
        /// obj.DryWheatherData.TimePatternHandle.Add(x) therefore changes the list this Inflow
        /// holds, while other field changes need the whole struct assigned back.
        /// </summary>
        public DRY_WHEATHER_DATA DryWheatherData
        {
            get
            {
                return m_DryWheatherData;
            }
            set
            {
                m_DryWheatherData = value;
            }
        }
    }
}
