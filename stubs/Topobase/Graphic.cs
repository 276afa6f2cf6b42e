// Stand-in for Autodesk Topobase's geometry types (Topobase.Graphic), which can't be had here.
using System.Collections;
using System.Collections.Generic;

namespace Topobase.Graphic
{
    /// <summary>
    /// Geometry of a feature.
    /// </summary>
    public abstract class Geometry
    {
    }

    /// <summary>
    /// Point geometry.
    /// </summary>
    public class Point : Geometry
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }

    /// <summary>
    /// Vertex of a line string.
    /// </summary>
    public class LinePoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public LinePoint(double X, double Y, double Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }
    }

    /// <summary>
    /// Line geometry: its vertices in order.
    /// </summary>
    public class LineString : Geometry, IEnumerable<LinePoint>
    {
        private readonly List<LinePoint> m_Points = new List<LinePoint>();

        public void Add(LinePoint Vertex)
        {
            m_Points.Add(Vertex);
        }

        public void RemoveAt(int Index)
        {
            m_Points.RemoveAt(Index);
        }

        public IEnumerator<LinePoint> GetEnumerator()
        {
            return m_Points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Points.GetEnumerator();
        }
    }

    /// <summary>
    /// Area geometry: the points of its outer ring in order.
    /// </summary>
    public class Polygon : Geometry, IEnumerable<Point>
    {
        private readonly List<Point> m_Points = new List<Point>();

        public void Add(Point Vertex)
        {
            m_Points.Add(Vertex);
        }

        public IEnumerator<Point> GetEnumerator()
        {
            return m_Points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Points.GetEnumerator();
        }
    }
}
