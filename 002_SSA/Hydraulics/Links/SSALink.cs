using System;
using System.Linq;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Algorithms;

using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// SSALink Virtual Class
    /// </summary>
    public class SSALink : Link
    {
        private bool m_IsFlapGate;                              // IsFlapGate?
        private int m_NumberOfBarrels;                          // No of barrels  ... Only 1 for Orifice, weir and Pump
        private CONVEYANCE_TYPE m_Type;                         // The structure of Conveyance
        private CONVEYANCE_PHYSICAL_PROPERTIES m_PhysicalProps; // Physical Conveyance Properties
        private CONVEYANCE_FLOW_PROPERTIES m_FlowProps;         // Flow Properties
        private CONVEYANCE_RESULTS m_ConveyanceResults;         // results from high level calcs

        double m_ConstructedSlope;                               // Slope of Connector
        // ==================================================================
        // Constructor 
        // ==================================================================
        public SSALink()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public SSALink(SSALink ObjToCopy)
            : base(ObjToCopy)
        {
            // ConveyanceResults and m_ConstructedSlope are not copied. They keep their field
            // defaults in the new link.
            m_IsFlapGate = ObjToCopy.IsFlapGate;
            m_NumberOfBarrels = ObjToCopy.NumberOfBarrels;
            m_PhysicalProps = ObjToCopy.PhysicalProps;
            m_FlowProps = ObjToCopy.FlowProps;
            m_Type = ObjToCopy.Type;
            IconID = ObjToCopy.IconID;
        }

        // ==================================================================
        // Properties 
        // ==================================================================

        /// <summary>
        /// Gets or sets whether the Node is a FlapGate
        /// </summary>
        public bool IsFlapGate
        {
            get { return m_IsFlapGate; }
            set { m_IsFlapGate = value; }
        }

        /// <summary>
        /// Gets or sets the Number of Barrels.
        /// </summary>
        public int NumberOfBarrels
        {
            set { m_NumberOfBarrels = value; }
            get { return m_NumberOfBarrels; }
        }

        /// <summary>
        /// Gets or sets the Physical Properties of the link connector
        /// </summary>
        public CONVEYANCE_PHYSICAL_PROPERTIES PhysicalProps
        {
            set { m_PhysicalProps = value; }
            get { return m_PhysicalProps; }
        }

        /// <summary>
        /// Gets or sets the Flow properties of the link connector
        /// </summary>
        public CONVEYANCE_FLOW_PROPERTIES FlowProps
        {
            get { return m_FlowProps; }
            set { m_FlowProps = value; }
        }

        /// <summary>
        /// Gets or sets the Type of the link connector like CULVERT, DIRECT...
        /// </summary>
        public CONVEYANCE_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Gets or sets the results of high level calc
        /// </summary>
        public CONVEYANCE_RESULTS ConveyanceResults
        {
            set 
            { 
                m_ConveyanceResults = value;
            }
            get 
            { 
                return m_ConveyanceResults; 
            }
        }
        // ==================================================================
        // Private Memebers 
        // ==================================================================

        /// <summary>
        /// Initializes class members.
        /// </summary>
        private void InitDefaults()
        {
            m_IsFlapGate = false;
            // Defaults are one barrel, no flap gate and DIRECT conveyance.
            m_NumberOfBarrels = 1;
            m_PhysicalProps = new CONVEYANCE_PHYSICAL_PROPERTIES();
            m_FlowProps = new CONVEYANCE_FLOW_PROPERTIES();
            m_Type = CONVEYANCE_TYPE.DIRECT;
            IconID = 223;
            // The defaults are applied after the new objects are stored in the fields.
            m_PhysicalProps.InitDefaults();
            m_FlowProps.InitDefaults();
        }

        // ==================================================================
        // Public Non-Property Members 
        // ==================================================================

        /// <summary>
        /// Method to calculate Constructed Slope
        /// </summary>
        public Double ConstructedSlope
        {
           
            get
            {
                // A zero length returns 0.0 instead of dividing by zero. The slope is positive
                // when the inlet is higher. For example, (105.0 - 103.0) / 200.0 = 0.01.
                if (m_PhysicalProps.Length != 0.0)
                    return (m_PhysicalProps.InletInvertElevation - m_PhysicalProps.OutletInvertElevation) / m_PhysicalProps.Length;
                else return 0.0;
            }
        }

        /// <summary>
        /// Re-computes the Length after a redefine 
        /// </summary>
        public void RecomputeLength()
        {
            // Only the inverts and ManningRoughness are kept. Any other physical property takes
            // the value of a freshly constructed instance.
            CONVEYANCE_PHYSICAL_PROPERTIES TempCPhysicalProps = new CONVEYANCE_PHYSICAL_PROPERTIES();

            TempCPhysicalProps.InletInvertElevation = this.PhysicalProps.InletInvertElevation;
            TempCPhysicalProps.ManningRoughness = this.PhysicalProps.ManningRoughness;
            TempCPhysicalProps.OutletInvertElevation = this.PhysicalProps.OutletInvertElevation;
            // The length is the polyline length through the current link vertices, so it follows
            // any change to the link's geometry.
            TempCPhysicalProps.Length = Geometry.FindPolylineLength(GetLinkVertices());
            this.PhysicalProps = TempCPhysicalProps;
        }

        /// <summary>
        /// Method to compute the Connector Invert elevations
        /// </summary>
        /// <param name="OutletElevation"></param>
        /// <param name="OutletElevationType"></param>
        /// <param name="InletElevation"></param>
        /// <param name="InletElevationType"></param>
        public void AssignLinkInvertElevations(double OutletElevation, ASSIGN_LINK_INVERT_ELEV OutletElevationType, double InletElevation, ASSIGN_LINK_INVERT_ELEV InletElevationType)
        {
             double inletElevTemp = 0.0;
             double outletElevTemp = 0.0;

             CONVEYANCE_PHYSICAL_PROPERTIES TempCPhysicalProps = new CONVEYANCE_PHYSICAL_PROPERTIES();

             // Outlet
             SSANode FromJunction = (ToNode as SSANode);
             // The outlet invert is taken from ToNode and the inlet invert from FromNode. If that
             // node is null or not an SSANode, the end keeps 0.0 rather than its previous value.
             if(FromJunction != null)
             {
                // DISTANCE_ABOVE_JUNCTION measures up from the node invert. For example, invert
                // 100.0 and OutletElevation 2.0 give 102.0.
                if (OutletElevationType == ASSIGN_LINK_INVERT_ELEV.DISTANCE_ABOVE_JUNCTION)
                {
                    outletElevTemp = FromJunction.InvertElevation + OutletElevation;
                }
                else
                {
                    // Any other type measures down: from the invert for a JUNCTION and from the
                    // rim for every other node type. For example, rim 110.0 and OutletElevation
                    // 3.0 give 107.0.
                    if (FromJunction.NodeType == NODE_TYPE.JUNCTION)
                    {
                        outletElevTemp = FromJunction.InvertElevation - OutletElevation;
                    }
                    else
                    {
                        outletElevTemp = FromJunction.RimElevation - OutletElevation;
                    }
                }
            }
            
            SSANode ToJunction = (FromNode as SSANode);
            // Same rules as the outlet, applied to FromNode with the inlet arguments.
            if(ToJunction !=null)
            {
                if (InletElevationType == ASSIGN_LINK_INVERT_ELEV.DISTANCE_ABOVE_JUNCTION)
                {
                    inletElevTemp = ToJunction.InvertElevation + InletElevation;
                }
                else
                {
                    if (ToJunction.NodeType == NODE_TYPE.JUNCTION)
                    {
                        inletElevTemp = ToJunction.InvertElevation - InletElevation;
                    }
                    else
                    {
                        inletElevTemp = ToJunction.RimElevation - InletElevation;
                    }
                }
            }
            
            // A new object is filled and assigned as a whole. Only the inverts, Length and
            // ManningRoughness are carried over; any other physical property takes the value of a
            // freshly constructed instance.
            TempCPhysicalProps.InletInvertElevation = inletElevTemp;
            TempCPhysicalProps.Length = this.PhysicalProps.Length;
            TempCPhysicalProps.ManningRoughness = this.PhysicalProps.ManningRoughness;
            TempCPhysicalProps.OutletInvertElevation = outletElevTemp;

            this.PhysicalProps = TempCPhysicalProps;
        }
    }
}
