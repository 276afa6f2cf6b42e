using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO
{
    /// <summary>
    /// A structure which represent a rectangle on the world coordinate system
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Rect")]
    public class WorldRect : IRect
    {
        /// <summary>
        /// Nothing enforces Left &lt;= Right or Bottom &lt;= Top; values are stored exactly as
        /// given, so callers must pass them in the order their consumers expect.
        /// </summary>
        private double m_Left;
        private double m_Top;
        private double m_Right;
        private double m_Bottom;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public WorldRect()
        {
            // The default rectangle has zero size at the origin, so containment or crossing tests
            // against it treat every side as the same point.
            m_Left = 0.0;
            m_Top = 0.0;
            m_Right = 0.0;
            m_Bottom = 0.0;
        }

        /// <summary>
        /// Constructor with left, top, right, bottom
        /// </summary>
        /// <param name="left">left coordinate</param>
        /// <param name="top">top coordinate</param>
        /// <param name="right">right coordinate</param>
        /// <param name="bottom">bottom coordinate</param>
        public WorldRect(double left, double top, double right, double bottom)
        {
            m_Left = left;
            m_Top = top;
            m_Right = right;
            m_Bottom = bottom;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="RectToCopy">Rectangle to copy</param>
        public WorldRect(WorldRect RectToCopy)
        {
            // All four values are doubles, so the copy is fully independent; later changes to
            // either rectangle never affect the other.
            m_Left = RectToCopy.Left;
            m_Top = RectToCopy.Top;
            m_Right = RectToCopy.Right;
            m_Bottom = RectToCopy.Bottom;
        }

        /// <summary>
        /// Gets or sets Left world coordinate
        /// </summary>
        public double Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        /// <summary>
        /// Gets or sets top world coordinate
        /// </summary>
        public double Top
        {
            get { return m_Top; }
            set { m_Top = value; }
        }

        /// <summary>
        /// Gets or sets right world coordinate
        /// </summary>
        public double Right
        {
            get { return m_Right; }
            set { m_Right = value; }
        }


        /// <summary>
        /// Gets or sets bottom world coordinate
        /// </summary>
        public double Bottom
        {
            get { return m_Bottom; }
            set { m_Bottom = value; }
        }
    }
}
