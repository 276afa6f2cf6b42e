using System;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
    /// <summary>
    /// Semantics: Orifice class represents an orifice in the drainage inftrastructure.
    /// </summary>
    public class Orifice : SSARegulatorNode
    {
        #region Contants
        /// <summary>
        /// Default discharge coefficients by shape; InitDefaults uses the circular one. SetShape
        /// does not change Cofficent, so switching to rectangular keeps the current value until
        /// Cofficent is set.
        /// </summary>
        public const double CIRCULAR_COEFFICIENT_DEF = 0.614;
        public const double RECTANGULAR_COEFFICIENT_DEF = 0.626;
        #endregion

        #region Class Members
        private ORIFICE_TYPE m_Type;                        //Orifice type.
        private ORIFICE_SHAPE_TYPE m_ShapeType;             //Type of orifice shape
        private TimeSpan m_OpenCloseTime;                   //Time to open or close.
        private double m_CrestElevation;                    //Elevation of the control surface of the orifice.
        private double m_Cofficent;                         //Discharge cofficient for the orifice. This is the coefficient "CdA" in the Orifice equation.
        private Shape m_ShapeProperties;              //Pointer to the base class which contains the properties of shape.
        #endregion
        
        #region Constructors
        /// <summary>
        /// Safe Default Constructor.
        /// </summary>
        public Orifice()
            : base()
        {
            this.InitDefaults();
        }

        /// <summary>
        /// Safe Copy Constructor
        ///</summary>
        ///<param name="ObjToCopy">Object whose construct is to be copied</param>
		public Orifice(Orifice ObjToCopy):base(ObjToCopy)
        {
            // ShapeProperties is assigned by reference, so both orifices share one Shape and a
            // change to its dimensions shows in both. SetShape on either orifice replaces only
            // that orifice's reference.
            this.m_Type=ObjToCopy.Type;
            this.m_ShapeType = ObjToCopy.ShapeType;
            this.m_OpenCloseTime = ObjToCopy.OpenCloseTime;
            this.m_CrestElevation = ObjToCopy.CrestElevation;
            this.m_Cofficent = ObjToCopy.Cofficent;
            this.IconID = ObjToCopy.IconID;
            this.m_ShapeProperties = ObjToCopy.ShapeProperties;

            this.ControlNodeType = CONTROL_NODE_TYPE.ORIFICE;
        }

        /// <summary>
        /// Keeps the base regulator data and resets every orifice field to its default.
        /// </summary>
        public Orifice(SSARegulatorNode ObjToCopy): base(ObjToCopy)
        {
            this.InitDefaults();
        }
        #endregion

        #region Class Properties
        public ORIFICE_TYPE Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        /// <summary>
        /// Read-only, so it changes only through SetShape, which keeps it matched to
        /// ShapeProperties.
        /// </summary>
        public ORIFICE_SHAPE_TYPE ShapeType
        {
            get { return this.m_ShapeType; }
        }

        public TimeSpan OpenCloseTime 
        {
            get { return this.m_OpenCloseTime; }
            set { this.m_OpenCloseTime = value; }
        }
        public double CrestElevation
        {
            get { return this.m_CrestElevation; }
            set
            {
                this.m_CrestElevation = value;
                this.InvertElevation = value;                                   //Crest Elevation is the control surface and hence the invert elevation for the orfice must 
                                                                                //be same as that of the crest of orifice.
            }
        }
        public double Cofficent
        {
            get { return this.m_Cofficent; }
            set { this.m_Cofficent = value; }
        }
        public Shape ShapeProperties
        {
            get { return this.m_ShapeProperties; }
        }
        #endregion

        #region Class Methods

        ///<summary>
        ///Sets the initial values to the class members.
        ///</summary>
        private void InitDefaults()
        {
            this.m_Type = ORIFICE_TYPE.SIDE;
            this.m_ShapeType = ORIFICE_SHAPE_TYPE.CIRCULAR;
            // Also sets m_ShapeType. The four 1.0 values are passed to Shape.CreateShape as given.
            this.SetShape(ORIFICE_SHAPE_TYPE.CIRCULAR, new double[] { 1.0, 1.0, 1.0, 1.0 });
            this.m_OpenCloseTime = new TimeSpan();
            // Written to the field, not the property, so an InvertElevation taken over from a base
            // node is left as it was.
            this.m_CrestElevation = 0.0;
            this.m_Cofficent = Orifice.CIRCULAR_COEFFICIENT_DEF;

            this.ControlNodeType = CONTROL_NODE_TYPE.ORIFICE;
            this.IconID = 225;
        }

        /// <summary>
        /// Any value other than RECTANGULAR falls back to a circular shape. Argumentlist goes to
        /// Shape.CreateShape unchanged, and params allows none to be passed.
        /// </summary>
        public void SetShape(ORIFICE_SHAPE_TYPE ShapeType, params double[] Argumentlist)
        {
            switch (ShapeType)
            {
                case ORIFICE_SHAPE_TYPE.CIRCULAR:
                    this.m_ShapeType = ORIFICE_SHAPE_TYPE.CIRCULAR;
                    this.m_ShapeProperties = Autodesk.SOLLETRO.SSA.Data.Shapes.Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                    break;
                case ORIFICE_SHAPE_TYPE.RECTANGULAR:
                    this.m_ShapeType = ORIFICE_SHAPE_TYPE.RECTANGULAR;
                    this.m_ShapeProperties = Autodesk.SOLLETRO.SSA.Data.Shapes.Shape.CreateShape(SHAPE_TYPE.RECTANGULAR, Argumentlist);
                    break;
                default:
                    this.m_ShapeType = ORIFICE_SHAPE_TYPE.CIRCULAR;
                    this.m_ShapeProperties = Autodesk.SOLLETRO.SSA.Data.Shapes.Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                    break;
            }
        }
        #endregion
    }
}
