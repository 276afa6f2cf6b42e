using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{

    /// <summary>
    /// For Outlet Parameters
    /// </summary>
    public struct OUTLET_DISCHARGE_PROPERTIES
    {
        public double Cofficent;
        public double Exponent;


        /// <summary>
        /// A default-constructed struct has both values at 0. Call this to get coefficient 10.0 and
        /// exponent 0.5.
        /// </summary>
        public void InitDefaults()
        {
            this.Cofficent = 10.0;
            this.Exponent = 0.5;
        }
    }

    /// <summary>
    /// An Outlet is a node type which describes a variety of flow diversion structures.
    /// </summary>
    public class Outlet : SSARegulatorNode
    {
        #region Class Members
        private OUTLET_TYPE m_Type;                                             //Type the outlet, namely functional, tabular or rating curve.
        private OUTLET_REFERENCE m_Reference;                                   //head can be either a reference to depth above inlet or actual hydraulic HGL in outlet.
        private long m_RatingCurveHandle;                                       //If rating curve, then holds the ptr to the rating curve.
        private OUTLET_DISCHARGE_PROPERTIES m_DischargeProps;                   //Specific to the use of a regular functional or tabular discharge function.
        #endregion

        #region Constructors
        /// <summary>
        /// Safe Default Constructor.
        /// </summary>
        public Outlet()
            : base()
        {
            this.InitDefaults();
        }


        /// <summary>
        /// Overloaded constructor. Safe Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy">Object whose construct is to be copied</param>
        public Outlet(Outlet ObjToCopy) : base(ObjToCopy)
        {
            // DischargeProps is a struct, so the copy holds its own values. RatingCurveHandle is
            // copied as a number, so both outlets then point at the same curve.
            this.m_Type = ObjToCopy.Type;
            this.m_Reference = ObjToCopy.Reference;
            this.m_RatingCurveHandle = ObjToCopy.RatingCurveHandle;
            this.m_DischargeProps = ObjToCopy.DischargeProps;
            this.IconID = ObjToCopy.IconID;

            this.ControlNodeType = CONTROL_NODE_TYPE.OUTLET;
        }

        /// <summary>
        /// Keeps the base regulator data and resets every outlet field to its default.
        /// </summary>
        public Outlet(SSARegulatorNode ObjToCopy):base(ObjToCopy)
        {
            this.InitDefaults();
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Type of outlet
        /// </summary>
        public OUTLET_TYPE Type 
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        /// <summary>
        /// Reference head for the outlet
        /// </summary>
        public OUTLET_REFERENCE Reference
        {
            get { return this.m_Reference; }
            set { this.m_Reference = value; }
        }

        /// <summary>
        /// Rating curve handle
        /// </summary>
        public long RatingCurveHandle 
        {
            get { return this.m_RatingCurveHandle; }
            set { this.m_RatingCurveHandle = value; }
        }

        /// <summary>
        /// specific to the use of a regular functional or tabular discharge function
        /// </summary>
        public OUTLET_DISCHARGE_PROPERTIES DischargeProps
        {
            // Returns a copy. Setting Cofficent or Exponent on the result does not change this
            // outlet, so assign a whole struct instead.
            get { return this.m_DischargeProps; }
            set { this.m_DischargeProps = value; }
        }
        #endregion

        #region Class Methods


        ///<summary>
        ///Sets the initial values to the class members.
        ///</summary>
        private void InitDefaults()
        {
            this.m_Type = OUTLET_TYPE.DISCHARGE_FUNCTION;
            this.m_Reference = OUTLET_REFERENCE.DEPTH_ABOVE_INLET;
            // -1 is the unset handle value.
            this.m_RatingCurveHandle = -1L;
            this.m_DischargeProps = new OUTLET_DISCHARGE_PROPERTIES();

            this.ControlNodeType = CONTROL_NODE_TYPE.OUTLET;
            this.IconID = 226; // for Outlet icon

            // Must run on the field after the assignment above, because new() leaves both values
            // at 0.
            this.m_DischargeProps.InitDefaults();
        }

        #endregion
    }


}
