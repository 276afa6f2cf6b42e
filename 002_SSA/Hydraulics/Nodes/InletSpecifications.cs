namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    /// <summary>
    /// Holds the specification of a Caltrans inlet. It is the InletSpecification of an inlet.
    /// </summary>
    public class CaltransInlet
    {
        #region Constructors

        /// <summary>
        /// Runs InitDefaults so a new inlet starts with default grate and curb properties, part ID
        /// 0 and a 0 x 0 structure.
        /// </summary>
        public CaltransInlet()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copies every field of ObjToCopy, which must not be null. A field added to this class
        /// needs a line here and in InitDefaults.
        /// </summary>
        public CaltransInlet(CaltransInlet ObjToCopy)
        {
            m_GrateProps = ObjToCopy.GrateProps;
            m_CurbProps = ObjToCopy.CurbProps;
            m_ManufacturePartID = ObjToCopy.ManufacturePartID;
            m_StructureLength = ObjToCopy.StructureLength;
            m_StructureWidth = ObjToCopy.StructureWidth;
        }

        #endregion Constructors

        #region Public Variables

        private GRATEPROPERTIES m_GrateProps;
        private CURB_SLOTTED_DRAIN_PROERTIES m_CurbProps;
        private int m_ManufacturePartID;
        private double m_StructureLength;
        private double m_StructureWidth;

        #endregion Public Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the grate properties
        /// </summary>
        public GRATEPROPERTIES GrateProps
        {
            get { return m_GrateProps; }
            set { m_GrateProps = value; }
        }

        /// <summary>
        /// Gets or sets the curb opening properties
        /// </summary>
        public CURB_SLOTTED_DRAIN_PROERTIES CurbProps
        {
            get { return m_CurbProps; }
            set { m_CurbProps = value; }
        }

        /// <summary>
        /// Gets or sets the Caltrans part ID
        /// </summary>
        public int ManufacturePartID
        {
            get { return m_ManufacturePartID; }
            set { m_ManufacturePartID = value; }
        }

        /// <summary>
        /// Gets or sets the length of the inlet structure
        /// </summary>
        public double StructureLength
        {
            get { return m_StructureLength; }
            set { m_StructureLength = value; }
        }

        /// <summary>
        /// Gets or sets the width of the inlet structure
        /// </summary>
        public double StructureWidth
        {
            get { return m_StructureWidth; }
            set { m_StructureWidth = value; }
        }

        #endregion Public Properties

        private void InitDefaults()
        {
            // InitDefaults is called on the fields themselves, not through the GrateProps and
            // CurbProps properties.
            m_GrateProps.InitDefaults();
            m_CurbProps.InitDefaults();
            // Part ID 0 and zero structure sizes are the starting values until a part is assigned.
            m_ManufacturePartID = 0;
            m_StructureLength = 0.0;
            m_StructureWidth = 0.0;
        }
    }

    /// <summary>
    /// Holds the specification of a FHWA HEC-22 generic inlet. It is the InletSpecification of an inlet.
    /// </summary>
    public class FHWAGenericInlet
    {
        #region Constructors

        public FHWAGenericInlet()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copies the grate and curb properties only, because this class has no other fields.
        /// ObjToCopy must not be null.
        /// </summary>
        public FHWAGenericInlet(FHWAGenericInlet ObjToCopy)
        {
            m_GrateProps = ObjToCopy.GrateProps;
            m_CurbProps = ObjToCopy.CurbProps;
        }

        #endregion Constructors

        #region Public Variables

        private GRATEPROPERTIES m_GrateProps;
        private CURB_SLOTTED_DRAIN_PROERTIES m_CurbProps;

        #endregion Public Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the grate properties
        /// </summary>
        public GRATEPROPERTIES GrateProps
        {
            get { return m_GrateProps; }
            set { m_GrateProps = value; }
        }

        /// <summary>
        /// Gets or sets the curb opening or slotted drain properties
        /// </summary>
        public CURB_SLOTTED_DRAIN_PROERTIES CurbProps
        {
            get { return m_CurbProps; }
            set { m_CurbProps = value; }
        }

        #endregion Public Properties

        /// <summary>
        /// A generic inlet has no part ID or structure size, so only the two property sets are
        /// reset.
        /// </summary>
        private void InitDefaults()
        {
            m_GrateProps.InitDefaults();
            m_CurbProps.InitDefaults();
        }
    }

    /// <summary>
    /// Holds the specification of a FDOT (Florida Department of Transportation) inlet. It is the InletSpecification of an inlet.
    /// </summary>
    public class FDOTInlet
    {
        #region Constructors

        public FDOTInlet()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copies all seven fields, which makes it a full copy. Keep this list in step with the
        /// fields and with InitDefaults.
        /// </summary>
        public FDOTInlet(FDOTInlet ObjToCopy)
        {
            m_PartName = ObjToCopy.PartName;
            m_GrateType = ObjToCopy.GrateType;
            m_GrateLength = ObjToCopy.GrateLength;
            m_GrateWidth = ObjToCopy.GrateWidth;
            m_CurbProps = ObjToCopy.CurbProps;
            m_StructureLength = ObjToCopy.StructureLength;
            m_StructureWidth = ObjToCopy.StructureWidth;
        }

        #endregion Constructors

        #region Public Variables

        private string m_PartName;
        private FDOT_GRATE_TYPE m_GrateType;
        private double m_GrateLength;
        private double m_GrateWidth;
        private CURB_SLOTTED_DRAIN_PROERTIES m_CurbProps;
        private double m_StructureLength;
        private double m_StructureWidth;

        #endregion Public Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the FDOT part name
        /// </summary>
        public string PartName
        {
            get { return m_PartName; }
            set { m_PartName = value; }
        }

        /// <summary>
        /// Gets or sets the FDOT grate type
        /// </summary>
        public FDOT_GRATE_TYPE GrateType
        {
            get { return m_GrateType; }
            set { m_GrateType = value; }
        }

        /// <summary>
        /// Gets or sets the grate length
        /// </summary>
        public double GrateLength
        {
            get { return m_GrateLength; }
            set { m_GrateLength = value; }
        }

        /// <summary>
        /// Gets or sets the grate width
        /// </summary>
        public double GrateWidth
        {
            get { return m_GrateWidth; }
            set { m_GrateWidth = value; }
        }

        /// <summary>
        /// Gets or sets the curb opening properties
        /// </summary>
        public CURB_SLOTTED_DRAIN_PROERTIES CurbProps
        {
            get { return m_CurbProps; }
            set { m_CurbProps = value; }
        }

        /// <summary>
        /// Gets or sets the length of the inlet structure
        /// </summary>
        public double StructureLength
        {
            get { return m_StructureLength; }
            set { m_StructureLength = value; }
        }

        /// <summary>
        /// Gets or sets the width of the inlet structure
        /// </summary>
        public double StructureWidth
        {
            get { return m_StructureWidth; }
            set { m_StructureWidth = value; }
        }

        #endregion Public Properties

        private void InitDefaults()
        {
            // The part name starts empty, not null, so callers can compare it without a null
            // check.
            m_PartName = string.Empty;
            m_GrateType = FDOT_GRATE_TYPE.RETICULINE_GRATE;
            // The grate size comes from the project-wide grate defaults in ProjectINI, not from
            // zero as in the other inlets.
            m_GrateLength = ProjectINI.GRATEPROPERTIES.GrateLength;
            m_GrateWidth = ProjectINI.GRATEPROPERTIES.GrateWidthDia;
            m_CurbProps.InitDefaults();
            m_StructureLength = 0.0;
            m_StructureWidth = 0.0;
        }
    }

    /// <summary>
    /// Holds the specification of a maximum capture cutoff inlet: it captures all flow up to a cutoff. It is the InletSpecification of an inlet.
    /// </summary>
    public class CutoffInlet
    {
        #region Constructors

        public CutoffInlet()
        {
            InitDefaults();
        }

        /// <summary>
        /// The cutoff flow is the only setting, so the copy is complete. ObjToCopy must not be
        /// null.
        /// </summary>
        public CutoffInlet(CutoffInlet ObjToCopy)
        {
            m_MaxCutoffFlow = ObjToCopy.MaxCutoffFlow;
        }

        #endregion Constructors

        #region Public Variables

        private double m_MaxCutoffFlow;

        #endregion Public Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the maximum flow the inlet captures
        /// </summary>
        public double MaxCutoffFlow
        {
            // Flow up to this value is captured. With the default of 0.0 the inlet captures none.
            get { return m_MaxCutoffFlow; }
            set { m_MaxCutoffFlow = value; }
        }

        #endregion Public Properties

        private void InitDefaults()
        {
            m_MaxCutoffFlow = 0.0;
        }
    }
}
