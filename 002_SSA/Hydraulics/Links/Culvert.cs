/*
 * Models a culvert link whose cross-section, shape kind and tabulated culvert code are kept in
 * step. SetShape is the only place that changes all three together: it picks a shape kind, builds
 * the cross-section through Shape.CreateShape and assigns the matching code. GetShapeParam reads
 * the dimensions back into a caller-supplied array, and GetShapeString maps a shape kind to its
 * resource text. The constructors either start from a default circular shape or copy another
 * culvert.
 */
using System;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// Culvert class
    /// </summary>
    public class Culvert : SSALink
    {
        private CULVERT_SHAPE_TYPE m_ShapeType;       // culvert shape type
        private Shape m_ShapeProps;                  // cross section
        /// <summary>
        /// SetShape sets this per shape kind: circular 1, box 9, horizontal ellipse 30, vertical
        /// ellipse 33, pipe arch 36, arch 45. A new culvert holds 0 until SetShape is called.
        /// </summary>
        private int m_CulvertCode;                    // tabulated culvert code

        // ==================================================================
        // Constructors 
        // ==================================================================
        public Culvert()
        {
            // A new culvert starts as a circular shape with code 0.
            InitDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Culvert(Culvert ObjToCopy)
            : base(ObjToCopy)
        {
            m_ShapeType = ObjToCopy.ShapeType;
            // Shape is a reference type, so this assignment makes the copy share the same shape
            // object as the source culvert.
            m_ShapeProps = ObjToCopy.ShapeProps;
            m_CulvertCode = ObjToCopy.CulvertCode;
            Type = CONVEYANCE_TYPE.CULVERT;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Culvert(SSALink ObjToCopy)
            : base(ObjToCopy)
        {
            // The base constructor copies the generic link settings first. InitDefaults then
            // replaces the link type and conveyance type with culvert values and resets the shape
            // to the default circular one.
            InitDefaults();
        }

        // ==================================================================
        // Public Methods 
        // ==================================================================

        /// <summary>
        /// CULVERT_SHAPE_TYPE
        /// </summary>
        public CULVERT_SHAPE_TYPE ShapeType
        {
            get { return m_ShapeType; }
        }

        /// <summary>
        /// Gets the culvert shape
        /// </summary>
        public Shape ShapeProps
        {
            get { return m_ShapeProps; }
        }

        /// <summary>
        /// Gets or sets the tabulated culvert code.
        /// </summary>
        public int CulvertCode
        {
            get { return m_CulvertCode; }
            set { m_CulvertCode = value; }
        }

        // ==================================================================
        // Private Members 
        // ==================================================================

        /// <summary>
        /// Initializes class members
        /// </summary>
        private void InitDefaults()
        {
            m_ShapeType = CULVERT_SHAPE_TYPE.CIRCULAR;
            m_ShapeProps = new Circular();
            m_CulvertCode = 0;
            LinkType = LINK_TYPE.CONVEYANCE_LINK;
            Type = CONVEYANCE_TYPE.CULVERT;
        }

        public void SetShape(CULVERT_SHAPE_TYPE ShapeType, params double[] Argumentlist)
        {
            switch (ShapeType)
            {
                case CULVERT_SHAPE_TYPE.ARCH: 
                    m_ShapeType = CULVERT_SHAPE_TYPE.ARCH;
                    // Arch and pipe arch both build an ARCH cross-section. Only the tabulated
                    // code, 45 here and 36 for pipe arch, tells them apart.
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.ARCH, Argumentlist);
                    m_CulvertCode = 45;
                    break;

                case CULVERT_SHAPE_TYPE.BOX:
                    m_ShapeType = CULVERT_SHAPE_TYPE.BOX;
                    // A box culvert is modelled as a rectangular cross-section.
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.RECTANGULAR, Argumentlist);
                    m_CulvertCode = 9;
                    break;
                
                case CULVERT_SHAPE_TYPE.CIRCULAR:
                    m_ShapeType = CULVERT_SHAPE_TYPE.CIRCULAR;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                    m_CulvertCode = 1;
                    break;

                case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    m_ShapeType = CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.HORIZONTAL_ELLIPSE, Argumentlist);
                    m_CulvertCode = 30;
                    break;

                case CULVERT_SHAPE_TYPE.PIPE_ARCH:
                    m_ShapeType = CULVERT_SHAPE_TYPE.PIPE_ARCH;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.ARCH, Argumentlist);
                    m_CulvertCode = 36;
                    break;

                case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    m_ShapeType = CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.VERTICAL_ELLIPSE, Argumentlist);
                    m_CulvertCode = 33;
                    break;

                // Any unlisted shape kind falls back to a circular section with code 1, so
                // m_ShapeType never holds an unhandled value after this call.
                default:
                    m_ShapeType = CULVERT_SHAPE_TYPE.CIRCULAR;
                    m_ShapeProps = Shape.CreateShape(SHAPE_TYPE.CIRCULAR, Argumentlist);
                    m_CulvertCode = 1;
                    break;
            }

        }

        /// <summary>
        /// The ShapeType argument, not the stored m_ShapeType, selects the cast. If it names a
        /// different kind than ShapeProps holds, the 'as' cast yields null and reading a property
        /// throws. The caller's array must hold at least 1 slot for circular and 2 for every other
        /// kind. Height, or the diameter for circular, goes to slot 0 and width to slot 1. An
        /// unhandled kind leaves the array untouched.
        /// </summary>
        public void GetShapeParam(CULVERT_SHAPE_TYPE ShapeType, double[] Argumentlist)
        {
            switch (ShapeType)
            {
                case CULVERT_SHAPE_TYPE.CIRCULAR:
                    Argumentlist.SetValue((ShapeProps as Circular).Diameter, 0);
                    break;

                case CULVERT_SHAPE_TYPE.BOX:
                    Argumentlist.SetValue((ShapeProps as Rectangular).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Rectangular).Width, 1);
                    break;

                case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    Argumentlist.SetValue((ShapeProps as HorizontalEllipse).Height, 0);
                    Argumentlist.SetValue((ShapeProps as HorizontalEllipse).MaxWidth, 1);
                    break;

                case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    Argumentlist.SetValue((ShapeProps as VerticalEllipse).Height, 0);
                    Argumentlist.SetValue((ShapeProps as VerticalEllipse).Width, 1);
                    break;

                case CULVERT_SHAPE_TYPE.PIPE_ARCH:
                    // Both arch kinds were built as Arch by SetShape, so they read back the same
                    // pair of properties.
                    Argumentlist.SetValue((ShapeProps as Arch).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Arch).MaxWidth, 1);
                    break;

                case CULVERT_SHAPE_TYPE.ARCH:
                    Argumentlist.SetValue((ShapeProps as Arch).Height, 0);
                    Argumentlist.SetValue((ShapeProps as Arch).MaxWidth, 1);
                    break;
            }
        }

        /// <summary>
        /// Static, so the label can be fetched without a culvert instance.
        /// </summary>
        public static string GetShapeString(CULVERT_SHAPE_TYPE ShapeType)
        {
            switch (ShapeType)
            {
                case CULVERT_SHAPE_TYPE.CIRCULAR:
                    return Properties.Resources.rsCircular;

                case CULVERT_SHAPE_TYPE.BOX:
                    return Properties.Resources.rsBox;

                case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                    return Properties.Resources.rsHorizontalEllipse;

                case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                    return Properties.Resources.rsVerticalEllipse;

                case CULVERT_SHAPE_TYPE.PIPE_ARCH:
                    return Properties.Resources.rsPipeArch;

                case CULVERT_SHAPE_TYPE.ARCH:
                    return Properties.Resources.rsArch;

                // Unknown shape kinds get an empty label rather than an exception.
                default:
                    return string.Empty;
            }
        }
    }
}
