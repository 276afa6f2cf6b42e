using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    /// <summary>
    /// Semantics: Outfall class for representing end points in the drainage network.
    /// </summary>
    public class Outfall:SSANode
    {
        #region Class Members
            private OUTFALL_TYPE m_Type;                //The behavior pattern of the outfall.
            private bool m_IsFlapGate;                  //Indicates whether the outfall has a flapgate or not.
            private double m_WaterElevation;            //The water level in the outfall.
            private long m_TidalCurveHandle;            //Tidal curve handle.
            private long m_TimeSeriesHandle;            //Time series pointer if constant water depth.
        #endregion

        #region Constructors
        /// <summary>
        /// Safe Default Constructor.
        ///</summary>
        public Outfall()
            : base()
        {
            this.InitDefaults();
        }

        /// <summary>
        /// Safe Copy Constructor
        ///</summary>
        ///<param name="ObjToCopy">Object whose construct is to be copied</param>
        public Outfall(Outfall ObjToCopy):base(ObjToCopy)
        {
            // Copies every outfall field and the icon. Both handles are copied as numbers, so the
            // two outfalls then point at the same tidal curve and time series.
            this.m_Type=ObjToCopy.OutfallType;
            this.m_IsFlapGate = ObjToCopy.IsFlapGate;
            this.m_WaterElevation = ObjToCopy.WaterElevation;
            this.m_TidalCurveHandle = ObjToCopy.TidalCurveHandle;
		    this.m_TimeSeriesHandle= ObjToCopy.TimeSeriesHandle;
            this.IconID = ObjToCopy.IconID;
            // Set explicitly rather than relying on what the base copy carried across.
            this.NodeType = NODE_TYPE.OUTFALL;
        }

        /// <summary>
        /// Builds an outfall from any SSANode. Base data is kept, and the outfall fields, NodeType
        /// and IconID are reset to their defaults.
        /// </summary>
        public Outfall(SSANode ObjToCopy):base(ObjToCopy)
        {
            this.InitDefaults();    //Initialize the properties with their default properties.
        }

        #endregion

        #region Class Properties
        public OUTFALL_TYPE OutfallType
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }
        public bool IsFlapGate
        {
            get { return this.m_IsFlapGate; }
            set { this.m_IsFlapGate = value; }
        }
        public double WaterElevation
        {
            get { return this.m_WaterElevation; }
            set { this.m_WaterElevation = value; }
        }
        public long TidalCurveHandle
        {
            get { return this.m_TidalCurveHandle; }
            set { this.m_TidalCurveHandle = value; }
        }
        public long TimeSeriesHandle
        {
            get { return this.m_TimeSeriesHandle; }
            set { this.m_TimeSeriesHandle = value; }
        }
        #endregion

        #region Class Methods
        #region Private Methods
        ///<summary>
        ///Sets the initial values to the class members.
        ///</summary>
        private void InitDefaults()
        {
            this.m_Type = OUTFALL_TYPE.NORMAL;
            this.m_IsFlapGate = false;
            this.m_WaterElevation = 0.0;
            // -1 is the unset handle value, so no tidal curve or time series is linked.
            this.m_TidalCurveHandle = -1;
            this.m_TimeSeriesHandle = -1;            
            
            this.NodeType = NODE_TYPE.OUTFALL;
            this.IconID = 211;
        }
        #endregion
        #endregion
        
    }

}
