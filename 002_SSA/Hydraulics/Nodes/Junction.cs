using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    /// <summary>
    /// Junction: a node where links join (a manhole or a pipe connection fitting).
    /// </summary>
    public class Junction : SSANode
    {
        #region Class Members
        private double m_SurchargeElevation;        //Elevation above which the water is surcharged.
        private double m_MaximumOutflow;            //Maximum outflow of the junction (outfall structure assembly).
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Junction()
            : base()
        {
            this.InitDefaults();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy">Object whose construct is to be copied</param>
        public Junction(Junction ObjToCopy)
            : base(ObjToCopy)
        {
            // Only the junction fields are copied here; the base copy constructor handles the
            // common node fields.
            this.m_SurchargeElevation = ObjToCopy.SurchargeElevation;
            this.m_MaximumOutflow = ObjToCopy.MaximumOutflow;
            this.IconID = ObjToCopy.IconID;
            // The node type is forced to JUNCTION whatever the source held.
            this.NodeType = NODE_TYPE.JUNCTION;
        }

        /// <summary>
        /// Makes a junction of an SSA node
        /// </summary>
        /// <param name="ObjToCopy">Node whose common properties are copied</param>
        public Junction(SSANode ObjToCopy)
            : base(ObjToCopy)
        {
            // Keeps the common node properties of ObjToCopy. The junction fields, icon and node
            // type are reset to junction defaults.
            this.InitDefaults();
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Gets or sets the surcharge elevation
        /// </summary>
        public double SurchargeElevation
        {
            get { return this.m_SurchargeElevation; }
            set { this.m_SurchargeElevation = value; }
        }

        /// <summary>
        /// Gets or sets the maximum outflow
        /// </summary>
        public double MaximumOutflow
        {
            get { return this.m_MaximumOutflow; }
            set { this.m_MaximumOutflow = value; }
        }

        /// <summary>
        /// Depth from the invert to the rim
        /// </summary>
        public double MaxDepth
        {
            // Example: rim 105.0 and invert 100.0 give a depth of 5.0.
            get { return this.RimElevation - this.InvertElevation; }
        }

        /// <summary>
        /// Depth of the initial water surface above the invert
        /// </summary>
        public double InitialDepth
        {
            // Example: initial WSEL 101.5 and invert 100.0 give 1.5. This is negative when the
            // WSEL is below the invert.
            get { return this.IntialWSEL - this.InvertElevation; }
        }

        /// <summary>
        /// Depth of the surcharge elevation above the rim
        /// </summary>
        public double SurchargeDepth
        {
            // Example: surcharge 107.0 and rim 105.0 give 2.0. This is negative when the surcharge
            // elevation lies below the rim.
            get { return this.m_SurchargeElevation - this.RimElevation; }
        }
        #endregion

        #region Private Methods
        private void InitDefaults()
        {
            this.m_SurchargeElevation = 0.0;
            this.m_MaximumOutflow = 0.0;
            this.IconID = (short)ELEMENT_ICONS_ID.JUNCTION_IMG_ID;
            this.NodeType = NODE_TYPE.JUNCTION;
        }
        #endregion
    }
}
