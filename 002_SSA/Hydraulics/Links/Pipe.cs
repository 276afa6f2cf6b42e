/*
 * Models a conveyance link whose cross-section is kept as two pieces of state that must agree: a
 * shape-type tag and a Shape object holding that shape's dimensions. The constructors start the
 * pipe as circular, while SetShape later replaces both the tag and the shape together by passing a
 * variable-length list of numbers to Shape.CreateShape. GetShapeParam reads the dimensions back
 * out into a caller-supplied array at fixed positions for each shape, and GetShapeString turns a
 * shape type into localized display text. A computed diameter and a flag saying whether it is
 * applied are stored alongside, with no link to the shape object.
 */
using System;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Autodesk.SOLLETRO.SSA.Data.Properties;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// Class object to Pipe.
    /// </summary>
    public class Pipe : SSALink
    {
        #region Private Members

        /// <summary>
        /// Holds the type of the Pipe
        /// </summary>
        private PIPE_SHAPE_TYPE m_ShapeType;

        /// <summary>
        /// Holds the properties of the Pipe.
        /// </summary>
        private Shape m_ShapeProps;

        /// <summary>
        /// Flag to determine whether the Computed diameter is
        /// applied to flow calcs. 
        /// </summary>
        private bool m_IsComputedDiaApplied;

        /// <summary>
        /// Holds the computed diameter.
        /// </summary>
        private double m_ComputedDiameter;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// Inits the object with the initial defaults.
        /// </summary>
        public Pipe()
        {
            // InitDefaults runs after the implicit base constructor, so the circular shape, link
            // type and conveyance type it sets are the ones the new pipe starts with.
            this.InitDefaults();
        }

        /// <summary>
        /// Overloaded Copy Constructor.
        /// Copies the <paramref name="ObjToCopy"/> to the current instance.
        /// </summary>
        /// <param name="ObjToCopy">
        /// Object to copy to the the current instance.
        /// </param>
        public Pipe(Pipe ObjToCopy) : base(ObjToCopy as SSALink)
        {
            // InitDefaults is not called here, so LinkType is whatever the base SSALink copy
            // brought over; only Type is forced back to PIPE below.
            m_ShapeType = ObjToCopy.ShapeType;
            // Only the reference is copied, so both pipes share the same Shape instance. A change
            // made through that shape's members shows up in both pipes, while SetShape on either
            // pipe replaces only that pipe's reference.
            m_ShapeProps = ObjToCopy.ShapeProps;
            m_IsComputedDiaApplied = ObjToCopy.IsComputedDiaApplied;
            m_ComputedDiameter = ObjToCopy.ComputedDiameter;
            // This is set after the base copy so that the copy is a pipe whatever conveyance type
            // the source link carried.
            this.Type = CONVEYANCE_TYPE.PIPE;
        }

        /// <summary>
        /// Overloaded constructor.
        /// Copies the contents of <paramref name="ObjToCopy"/> to the
        /// current instance.
        /// </summary>
        /// <param name="ObjToCopy">
        /// Object to copy to the current instance.
        /// </param>
        public Pipe(SSALink ObjToCopy)
            : base(ObjToCopy)
        {
            // Only the base SSALink data is taken from the source link. The shape, the
            // computed-diameter values, LinkType and Type are then reset to the pipe defaults,
            // overwriting any link type or conveyance type copied from the source.
            this.InitDefaults();
        }

        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Property to get the Shape.
        /// </summary>
        public PIPE_SHAPE_TYPE ShapeType
        {
            // This property is read-only; the tag changes only through SetShape, which also
            // replaces ShapeProps so that the two stay matched.
            get
            {
                return m_ShapeType;
            }
        }

        /// <summary>
        /// Property to get the Shape Values.
        /// </summary>
        public Shape ShapeProps
        {
            // This returns the live Shape object rather than a copy, and its concrete class
            // follows ShapeType, for example Circular when the type is CIRCULAR.
            get
            {
                return m_ShapeProps;
            }
        }

        /// <summary>
        /// Property to determine whether the Computed Diameter is
        /// applied to flow calculations.
        /// </summary>
        public bool IsComputedDiaApplied
        {
            get
            {
                return m_IsComputedDiaApplied;
            }
            // No check ties this flag to ComputedDiameter, so it can be true while the diameter is
            // still at its default of 0.
            set
            {
                m_IsComputedDiaApplied = value;
            }
        }

        /// <summary>
        /// Property to get or set the Computed Diameter.
        /// </summary>
        public double ComputedDiameter
        {
            get
            {
                return m_ComputedDiameter;
            }
            // Any double is accepted, with no range check; the pipe's shape dimensions are not
            // touched when this changes.
            set
            {
                m_ComputedDiameter = value;
            }
        }
        
        #endregion Public Members

        #region Private Methods
        
        /// <summary>
        /// Called by the default constructor
        /// Sets the pipe to a default object.
        /// </summary>
        private void InitDefaults()
        {
            // The tag and the shape object are set as a matched pair; GetShapeParam relies on
            // ShapeProps being the class that belongs to the type.
            m_ShapeType = PIPE_SHAPE_TYPE.CIRCULAR;
            // The default circular shape comes from the Circular constructor directly, not from
            // Shape.CreateShape, so its starting diameter is whatever that constructor sets.
            m_ShapeProps = new Circular();
            this.LinkType = LINK_TYPE.CONVEYANCE_LINK;
            this.Type = CONVEYANCE_TYPE.PIPE;
            // A new or converted pipe starts with the computed diameter at 0 and not applied to
            // flow calculations.
            m_IsComputedDiaApplied = false;
            m_ComputedDiameter = 0;
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Method to set the shape of the pipe.
        /// </summary>
        /// <param name="ShapeType">
        /// Type of the pipe.
        /// </param>
        /// <param name="Argumentlist">
        /// Params list of values to set on the properties of the pipe.
        /// The number of values depends on the shape of the pipe,
        /// for some it may be '0'.
        /// </param>
        public void SetShape(PIPE_SHAPE_TYPE ShapeType, params double[] Argumentlist)
        {
            // Each case stores the requested tag and builds a new shape of the matching
            // SHAPE_TYPE. How many values Argumentlist needs, and what each one means, is decided
            // by Shape.CreateShape for that shape type; the list may be empty for some shapes. The
            // previous shape object is dropped rather than edited.
            switch (ShapeType)
            {
                case PIPE_SHAPE_TYPE.ARCH:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.ARCH;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.ARCH, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.BASKET_HANDLE;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.BASKET_HANDLE, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.CATENARY:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.CATENARY;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CATENARY, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.CIRCULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.CIRCULAR;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CIRCULAR_FORCE_MAIN, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CUSTOM_GEOMETRY, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.EGG:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.EGG;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.EGG, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.FILLED_CIRCULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.FILLED_CIRCULAR;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.FILLED_CIRCULAR, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.GOTHIC:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.GOTHIC;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.GOTHIC, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.HORIZONTAL_ELLIPSE, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.HORSE_SHOE:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.HORSE_SHOE;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.HORSE_SHOE, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.MODIFIED_BASKET_HANDLE, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.RECTANGULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.RECTANGULAR;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR;
                        // The SHAPE_TYPE name differs here (RECTANGULAR_CIRCULAR), so the mapping
                        // cannot be made by matching the two enum names.
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR_CIRCULAR, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR;
                        // This is also mapped by hand: RECTANGULAR_AND_TRIANGULAR in the pipe enum
                        // becomes RECTANGULAR_TRIANGLE in the shape enum.
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR_TRIANGLE, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.SEMI_CIRCULAR;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.SEMI_CIRCULAR, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.SEMI_ELLIPTICAL, Argumentlist);
                        break;
                    }
                case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.VERTICAL_ELLIPSE, Argumentlist);
                        break;
                    }
                // Any value not listed above falls back to a circular pipe, and the same argument
                // list is handed to the circular factory.
                default:
                    {
                        m_ShapeType = PIPE_SHAPE_TYPE.CIRCULAR;
                        m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                        break;
                    }
            }
        }

        /// <summary>
        /// Method to get the shape parameters.
        /// </summary>
        /// <param name="ShapeType">
        /// Type of the expected pipe.
        /// </param>
        /// <param name="Argumentlist">
        /// Array of double holding the shape properties.
        /// </param>
        public void GetShapeParam(PIPE_SHAPE_TYPE ShapeType, double[] Argumentlist)
        {
            // The ShapeType argument chooses the cast, not the stored m_ShapeType. The caller must
            // therefore pass the pipe's current type, because a mismatch makes the as-cast yield
            // null and reading its property throws. The array must already be large enough for the
            // shape's slots. For example, a rectangular pipe of height 4 and width 6 fills [0]=4
            // and [1]=6. A type with no case leaves the array untouched.
            switch (ShapeType)
            {
                case PIPE_SHAPE_TYPE.CIRCULAR:
                    // Circular needs a single slot, which receives the diameter.
                    Argumentlist.SetValue(((ShapeProps as Circular).Diameter), 0);
                    break;
                case PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                    // CircularForceMain fills two slots: the diameter at index 0 and the HWCFactor
                    // at index 1.
                    Argumentlist.SetValue(((ShapeProps as CircularForceMain).Diameter), 0);
                    Argumentlist.SetValue(((ShapeProps as CircularForceMain).HWCFactor), 1);
                    break;
                case PIPE_SHAPE_TYPE.FILLED_CIRCULAR:
                    Argumentlist.SetValue(((ShapeProps as FilledCircular).Diameter), 0);
                    // FilledCircular puts the FilledDepth at index 1, after the diameter at index
                    // 0.
                    Argumentlist.SetValue(((ShapeProps as FilledCircular).FilledDepth), 1);
                    break;
                case PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                    Argumentlist.SetValue(((ShapeProps as SemiCircular).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.RECTANGULAR:
                    Argumentlist.SetValue(((ShapeProps as Rectangular).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as Rectangular).Width), 1);
                    break;
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR:
                    // RectangularTriangle fills three slots in this order: height, top width and
                    // triangle height.
                    Argumentlist.SetValue(((ShapeProps as RectangularTriangle).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as RectangularTriangle).TopWidth), 1);
                    Argumentlist.SetValue(((ShapeProps as RectangularTriangle).TriangleHeight), 2);
                    break;
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR:
                    // RectangularCircular also fills three slots: height, top width and bottom
                    // radius.
                    Argumentlist.SetValue(((ShapeProps as RectangularCircular).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as RectangularCircular).TopWidth), 1);
                    Argumentlist.SetValue(((ShapeProps as RectangularCircular).BottomRadius), 2);
                    break;
                case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    // HorizontalEllipse exposes MaxWidth at index 1, while VerticalEllipse below
                    // exposes Width at that index.
                    Argumentlist.SetValue(((ShapeProps as HorizontalEllipse).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as HorizontalEllipse).MaxWidth), 1);
                    break;
                case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    Argumentlist.SetValue(((ShapeProps as VerticalEllipse).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as VerticalEllipse).Width), 1);
                    break;
                case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                    Argumentlist.SetValue(((ShapeProps as SemiElliptical).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.ARCH:
                    // Arch fills two slots, height and maximum width; the other arched or rounded
                    // shapes below fill only their height at index 0.
                    Argumentlist.SetValue(((ShapeProps as Arch).Height), 0);
                    Argumentlist.SetValue(((ShapeProps as Arch).MaxWidth), 1);
                    break;
                case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                    Argumentlist.SetValue(((ShapeProps as BasketHandle).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                    Argumentlist.SetValue(((ShapeProps as ModifiedBasketHandle).Height), 0);
                    // ModifiedBasketHandle adds a width at index 1, unlike BasketHandle, which
                    // fills only its height.
                    Argumentlist.SetValue(((ShapeProps as ModifiedBasketHandle).Width), 1);
                    break;
                case PIPE_SHAPE_TYPE.EGG:
                    Argumentlist.SetValue(((ShapeProps as Egg).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.HORSE_SHOE:
                    Argumentlist.SetValue(((ShapeProps as HorseShoe).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.GOTHIC:
                    Argumentlist.SetValue(((ShapeProps as Gothic).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.CATENARY:
                    Argumentlist.SetValue(((ShapeProps as Catenary).Height), 0);
                    break;
                case PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                    // CustomGeometry puts its CurveHandle at index 0 and its diameter at index 1,
                    // so this shape's first slot is not a dimension.
                    Argumentlist.SetValue(((ShapeProps as CustomGeometry).CurveHandle), 0);
                    Argumentlist.SetValue(((ShapeProps as CustomGeometry).Diameter), 1);
                    break;
            }
        }

        /// <summary>
        /// Method to get the shape as a formatted string.
        /// This method is locale dependent.
        /// </summary>
        /// <param name="ShapeType">
        /// Type of the shape.
        /// </param>
        /// <returns>
        /// String rep of the shape.
        /// </returns>
        public static String GetShapeString(PIPE_SHAPE_TYPE ShapeType)
        {
            // This is static and reads no pipe state; the text comes from the resource class, so
            // the returned string follows the current UI culture.
            switch (ShapeType)
            {
                case PIPE_SHAPE_TYPE.CIRCULAR:
                    return Resources.rsCircular;
                case PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                    return Resources.rsCircularForceMain;
                case PIPE_SHAPE_TYPE.FILLED_CIRCULAR:
                    return Resources.rsFilledCircular;
                case PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                    return Resources.rsSemiCircular;
                case PIPE_SHAPE_TYPE.RECTANGULAR:
                    return Resources.rsRectangular;
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR:
                    return Resources.rsRectangularTriangular;
                case PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR:
                    return Resources.rsRectangularCircular;
                case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    return Resources.rsHorizontalEllipse;
                case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    return Resources.rsVerticalEllipse;
                case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                    return Resources.rsSemiElliptical;
                case PIPE_SHAPE_TYPE.ARCH:
                    return Resources.rsArch;
                case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                    return Resources.rsBasketHandle;
                case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                    return Resources.rsModifiedBasketHandle;
                case PIPE_SHAPE_TYPE.EGG:
                    return Resources.rsEgg;
                case PIPE_SHAPE_TYPE.HORSE_SHOE:
                    return Resources.rsHorseshoe;
                case PIPE_SHAPE_TYPE.GOTHIC:
                    return Resources.rsGothic;
                case PIPE_SHAPE_TYPE.CATENARY:
                    return Resources.rsCatenary;
                case PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                    return Resources.rsCustomGeometry;
            }
            // A value with no case, including any that SetShape would have treated as circular by
            // default, yields an empty string rather than an exception.
            return string.Empty;
        }
        #endregion Public Methods
    }
}
