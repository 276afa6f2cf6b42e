/*
 * Describes a Neenah inlet as grate data, curb slotted drain data and three numbers: open area,
 * perimeter and KFactor. Both structs take their defaults from ProjectINI through InitDefaults,
 * and NeenahInlet calls them from its own InitDefaults in the parameterless constructor. The copy
 * constructor skips that step and takes every value from the source.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    using Autodesk.SOLLETRO.Data;

    /// <summary>
    /// Holds the grate properties. It is part of the Neenah Inlet structure.
    /// </summary>
    public struct GRATEPROPERTIES
    {
        public GRATE_TYPE GrateType;
        public double GrateLength;
        public double GrateWidthDia;

        public void InitDefaults()
        {
            GrateType = ProjectINI.GRATEPROPERTIES.GrateType;
            GrateLength = ProjectINI.GRATEPROPERTIES.GrateLength;
            GrateWidthDia = ProjectINI.GRATEPROPERTIES.GrateWidthDia;
        }
    }

    /// <summary>
    /// Holds the curb slotted drain properties. It is part of the Neenah Inlet structure.
    /// </summary>
    public struct CURB_SLOTTED_DRAIN_PROERTIES
    {
        /// <summary>
        /// Held as an int, unlike GrateCloggingFactor in INLET_PHYSICAL_PROPERTIES, which is a
        /// double.
        /// </summary>
        public int CloggingFactor;
        public double OpeningLength;
        public double OpeningHeight;
        /// <summary>
        /// InitDefaults does not set this, so after new plus InitDefaults it is false.
        /// </summary>
        public bool IsCloggingFactor;

        public void InitDefaults()
        {
            CloggingFactor = ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.CloggingFactor;
            OpeningLength = ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningLength;
            OpeningHeight = ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningHeight;
        }
    }

    public class NeenahInlet
    {
        #region Constructors

        public NeenahInlet()
        {
            InitDefaults();
        }

        public NeenahInlet(NeenahInlet ObjToCopy)
        {
            // GrateProps and CurbSlottedProps are structs, so these assignments copy their values
            // rather than share them.
            m_GrateProps = ObjToCopy.GrateProps;
            m_CurbSlottedProps = ObjToCopy.CurbSlottedProps;
            m_OpenArea = ObjToCopy.OpenArea;
            m_Perimeter = ObjToCopy.Perimeter;
            m_KFactor = ObjToCopy.KFactor;
        }

        #endregion Constructors

        #region Public Variables

        private GRATEPROPERTIES m_GrateProps;

        private CURB_SLOTTED_DRAIN_PROERTIES m_CurbSlottedProps;
        private double m_OpenArea;
        private double m_Perimeter;
        private double m_KFactor;

        #endregion Public Variables

        #region Public Properties - Neenah

        /// <summary>
        /// The getter returns a copy: to change GrateLength, read GrateProps into a local, change
        /// it, and assign it back.
        /// </summary>
        public GRATEPROPERTIES GrateProps
        {
            get
            {
                return m_GrateProps;
            }
            set
            {
                m_GrateProps = value;
            }
        }

        public CURB_SLOTTED_DRAIN_PROERTIES CurbSlottedProps
        {
            get
            {
                return m_CurbSlottedProps;
            }
            set
            {
                m_CurbSlottedProps = value;
            }
        }

        public double OpenArea
        {
            get
            {
                return m_OpenArea;
            }
            set
            {
                m_OpenArea = value;
            }
        }

        public double Perimeter
        {
            get
            {
                return m_Perimeter;
            }
            set
            {
                m_Perimeter = value;
            }
        }

        public double KFactor
        {
            get
            {
                return m_KFactor;
            }
            set
            {
                m_KFactor = value;
            }
        }

        #endregion Public Properties - Neenah

        private void InitDefaults()
        {
            m_GrateProps = new GRATEPROPERTIES();
            m_CurbSlottedProps = new CURB_SLOTTED_DRAIN_PROERTIES();
            m_OpenArea = 0.0;
            m_Perimeter = 0.0;
            m_KFactor = 0.0;
            // The structs are replaced first and then filled in place. Their InitDefaults
            // overwrite the zeros from new with ProjectINI values, while the three doubles stay at
            // 0.0.
            m_GrateProps.InitDefaults();
            m_CurbSlottedProps.InitDefaults();
        }
    }
}
