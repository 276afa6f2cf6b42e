namespace Autodesk.SOLLETRO
{
    /// <summary>
    /// Class defines the bounding rectangle of a polyline entity.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("SOLLETRO.Extents")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Extents : IExtents
    {
        /// <summary>
        /// Bounds are stored per axis as min and max pairs. Nothing here keeps each min at or below
        /// its max.
        /// </summary>
        private double m_XMin; // Left most coordinate
        private double m_XMax; // Right most coordinate
        private double m_YMin; // Bottom coordinate
        private double m_YMax; // Top coordinate
        private double m_ZMin; // Bottom elevation
        private double m_ZMax; // Top elevation

        /// <summary>
        /// Constructor that intializes the member variables
        /// </summary>
        public Extents()
        {
            // The default extent is a 10000 by 10000 square with its lower left corner at the
            // origin. Elevation is flat at zero, so ZMax minus ZMin is 0.
            m_XMin = 0.0;
            m_XMax = 10000.0;
            m_YMin = 0.0;
            m_YMax = 10000.0;
            m_ZMin = 0.0;
            m_ZMax = 0.0;
        }

        /// <summary>
        /// Constructor used for initialization of the member variables
        /// from the values of the member variable of the source class.
        /// </summary>
        /// <param name="XMin">Left most coordinate</param>
        /// <param name="XMax">Right most coordinate</param>
        /// <param name="YMin">Bottom most coordinate</param>
        /// <param name="YMax">Top most coordinate</param>
        /// <param name="ZMin">Bottom most elevation</param>
        /// <param name="ZMax">Top most elevation</param>
        public Extents(double XMin, double XMax, double YMin, double YMax, double ZMin, double ZMax)
        {
            // Values are stored exactly as given, with no reordering or validation. Arguments come
            // in min then max order per axis, not as two corner points.
            m_XMin = XMin;
            m_XMax = XMax;
            m_YMin = YMin;
            m_YMax = YMax;
            m_ZMin = ZMin;
            m_ZMax = ZMax;
        }

        /// <summary>
        /// Copy constructor, used for intialization of the member variables from 
        /// the member variables of a rectangle instance passed as the parameter
        /// </summary>
        /// <param name="SrcRect">Source rectangle instance from where copy needs to be made</param> 
        public Extents(Extents SrcRect)
        {
            // SrcRect must not be null. Only double values are copied, so later changes to either
            // instance leave the other unchanged.
            m_XMin = SrcRect.m_XMin;
            m_XMax = SrcRect.m_XMax;
            m_YMin = SrcRect.m_YMin;
            m_YMax = SrcRect.m_YMax;
            m_ZMin = SrcRect.m_ZMin;
            m_ZMax = SrcRect.m_ZMax;
        }

        /// <summary>
        /// Gets or sets the minimum value of x-coordinate, i.e left most coordinate
        /// </summary>
        public double XMin
        {
            get { return m_XMin; }
            // Any value is accepted, even one greater than XMax. Callers that move both ends must
            // set them consistently.
            set { m_XMin = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value of x-coordinate, i.e right most coordinate
        /// </summary>
        public double XMax
        {
            get { return m_XMax; }
            set { m_XMax = value; }
        }

        /// <summary>
        /// Gets or sets the minimum value of y-coordinate, i.e bottom most coordinate
        /// </summary>
        public double YMin
        {
            get { return m_YMin; }
            set { m_YMin = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value of y-coordinate, i.e top most coordinate
        /// </summary>
        public double YMax
        {
            get { return m_YMax; }
            set { m_YMax = value; }
        }       
               

        /// <summary>
        /// Gets or sets the minimum value of z-coordinate, i.e bottom most elevation
        /// </summary>
        public double ZMin
        {
            get { return m_ZMin; }
            set { m_ZMin = value; }
        }
        
        /// <summary>
        /// Gets or sets the maximum value of z-coordinate, i.e top most elevation
        /// </summary>
        public double ZMax
        {
            get { return m_ZMax; }
            set { m_ZMax = value; }
        }
    }
}
