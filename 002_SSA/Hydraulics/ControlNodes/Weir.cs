/*
 * Models a weir regulator node: crest elevation, weir type, contraction, discharge and end
 * coefficients, a cross-section Shape and trapezoidal properties. The parameterless constructor
 * and the one taking any SSARegulatorNode apply one fixed set of defaults, while the Weir copy
 * constructor takes every field from the source. Setting CrestInvertElevation also writes the base
 * InvertElevation. The Type setter does not call SetShape, so code that changes Type must also
 * call SetShape to keep the shape matching.
 */
using System;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
    public class Weir : SSARegulatorNode
    {
        /// <summary>
        /// The constructors write this field directly, so only the property setter copies it into
        /// base.InvertElevation.
        /// </summary>
        private double m_CrestInvertElevation;
        private WEIR_TYPE m_Type;
        private WEIR_CONTRACTION_TYPE m_ContractionType;
        private double m_DischargeCofficent;
        private Shape m_ShapeProps;
        private double m_EndCofficent;
        private WEIR_TRAPEZOIDAL_PROPS m_WeirTrapezoidalProp;

        public Weir()
        {
            InitDefaults();
        }

        /// <summary>
        /// Does not run InitDefaults; after the base copy it takes IconID from the source and
        /// forces ControlNodeType to WEIR.
        /// </summary>
        public Weir(Weir ObjToCopy)
            : base(ObjToCopy)
        {
            m_CrestInvertElevation = ObjToCopy.CrestInvertElevation;
            m_Type = ObjToCopy.Type;
            m_ContractionType = ObjToCopy.ContractionType;
            m_DischargeCofficent = ObjToCopy.DischargeCofficent;
            m_ShapeProps = ObjToCopy.ShapeProps;
            m_EndCofficent = ObjToCopy.EndCofficent;
            m_WeirTrapezoidalProp = ObjToCopy.WeirTrapezoidalProp;
            base.IconID = ObjToCopy.IconID;
            base.ControlNodeType = Autodesk.SOLLETRO.Data.CONTROL_NODE_TYPE.WEIR;
        }

        /// <summary>
        /// The base copies the shared node data, then InitDefaults overwrites every weir field and
        /// resets IconID and ControlNodeType, so nothing weir-specific comes from the source.
        /// </summary>
        public Weir(SSARegulatorNode ObjToCopy)
            : base(ObjToCopy)
        {
            InitDefaults();
        }

        public double CrestInvertElevation
        {
            get { return m_CrestInvertElevation; }
            set
            {
                m_CrestInvertElevation = value;
                base.InvertElevation = value;
            }
        }
        public WEIR_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        public WEIR_CONTRACTION_TYPE ContractionType
        {
            get { return m_ContractionType; }
            set { m_ContractionType = value; }
        }
        public double DischargeCofficent
        {
            get { return m_DischargeCofficent; }
            set { m_DischargeCofficent = value; }
        }
        public Shape ShapeProps
        {
            get { return m_ShapeProps; }
        }
        public double EndCofficent
        {
            get { return m_EndCofficent; }
            set { m_EndCofficent = value; }
        }
        public WEIR_TRAPEZOIDAL_PROPS WeirTrapezoidalProp
        {
            get { return m_WeirTrapezoidalProp; }
            set { m_WeirTrapezoidalProp = value; }
        }

        private void InitDefaults()
        {
            m_CrestInvertElevation = 0;
            m_Type = WEIR_TYPE.TRAPEZOIDAL;
            m_ContractionType = WEIR_CONTRACTION_TYPE.NO_END;
            m_DischargeCofficent = 3.33;
            SetShape(WEIR_TYPE.TRAPEZOIDAL, new double[] { 1, 1, 1, 1 });
            m_EndCofficent = 2.6;
            base.ControlNodeType = Autodesk.SOLLETRO.Data.CONTROL_NODE_TYPE.WEIR;
            m_WeirTrapezoidalProp = new WEIR_TRAPEZOIDAL_PROPS();
            base.IconID = (short)ELEMENT_ICONS_ID.WEIR_IMG_ID;
            // Must follow the assignment above; if it ran earlier, the fresh instance would
            // replace its effect.
            m_WeirTrapezoidalProp.InitDefaults();
        }

        /// <summary>
        /// Does not change m_Type. Argumentlist goes to Shape.CreateShape unchanged, and a
        /// WEIR_TYPE value outside the five cases matches no branch, which leaves m_ShapeProps as
        /// it was.
        /// </summary>
        public void SetShape(WEIR_TYPE ShapeType, params double[] Argumentlist)
        {
            switch (ShapeType)
            {
                case WEIR_TYPE.RECTANGULAR:
                case WEIR_TYPE.SIDE_FLOW:
                case WEIR_TYPE.TRANSVERSE:
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR, Argumentlist);
                    break;
                case WEIR_TYPE.V_NOTCH:
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.TRIANGULAR, Argumentlist);
                    break;
                case WEIR_TYPE.TRAPEZOIDAL:
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.TRAPEZODIAL, Argumentlist);
                    break;
            }
        }
    }
}
