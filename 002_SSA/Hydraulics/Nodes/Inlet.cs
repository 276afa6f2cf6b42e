using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    /// <summary>
    /// Inlet: a node that captures the flow of a roadway gutter or a median ditch.
    /// </summary>
    public class Inlet : SSANode
    {
        #region Class Members
        private INLET_MANUFACTURE m_Manufacturer;
        private INLET_TYPE m_Type;
        private INLET_LOCATION m_Location;
        private INLET_COMBINATION_TYPE m_CombinationType;
        private INLET_CURB_OPENING_AND_GRATE_TYPE m_CurbOpeningAndGrateType;
        private string m_PartNumber;
        private int m_NumberOfInlets;
        private INLET_PHYSICAL_PROPERTIES m_PhysicalProps;
        private INLET_RODAWAY_GUTTER_PROPERTIES m_RoadwayGutterProps;
        private INLET_MEDIAN_DITCH_PROPERTIES m_MedianDitchProps;
        private GRATEPROPERTIES m_GrateProp;
        private CURB_SLOTTED_DRAIN_PROERTIES m_CurbSlottedDrainProp;
        private long m_CurveHandle;
        /// <summary>
        /// InitDefaults and the copy constructor both create this list. Only the setter can store
        /// null, and the copy constructor then throws.
        /// </summary>
        private List<long> m_UpStreamRoadwayLinkHandle;
        /// <summary>
        /// Typed as object to hold one of several specification classes; CopySpecification
        /// duplicates the known ones.
        /// </summary>
        private object m_InletSpecification;
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Inlet()
            : base()
        {
            this.InitDefaults();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy">Object whose construct is to be copied</param>
        public Inlet(Inlet ObjToCopy)
            : base(ObjToCopy)
        {
            // Does not run InitDefaults, so every field added to Inlet must also be copied here.
            this.m_Manufacturer = ObjToCopy.Manufacturer;
            this.m_Type = ObjToCopy.Type;
            this.m_Location = ObjToCopy.Location;
            this.m_CombinationType = ObjToCopy.CombinationType;
            this.m_CurbOpeningAndGrateType = ObjToCopy.CurbOpeningAndGrateType;
            this.m_PartNumber = ObjToCopy.PartNumber;
            this.m_NumberOfInlets = ObjToCopy.NumberOfInlets;
            // These property groups are assigned as they are. Only the upstream link list and the
            // specification are duplicated below.
            this.m_PhysicalProps = ObjToCopy.PhysicalProps;
            this.m_RoadwayGutterProps = ObjToCopy.RoadwayGutterProps;
            this.m_MedianDitchProps = ObjToCopy.MedianDitchProps;
            this.m_GrateProp = ObjToCopy.GrateProp;
            this.m_CurbSlottedDrainProp = ObjToCopy.CurbSlottedDrainProp;
            this.m_CurveHandle = ObjToCopy.CurveHandle;
            this.m_UpStreamRoadwayLinkHandle = new List<long>(ObjToCopy.UpStreamRoadwayLinkHandle);
            this.m_InletSpecification = CopySpecification(ObjToCopy.InletSpecification);
            // IconID is taken from the source rather than reset, so the copy keeps whatever icon
            // the source had.
            this.IconID = ObjToCopy.IconID;
            this.NodeType = NODE_TYPE.INLET;
        }

        /// <summary>
        /// Makes an inlet of an SSA node
        /// </summary>
        /// <param name="ObjToCopy">Node whose common properties are copied</param>
        public Inlet(SSANode ObjToCopy)
            : base(ObjToCopy)
        {
            // The shared SSA fields come from the node. InitDefaults then resets every inlet
            // field, the icon and the node type.
            this.InitDefaults();
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Gets or sets the manufacturer (kind of specification) of the inlet
        /// </summary>
        public INLET_MANUFACTURE Manufacturer
        {
            get { return this.m_Manufacturer; }
            set { this.m_Manufacturer = value; }
        }

        /// <summary>
        /// Gets or sets the inlet type
        /// </summary>
        public INLET_TYPE Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        /// <summary>
        /// Gets or sets the location: on sag or on grade
        /// </summary>
        public INLET_LOCATION Location
        {
            get { return this.m_Location; }
            set { this.m_Location = value; }
        }

        /// <summary>
        /// Gets or sets the kind of a combination inlet
        /// </summary>
        public INLET_COMBINATION_TYPE CombinationType
        {
            get { return this.m_CombinationType; }
            set { this.m_CombinationType = value; }
        }

        /// <summary>
        /// Gets or sets how the curb opening and grate of a combination inlet lie
        /// </summary>
        public INLET_CURB_OPENING_AND_GRATE_TYPE CurbOpeningAndGrateType
        {
            get { return this.m_CurbOpeningAndGrateType; }
            set { this.m_CurbOpeningAndGrateType = value; }
        }

        /// <summary>
        /// Gets or sets the manufacturer's part number
        /// </summary>
        public string PartNumber
        {
            get { return this.m_PartNumber; }
            set { this.m_PartNumber = value; }
        }

        /// <summary>
        /// Gets or sets the number of inlets at the structure
        /// </summary>
        public int NumberOfInlets
        {
            get { return this.m_NumberOfInlets; }
            set { this.m_NumberOfInlets = value; }
        }

        /// <summary>
        /// Gets or sets the physical properties
        /// </summary>
        public INLET_PHYSICAL_PROPERTIES PhysicalProps
        {
            get { return this.m_PhysicalProps; }
            set { this.m_PhysicalProps = value; }
        }

        /// <summary>
        /// Gets or sets the roadway and gutter properties
        /// </summary>
        public INLET_RODAWAY_GUTTER_PROPERTIES RoadwayGutterProps
        {
            get { return this.m_RoadwayGutterProps; }
            set { this.m_RoadwayGutterProps = value; }
        }

        /// <summary>
        /// Gets or sets the median ditch properties
        /// </summary>
        public INLET_MEDIAN_DITCH_PROPERTIES MedianDitchProps
        {
            get { return this.m_MedianDitchProps; }
            set { this.m_MedianDitchProps = value; }
        }

        /// <summary>
        /// Gets or sets the grate properties
        /// </summary>
        public GRATEPROPERTIES GrateProp
        {
            get { return this.m_GrateProp; }
            set { this.m_GrateProp = value; }
        }

        /// <summary>
        /// Gets or sets the curb opening or slotted drain properties
        /// </summary>
        public CURB_SLOTTED_DRAIN_PROERTIES CurbSlottedDrainProp
        {
            get { return this.m_CurbSlottedDrainProp; }
            set { this.m_CurbSlottedDrainProp = value; }
        }

        /// <summary>
        /// Gets or sets the handle of the capture curve (gutter depth or flow capture curve)
        /// </summary>
        public long CurveHandle
        {
            get { return this.m_CurveHandle; }
            set { this.m_CurveHandle = value; }
        }

        /// <summary>
        /// Gets or sets the handles of the upstream roadway links
        /// </summary>
        public List<long> UpStreamRoadwayLinkHandle
        {
            get { return this.m_UpStreamRoadwayLinkHandle; }
            set { this.m_UpStreamRoadwayLinkHandle = value; }
        }

        /// <summary>
        /// Gets or sets the specification of the manufacturer: a NeenahInlet, CaltransInlet, FHWAGenericInlet, FDOTInlet or CutoffInlet
        /// </summary>
        public object InletSpecification
        {
            get { return this.m_InletSpecification; }
            set { this.m_InletSpecification = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The property groups are reset by calls on the fields themselves, so the stored values
        /// change rather than copies.
        /// </summary>
        private void InitDefaults()
        {
            this.m_Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22;
            this.m_Type = INLET_TYPE.COMBINATIONAL;
            this.m_Location = INLET_LOCATION.ON_SAG;
            this.m_CombinationType = INLET_COMBINATION_TYPE.CURB_OPENING_AND_GRATE;
            this.m_CurbOpeningAndGrateType = INLET_CURB_OPENING_AND_GRATE_TYPE.EQUAL_LENGTH;
            this.m_PartNumber = string.Empty;
            this.m_NumberOfInlets = 1;
            this.m_PhysicalProps.InitDefaults();
            this.m_RoadwayGutterProps.InitDefaults();
            this.m_MedianDitchProps.InitDefaults();
            this.m_GrateProp.InitDefaults();
            this.m_CurbSlottedDrainProp.InitDefaults();
            this.m_CurveHandle = -1;
            this.m_UpStreamRoadwayLinkHandle = new List<long>();
            // A new inlet starts with an FHWAGenericInlet specification, so InletSpecification is
            // not null unless a caller sets it so.
            this.m_InletSpecification = new FHWAGenericInlet();
            this.IconID = (short)ELEMENT_ICONS_ID.INLET_IMG_ID;
            this.NodeType = NODE_TYPE.INLET;
        }

        /// <summary>
        /// Copies the specification, so that the copy of the inlet has its own
        /// </summary>
        private static object CopySpecification(object Specification)
        {
            // The first matching test wins, so a subclass of one of these types is copied as that
            // type. Any other object, and null, is returned as it is and stays shared with the
            // source.
            if (Specification is NeenahInlet) return new NeenahInlet((NeenahInlet)Specification);
            if (Specification is CaltransInlet) return new CaltransInlet((CaltransInlet)Specification);
            if (Specification is FHWAGenericInlet) return new FHWAGenericInlet((FHWAGenericInlet)Specification);
            if (Specification is FDOTInlet) return new FDOTInlet((FDOTInlet)Specification);
            if (Specification is CutoffInlet) return new CutoffInlet((CutoffInlet)Specification);
            return Specification;
        }
        #endregion
    }
}
