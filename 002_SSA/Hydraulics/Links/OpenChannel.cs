/*
 * Holds the cross-section shape of an open-channel conveyance link as a pair: a shape-type tag and
 * a Shape object built by Shape.CreateShape. SetShape sets both together from a flat array of
 * doubles. GetShapeParam writes the current dimensions back into a caller's array, in a fixed
 * index order for each shape. GetShapeString gives display text for a shape type. The default and
 * the SSALink constructors start the link as a trapezoid, and the type passed to GetShapeParam
 * must match ShapeType, because each branch casts ShapeProps to the class for that type.
 */
using System;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// Open channel class
    /// </summary>
    public class OpenChannel : SSALink
    {
        /// <summary>
        /// Tag that says which Shape subclass m_ShapeProps holds; InitDefaults, SetShape and the
        /// copy constructor always set the two together.
        /// </summary>
        private OPEN_CHANNEL_SHAPE_TYPE m_ShapeType;  // open channel shape type
        private Shape m_ShapeProps;                  // cross section

        // ==================================================================
        // Constructors 
        // ==================================================================
        public OpenChannel()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public OpenChannel(OpenChannel ObjToCopy)
            : base(ObjToCopy)
        {
            m_ShapeType = ObjToCopy.ShapeType;
            // The copy refers to the same Shape object as the original; SetShape on either one
            // replaces that reference instead of editing the shared object.
            m_ShapeProps = ObjToCopy.ShapeProps;
            Type = CONVEYANCE_TYPE.OPEN_CHANNEL;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public OpenChannel(SSALink ObjToCopy)
            : base(ObjToCopy)
        {
            // The base constructor copies the common link properties; InitDefaults then gives the
            // link a default trapezoidal shape and the open-channel tags.
            InitDefaults();
        }

        // ==================================================================
        // Public Methods 
        // ==================================================================

        /// <summary>
        /// OPEN_CHANNEL_SHAPE_TYPE
        /// </summary>
        public OPEN_CHANNEL_SHAPE_TYPE ShapeType
        {
            get { return m_ShapeType; }
        }

        /// <summary>
        /// Gets the open channel cross section
        /// </summary>
        public Shape ShapeProps
        {
            get { return m_ShapeProps; }
        }

        // ==================================================================
        // Private Members 
        // ==================================================================

        /// <summary>
        /// Initializes class members
        /// </summary>
        private void InitDefaults()
        {
            m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL;
            m_ShapeProps = new Trapezodial();
            // Both tags are set here so that a link built from a plain SSALink becomes a
            // conveyance link of open-channel type.
            LinkType = LINK_TYPE.CONVEYANCE_LINK;
            Type = CONVEYANCE_TYPE.OPEN_CHANNEL;
        }

        /// <summary>
        /// Sets the shape; the arguments are the dimensions in the order GetShapeParam gives them.
        /// An irregular cross section takes the handle of the irregular cross section.
        /// </summary>
        public void SetShape(OPEN_CHANNEL_SHAPE_TYPE ShapeType, params double[] Argumentlist)
        {
            // Each case maps the open-channel tag to the general SHAPE_TYPE and passes the
            // arguments through unchanged; any tag without its own case, TRAPEZOIDAL included,
            // ends in the trapezoidal default. Example: SetShape(TRAPEZOIDAL, 3.0, 10.0, 2.0, 2.0)
            // takes the default branch and calls CreateShape(SHAPE_TYPE.TRAPEZODIAL, [3.0, 10.0,
            // 2.0, 2.0]).
            switch (ShapeType)
            {
                case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR, Argumentlist);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.TRIANGULAR, Argumentlist);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.PARABLOIC, Argumentlist);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.POWER;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.POWER, Argumentlist);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION;
                    // Here the single argument is the handle of the irregular cross section as a
                    // double, the value GetShapeParam writes at index 0.
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.IRREGULAR_CROSSSECTION, Argumentlist);
                    break;

                default:
                    m_ShapeType = OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.TRAPEZODIAL, Argumentlist);
                    break;
            }
        }

        /// <summary>
        /// Writes the dimensions of the current shape into the caller's array rather than returning
        /// a new one. The array must already have enough slots: 4 for a trapezoid, 3 for a power
        /// shape, 2 for rectangular, triangular and parabolic shapes, and 1 for an irregular
        /// section. A shorter array makes SetValue throw, and a shape type with no case writes
        /// nothing.
        /// </summary>
        public void GetShapeParam(OPEN_CHANNEL_SHAPE_TYPE ShapeType, double[] Argumentlist)
        {
            // The branch follows the ShapeType argument, not m_ShapeType: if they differ, the as
            // cast yields null and reading its property throws NullReferenceException.
            switch (ShapeType)
            {
                case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                    Argumentlist.SetValue((ShapeProps as Rectangular).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Rectangular).Width, 1);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                    // Trapezoid order: index 0 is the height, 1 the bottom width, 2 the left side
                    // slope and 3 the right side slope.
                    Argumentlist.SetValue((ShapeProps as Trapezodial).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Trapezodial).BottomWidth, 1);
                    Argumentlist.SetValue((ShapeProps as Trapezodial).LeftSideSlope, 2);
                    Argumentlist.SetValue((ShapeProps as Trapezodial).RightSideSlope, 3);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                    Argumentlist.SetValue((ShapeProps as Triangular).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Triangular).TopWidth, 1);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                    Argumentlist.SetValue((ShapeProps as Parabloic).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Parabloic).TopWidth, 1);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                    Argumentlist.SetValue((ShapeProps as Power).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Power).TopWidth, 1);
                    Argumentlist.SetValue((ShapeProps as Power).Exponent, 2);
                    break;

                case OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                    // The handle is converted to double so that it fits the same array as the
                    // dimensions of the other shapes.
                    Argumentlist.SetValue((double)(ShapeProps as IrregularCrossSection).IrregularCurveHandle, 0);
                    break;
            }
        }

        /// <summary>
        /// Returns the localized display name from the resources; the irregular cross section is
        /// shown as user defined, and a tag with no case gives an empty string.
        /// </summary>
        public static string GetShapeString(OPEN_CHANNEL_SHAPE_TYPE ShapeType)
        {
            switch (ShapeType)
            {
                case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                    return Properties.Resources.rsRectangular;

                case OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                    return Properties.Resources.rsTrapezoidal;

                case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                    return Properties.Resources.rsTriangular;

                case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                    return Properties.Resources.rsParabolic;

                case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                    return Properties.Resources.rsPower;

                case OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                    return Properties.Resources.rsUserDefined;

                default:
                    return string.Empty;
            }
        }
    }
}
