using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Autodesk.SOLLETRO.SSA.Data.Shapes
{
    /// <summary>
    /// Base of the cross section shapes of pipes, culverts, open channels, weirs and orifices.
    /// Two shapes are equal when they are of the same kind and have the same dimensions.
    /// </summary>
    public class Shape
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Shape()
        {
        }

        /// <summary>
        /// Creates the shape of the given type; the arguments are its dimensions in the
        /// order that GetShapeParam of the pipe, culvert and open channel gives them.
        /// Missing arguments are taken as 0.
        /// </summary>
        public static Shape CreateShape(SHAPE_TYPE ShapeType, params double[] Argumentlist)
        {
            Shape shape;
            switch (ShapeType)
            {
                case SHAPE_TYPE.CIRCULAR:
                    shape = new Circular();
                    break;
                case SHAPE_TYPE.SEMI_CIRCULAR:
                    shape = new SemiCircular();
                    break;
                case SHAPE_TYPE.FILLED_CIRCULAR:
                    shape = new FilledCircular();
                    break;
                case SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                    shape = new CircularForceMain();
                    break;
                case SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    shape = new HorizontalEllipse();
                    break;
                case SHAPE_TYPE.VERTICAL_ELLIPSE:
                    shape = new VerticalEllipse();
                    break;
                case SHAPE_TYPE.SEMI_ELLIPTICAL:
                    shape = new SemiElliptical();
                    break;
                case SHAPE_TYPE.RECTANGULAR:
                    shape = new Rectangular();
                    break;
                case SHAPE_TYPE.RECTANGULAR_TRIANGLE:
                    shape = new RectangularTriangle();
                    break;
                case SHAPE_TYPE.RECTANGULAR_CIRCULAR:
                    shape = new RectangularCircular();
                    break;
                case SHAPE_TYPE.TRAPEZODIAL:
                    shape = new Trapezodial();
                    break;
                case SHAPE_TYPE.TRIANGULAR:
                    shape = new Triangular();
                    break;
                case SHAPE_TYPE.CUSTOM_GEOMETRY:
                    shape = new CustomGeometry();
                    break;
                case SHAPE_TYPE.IRREGULAR_CROSSSECTION:
                    shape = new IrregularCrossSection();
                    break;
                case SHAPE_TYPE.ARCH:
                    shape = new Arch();
                    break;
                case SHAPE_TYPE.BASKET_HANDLE:
                    shape = new BasketHandle();
                    break;
                case SHAPE_TYPE.EGG:
                    shape = new Egg();
                    break;
                case SHAPE_TYPE.HORSE_SHOE:
                    shape = new HorseShoe();
                    break;
                case SHAPE_TYPE.GOTHIC:
                    shape = new Gothic();
                    break;
                case SHAPE_TYPE.CATENARY:
                    shape = new Catenary();
                    break;
                case SHAPE_TYPE.PARABLOIC:
                    shape = new Parabloic();
                    break;
                case SHAPE_TYPE.POWER:
                    shape = new Power();
                    break;
                case SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                    shape = new ModifiedBasketHandle();
                    break;
                // Undefined, and any integer cast to SHAPE_TYPE that names no member, end here and
                // give a Circular rather than an error, so an unknown type still yields a shape
                // with a Diameter.
                default:
                    shape = new Circular();
                    break;
            }
            // Arguments are matched to dimensions by position only. Extra arguments are ignored,
            // and a short list leaves the remaining dimensions at 0. A null list leaves every
            // dimension at 0. E.g. CreateShape(SHAPE_TYPE.RECTANGULAR, 2, 3) gives Height=2,
            // Width=3; with only 2 it gives Height=2, Width=0.
            PropertyInfo[] dimensions = shape.GetDimensions();
            for (int i = 0; i < dimensions.Length && Argumentlist != null && i < Argumentlist.Length; i++)
            {
                // ChangeType turns the double into the property type. For the long handles of
                // CustomGeometry and IrregularCrossSection it rounds to the nearest integer, with
                // halves going to the even one: 2.5 gives 2 and 3.5 gives 4. It throws
                // OverflowException for NaN or a value outside the long range, and a handle above
                // 2^53 cannot pass exactly through a double argument.
                dimensions[i].SetValue(shape, Convert.ChangeType(Argumentlist[i], dimensions[i].PropertyType), null);
            }
            return shape;
        }

        /// <summary>
        /// The dimensions of the shape, in the order of its declaration
        /// </summary>
        private PropertyInfo[] GetDimensions()
        {
            // Only public instance properties declared on the concrete class count as dimensions.
            // Private fields, static members and properties inherited from a further base class
            // are left out, so a class derived from e.g. Circular would have no Diameter
            // dimension. Ordering by metadata token gives declaration order, and CreateShape,
            // Equals, GetHashCode and ToString all rely on it. Reordering, inserting or adding a
            // public property in a shape class changes the meaning of CreateShape's arguments.
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(Prop => Prop.MetadataToken).ToArray();
        }

        public override bool Equals(object obj)
        {
            Shape other = obj as Shape;
            // The runtime types must match exactly, so a Circular never equals a CircularForceMain
            // even with the same Diameter. Dimensions are compared with object.Equals on the boxed
            // values, so two NaN dimensions count as equal. A plain Shape has no dimensions and
            // equals any other plain Shape.
            return !ReferenceEquals(other, null) && other.GetType() == GetType() && GetDimensions().All(Prop => Equals(Prop.GetValue(this, null), Prop.GetValue(other, null)));
        }

        public override int GetHashCode()
        {
            // Starts from the type's hash and folds in each dimension in declaration order as hash
            // * 397 XOR value hash, so equal shapes hash alike. The dimensions are settable, so a
            // shape changed after it was put in a hash set, or used as a dictionary key, no longer
            // sits under its new hash.
            return GetDimensions().Aggregate(GetType().GetHashCode(), (Hash, Prop) => Hash * 397 ^ Prop.GetValue(this, null).GetHashCode());
        }

        public static bool operator ==(Shape Shape1, Shape Shape2)
        {
            // The null check is by reference, so comparing with null neither calls Equals on a
            // null operand nor recurses into this operator. null == null is true, and a shape ==
            // null is false.
            return ReferenceEquals(Shape1, null) ? ReferenceEquals(Shape2, null) : Shape1.Equals(Shape2);
        }

        public static bool operator !=(Shape Shape1, Shape Shape2)
        {
            return !(Shape1 == Shape2);
        }

        /// <summary>
        /// The kind of the shape and its dimensions, e.g. "Circular: Diameter=1.5"
        /// </summary>
        public override string ToString()
        {
            // Invariant culture keeps the decimal point a dot whatever the thread culture, e.g.
            // "Rectangular: Height=2.5, Width=3" even where 2.5 would be written 2,5.
            return GetType().Name + ": " + string.Join(", ", GetDimensions().Select(Prop => string.Format(CultureInfo.InvariantCulture, "{0}={1}", Prop.Name, Prop.GetValue(this, null))).ToArray());
        }
    }

    /// <summary>
    /// The circular section
    /// </summary>
    public class Circular : Shape
    {
        private double m_Diameter;

        /// <summary>
        /// Gets or sets the diameter
        /// </summary>
        public double Diameter
        {
            get { return m_Diameter; }
            set { m_Diameter = value; }
        }
    }

    /// <summary>
    /// The semi-circular section
    /// </summary>
    public class SemiCircular : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The circular section filled to a depth
    /// </summary>
    public class FilledCircular : Shape
    {
        /// <summary>
        /// Diameter comes first and FilledDepth second, so CreateShape(SHAPE_TYPE.FILLED_CIRCULAR,
        /// 1.5) gives Diameter=1.5, FilledDepth=0.
        /// </summary>
        private double m_Diameter;
        private double m_FilledDepth;

        /// <summary>
        /// Gets or sets the diameter
        /// </summary>
        public double Diameter
        {
            get { return m_Diameter; }
            set { m_Diameter = value; }
        }

        /// <summary>
        /// Gets or sets the depth of the filling
        /// </summary>
        public double FilledDepth
        {
            get { return m_FilledDepth; }
            set { m_FilledDepth = value; }
        }
    }

    /// <summary>
    /// The circular force main
    /// </summary>
    public class CircularForceMain : Shape
    {
        /// <summary>
        /// Diameter comes first and HWCFactor second. The C-factor takes part in Equals like any
        /// dimension, so two force mains of one diameter but different factors are not equal.
        /// </summary>
        private double m_Diameter;
        private double m_HWCFactor;

        /// <summary>
        /// Gets or sets the diameter
        /// </summary>
        public double Diameter
        {
            get { return m_Diameter; }
            set { m_Diameter = value; }
        }

        /// <summary>
        /// Gets or sets the Hazen-Williams C-factor
        /// </summary>
        public double HWCFactor
        {
            get { return m_HWCFactor; }
            set { m_HWCFactor = value; }
        }
    }

    /// <summary>
    /// The horizontal ellipse
    /// </summary>
    public class HorizontalEllipse : Shape
    {
        private double m_Height;
        private double m_MaxWidth;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the maximum width
        /// </summary>
        public double MaxWidth
        {
            get { return m_MaxWidth; }
            set { m_MaxWidth = value; }
        }
    }

    /// <summary>
    /// The vertical ellipse
    /// </summary>
    public class VerticalEllipse : Shape
    {
        private double m_Height;
        private double m_Width;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the width
        /// </summary>
        public double Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
    }

    /// <summary>
    /// The semi-elliptical section
    /// </summary>
    public class SemiElliptical : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The rectangular section
    /// </summary>
    public class Rectangular : Shape
    {
        private double m_Height;
        private double m_Width;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the width
        /// </summary>
        public double Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
    }

    /// <summary>
    /// The rectangular section with a triangular bottom
    /// </summary>
    public class RectangularTriangle : Shape
    {
        private double m_Height;
        private double m_TopWidth;
        private double m_TriangleHeight;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the top width
        /// </summary>
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }

        /// <summary>
        /// Gets or sets the height of the triangular bottom
        /// </summary>
        public double TriangleHeight
        {
            get { return m_TriangleHeight; }
            set { m_TriangleHeight = value; }
        }
    }

    /// <summary>
    /// The rectangular section with a circular bottom
    /// </summary>
    public class RectangularCircular : Shape
    {
        private double m_Height;
        private double m_TopWidth;
        private double m_BottomRadius;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the top width
        /// </summary>
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }

        /// <summary>
        /// Gets or sets the radius of the circular bottom
        /// </summary>
        public double BottomRadius
        {
            get { return m_BottomRadius; }
            set { m_BottomRadius = value; }
        }
    }

    /// <summary>
    /// The trapezoidal section
    /// </summary>
    public class Trapezodial : Shape
    {
        /// <summary>
        /// Argument order is Height, BottomWidth, LeftSideSlope, RightSideSlope. E.g. (2, 3, 1.5,
        /// 1) gives a height of 2, a bottom width of 3 and slopes of 1.5 and 1.
        /// </summary>
        private double m_Height;
        private double m_BottomWidth;
        private double m_LeftSideSlope;
        private double m_RightSideSlope;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the bottom width
        /// </summary>
        public double BottomWidth
        {
            get { return m_BottomWidth; }
            set { m_BottomWidth = value; }
        }

        /// <summary>
        /// Gets or sets the left side slope
        /// </summary>
        public double LeftSideSlope
        {
            get { return m_LeftSideSlope; }
            set { m_LeftSideSlope = value; }
        }

        /// <summary>
        /// Gets or sets the right side slope
        /// </summary>
        public double RightSideSlope
        {
            get { return m_RightSideSlope; }
            set { m_RightSideSlope = value; }
        }
    }

    /// <summary>
    /// The triangular section
    /// </summary>
    public class Triangular : Shape
    {
        private double m_Height;
        private double m_TopWidth;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the top width
        /// </summary>
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }
    }

    /// <summary>
    /// The custom geometry section, given by a shape curve
    /// </summary>
    public class CustomGeometry : Shape
    {
        /// <summary>
        /// CurveHandle is declared first, so the first CreateShape argument is the curve handle,
        /// converted from double to long, and the second is the diameter.
        /// </summary>
        private long m_CurveHandle;
        private double m_Diameter;

        /// <summary>
        /// Gets or sets the handle of the shape curve
        /// </summary>
        public long CurveHandle
        {
            get { return m_CurveHandle; }
            set { m_CurveHandle = value; }
        }

        /// <summary>
        /// Gets or sets the diameter
        /// </summary>
        public double Diameter
        {
            get { return m_Diameter; }
            set { m_Diameter = value; }
        }
    }

    /// <summary>
    /// The irregular cross section, given by an irregular cross section curve
    /// </summary>
    public class IrregularCrossSection : Shape
    {
        private long m_IrregularCurveHandle;

        /// <summary>
        /// Gets or sets the handle of the irregular cross section
        /// </summary>
        public long IrregularCurveHandle
        {
            get { return m_IrregularCurveHandle; }
            set { m_IrregularCurveHandle = value; }
        }
    }

    /// <summary>
    /// The arch section
    /// </summary>
    public class Arch : Shape
    {
        private double m_Height;
        private double m_MaxWidth;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the maximum width
        /// </summary>
        public double MaxWidth
        {
            get { return m_MaxWidth; }
            set { m_MaxWidth = value; }
        }
    }

    /// <summary>
    /// The basket handle section
    /// </summary>
    public class BasketHandle : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The egg section
    /// </summary>
    public class Egg : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The horse shoe section
    /// </summary>
    public class HorseShoe : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The gothic section
    /// </summary>
    public class Gothic : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The catenary section
    /// </summary>
    public class Catenary : Shape
    {
        private double m_Height;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>
    /// The parabolic section
    /// </summary>
    public class Parabloic : Shape
    {
        private double m_Height;
        private double m_TopWidth;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the top width
        /// </summary>
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }
    }

    /// <summary>
    /// The power function section
    /// </summary>
    public class Power : Shape
    {
        /// <summary>
        /// Argument order is Height, TopWidth, Exponent; a list of two leaves the Exponent at 0.
        /// </summary>
        private double m_Height;
        private double m_TopWidth;
        private double m_Exponent;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the top width
        /// </summary>
        public double TopWidth
        {
            get { return m_TopWidth; }
            set { m_TopWidth = value; }
        }

        /// <summary>
        /// Gets or sets the exponent of the power function
        /// </summary>
        public double Exponent
        {
            get { return m_Exponent; }
            set { m_Exponent = value; }
        }
    }

    /// <summary>
    /// The modified basket handle section
    /// </summary>
    public class ModifiedBasketHandle : Shape
    {
        private double m_Height;
        private double m_Width;

        /// <summary>
        /// Gets or sets the full height
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Gets or sets the width
        /// </summary>
        public double Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
    }
}
