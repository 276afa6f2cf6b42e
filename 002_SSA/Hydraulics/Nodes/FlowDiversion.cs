namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    using Autodesk.SOLLETRO.Data;
    using System;

    /// <summary>
    /// The weir dividers require additional data.
    /// </summary>
    public struct DIVIDER_WEIR_PROPERTIES
    {
        /// <summary>
        /// A struct: reading it from a property gives a copy, so change a field on a local copy and
        /// assign the whole struct back.
        /// </summary>
        public double MinimumFlow;
        public double Length;
        public double Height;
        public double DischargeCofficent;
        public double Cofficent;

        /// <summary>
        /// Resets the weir data in place. Call it on a field or a local, because on a value
        /// returned by a property it changes only a temporary copy.
        /// </summary>
        public void InitDefaults()
        {
            MinimumFlow = 0.0;
            Length = 0.0;
            Height = 0.0;
            DischargeCofficent = 2.7;
        }
    }

    /// <summary>
    /// Node holding the SSA data shared by flow diversions and inlets: external inflow and
    /// treatment handles, rim elevation, ponded area, initial water level and results.
    /// </summary>
    public class SSANode : Node
    {
        #region Constructors

        public SSANode()
        {
            InitDefaults();
        }

        /// <summary>
        /// Does not run InitDefaults, so every SSA field must be copied here. A field added to this
        /// class must also be added here and to CopyProperties.
        /// </summary>
        public SSANode(SSANode ObjToCopy)
            : base((Node)ObjToCopy)
        {
            m_ExternalInflowHandle = ObjToCopy.ExternalInflowHandle;
            m_TreatmentHandle = ObjToCopy.TreatmentHandle;
            m_RimElevation = ObjToCopy.RimElevation;
            m_PondedArea = ObjToCopy.PondedArea;
            m_IntialWSEL = ObjToCopy.IntialWSEL;
            m_OutputResults = ObjToCopy.NodeResults;
        }

        #endregion Constructors

        #region Public Variables

        private long m_ExternalInflowHandle;
        private long m_TreatmentHandle;
        private double m_RimElevation;
        private double m_PondedArea;
        private double m_IntialWSEL;
        private NODE_RESULTS m_OutputResults;

        #endregion Public Variables

        #region Public Properties

        public long ExternalInflowHandle
        {
            get { return m_ExternalInflowHandle; }
            set { m_ExternalInflowHandle = value; }
        }

        public long TreatmentHandle
        {
            get { return m_TreatmentHandle; }
            set { m_TreatmentHandle = value; }
        }

        public double PondedArea
        {
            get { return m_PondedArea; }
            set { m_PondedArea = value; }
        }

        public double RimElevation
        {
            get { return m_RimElevation; }
            set { m_RimElevation = value; }
        }

        public double IntialWSEL
        {
            get { return m_IntialWSEL; }
            set { m_IntialWSEL = value; }
        }

        public NODE_RESULTS NodeResults
        {
            get { return m_OutputResults; }
            set { m_OutputResults = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// -1 is the default for both handles; every numeric value starts at zero.
        /// </summary>
        private void InitDefaults()
        {
            m_ExternalInflowHandle = -1;
            m_TreatmentHandle = -1;
            m_RimElevation = 0.0;
            m_PondedArea = 0.0;
            m_IntialWSEL = 0.0;
            m_OutputResults = new NODE_RESULTS();
        }

        /// <summary>
        /// Has no override keyword, so a call made through a Node-typed reference runs the base
        /// version and leaves these SSA fields untouched.
        /// </summary>
        public void CopyProperties(SSANode ObjToCopy)
        {
            base.CopyProperties(ObjToCopy);
            m_ExternalInflowHandle = ObjToCopy.ExternalInflowHandle;
            m_TreatmentHandle = ObjToCopy.TreatmentHandle;
            m_RimElevation = ObjToCopy.RimElevation;
            m_PondedArea = ObjToCopy.PondedArea;
            m_IntialWSEL = ObjToCopy.IntialWSEL;
            m_OutputResults = ObjToCopy.NodeResults;
        }

        #endregion Public Methods
    }

    /// <summary>
    /// SSA node that splits flow to a diverted link by divider type: cutoff, tabular curve or weir.
    /// </summary>
    public class FlowDiversion : SSANode
    {
        #region Constructors

        public FlowDiversion()
        {
            InitDefaults();
        }

        /// <summary>
        /// Does not run InitDefaults; each diversion field is copied and the node type and icon are
        /// set below.
        /// </summary>
        public FlowDiversion(FlowDiversion ObjToCopy)
            : base((SSANode)ObjToCopy)
        {
            m_DivertedLinkHandle = ObjToCopy.DivertedLinkHandle;
            m_SurchargeElevation = ObjToCopy.SurchageElevation;
            m_Type = ObjToCopy.FlowDiversionType;
            m_CutoffFlow = ObjToCopy.CutoffFlow;
            m_DiversionCurveHandle = ObjToCopy.DiversionCurveHandle;
            m_DividerWeirProperties = ObjToCopy.DividerWeirProperties;
            // Set here rather than taken from the source, so the copy is always marked as a flow
            // diversion.
            IconID = (short)(ELEMENT_ICONS_ID.FLOW_DIVERSION_IMG_ID);
            NodeType = NODE_TYPE.FLOW_DIVERSION;
        }

        /// <summary>
        /// Turns a plain SSA node into a flow diversion. The shared SSA fields come from the
        /// source, then InitDefaults sets the diversion fields, node type and icon.
        /// </summary>
        public FlowDiversion(SSANode ObjToCopy)
            : base(ObjToCopy)
        {
            InitDefaults();
        }

        #endregion Constructors

        #region Public Variables

        private long m_DivertedLinkHandle;
        private double m_SurchargeElevation;
        private DIVIDER_TYPE m_Type;
        private double m_CutoffFlow;
        private long m_DiversionCurveHandle;
        private DIVIDER_WEIR_PROPERTIES m_DividerWeirProperties;

        #endregion Public Variables

        #region Public Properties

        /// <summary>
        /// This should contain the flow diversion link entity. Which is a diverted link entity.
        /// </summary>
        public long DivertedLinkHandle
        {
            get
            {
                return m_DivertedLinkHandle;
            }
            set
            {
                m_DivertedLinkHandle = value;
            }
        }

        /// <summary>
        /// Elevation at which the water level at the node will surcharge over the rim(surcharge depth +
        /// Rim Elevation).
        /// </summary>
        public double SurchageElevation
        {
            get { return m_SurchargeElevation; }
            set { m_SurchargeElevation = value; }
        }

        /// <summary>
        /// Type of diversion to use.
        /// </summary>
        public DIVIDER_TYPE FlowDiversionType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Flow at which the diversion ceases(all excess flow is lost instead of being diverted).
        /// </summary>
        public double CutoffFlow
        {
            get { return m_CutoffFlow; }
            set { m_CutoffFlow = value; }
        }

        /// <summary>
        /// Only applicable to Tabular Type.
        /// This property contains the curve entity. Which Defines the flow dividing relationship for a
        /// tabular divider.
        /// </summary>
        public long DiversionCurveHandle
        {
            get
            {
                return m_DiversionCurveHandle;
            }
            set
            {
                m_DiversionCurveHandle = value;
            }
        }

        /// <summary>
        /// Only applicable to weir divider.
        /// This is a structure that defines the flow discharge properties for a weir divider:
        /// Minimum Flow, Effective Weir Length, Weir Height, Discharge Cofficent, Weir Cofficent
        /// </summary>
        public DIVIDER_WEIR_PROPERTIES DividerWeirProperties
        {
            // Returns a copy of the struct. To change one weir value, read it, modify it and
            // assign the whole struct back.
            get
            {
                return m_DividerWeirProperties;
            }
            set
            {
                m_DividerWeirProperties = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the height of the water above the rim of the node. If the water is below or equal to the rim
        /// height it returns 0.0
        /// </summary>
        /// <returns></returns>
        public double GetSurchargeDepth()
        {
            // Example: surcharge 105.5 and rim 100.0 give 5.5, while surcharge 99.0 gives 0. If
            // either value is NaN the test is false and 0 is returned.
            if (m_SurchargeElevation - RimElevation > 0)
                return m_SurchargeElevation - RimElevation;
            else
                return 0;
        }

        /// <summary>
        /// Weir is the default divider type, with both handles at -1.
        /// </summary>
        private void InitDefaults()
        {
            m_DivertedLinkHandle = -1;
            m_SurchargeElevation = 0.0;
            m_Type = DIVIDER_TYPE.WEIR;
            m_CutoffFlow = 0.0;
            m_DiversionCurveHandle = -1;
            m_DividerWeirProperties = new DIVIDER_WEIR_PROPERTIES();
            NodeType = NODE_TYPE.FLOW_DIVERSION;
            IconID = (short)(ELEMENT_ICONS_ID.FLOW_DIVERSION_IMG_ID);
            // Called on the field, not the property, so the defaults land in the stored struct. It
            // must follow the new() above, which zeroes every member.
            m_DividerWeirProperties.InitDefaults();
        }

        #endregion Public Methods
    }
}
