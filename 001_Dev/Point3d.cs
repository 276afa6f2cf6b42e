using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO
{
    /// <summary>
    /// A point in 3d space; points with the same coordinates are equal
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Point3d")]
    public class Point3d : IPoint3d
    {
        private double m_XCoor;
        private double m_YCoor;
        private double m_ZCoor;

        /// <summary>
        /// Default constructor, the origin
        /// </summary>
        public Point3d()
        {
        }

        /// <summary>
        /// Constructor from coordinates
        /// </summary>
        public Point3d(double x, double y, double z)
        {
            m_XCoor = x;
            m_YCoor = y;
            m_ZCoor = z;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The point from which to copy</param>
        public Point3d(Point3d ObjToCopy)
            : this(ObjToCopy.XCoor, ObjToCopy.YCoor, ObjToCopy.ZCoor)
        {
        }

        /// <summary>
        /// Gets or sets the X coordinate
        /// </summary>
        public double XCoor
        {
            get { return m_XCoor; }
            set { m_XCoor = value; }
        }

        /// <summary>
        /// Gets or sets the Y coordinate
        /// </summary>
        public double YCoor
        {
            get { return m_YCoor; }
            set { m_YCoor = value; }
        }

        /// <summary>
        /// Gets or sets the Z coordinate
        /// </summary>
        public double ZCoor
        {
            get { return m_ZCoor; }
            set { m_ZCoor = value; }
        }

        public override bool Equals(object obj)
        {
            Point3d pt = obj as Point3d;
            // Coordinates are compared exactly, with no tolerance. For example, 0.1 + 0.2 and 0.3
            // give unequal points. Use IsEqual on each coordinate when a tolerant check is needed.
            return !ReferenceEquals(pt, null) && pt.m_XCoor == m_XCoor && pt.m_YCoor == m_YCoor && pt.m_ZCoor == m_ZCoor;
        }

        public override int GetHashCode()
        {
            // Equal coordinates must give equal hashes to match Equals. The multipliers weight Y
            // and Z differently, so swapped coordinates such as (1,2,0) and (2,1,0) usually hash
            // differently.
            return m_XCoor.GetHashCode() ^ (m_YCoor.GetHashCode() * 397) ^ (m_ZCoor.GetHashCode() * 17);
        }

        public static bool operator ==(Point3d pt1, Point3d pt2)
        {
            // ReferenceEquals avoids calling this operator again. Two nulls are equal; a null and
            // a point are not.
            return ReferenceEquals(pt1, null) ? ReferenceEquals(pt2, null) : pt1.Equals(pt2);
        }

        public static bool operator !=(Point3d pt1, Point3d pt2)
        {
            return !(pt1 == pt2);
        }

        /// <summary>
        /// Returns the coordinates as "x, y, z"
        /// </summary>
        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal sign whatever the machine culture,
            // e.g. "1.5, 2, 0".
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", m_XCoor, m_YCoor, m_ZCoor);
        }
    }
}
