using System;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Algorithms;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents an Area
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Area")]
    public class Area : Entity, IArea, ICloneable
    {
        private VertexIterator m_ListVertices;
        private double m_Area;
        private bool m_DisplayOutletLink;
        private int m_OutletLinkColor;
        private double m_OutletLinkWidth;
        private int m_OutletLinkStyle;

        /// <summary>
        /// Gets or sets VertexIterator object
        /// </summary>
        public VertexIterator ListVertices
        {
            get { return m_ListVertices; }
            set { m_ListVertices = value; }
        }

        /// <summary>
        /// Gets or sets Measured Area
        /// </summary>
        public double AreaMeasured
        {
            // This is a stored value. Only RecomputeArea refreshes it, so after Scale it is stale
            // by a factor of ScaleFactor squared.
            get { return m_Area; }
            set { m_Area = value; }
        }

        /// <summary>
        /// Gets or sets the outlink link color to be used while displaying outlink for a subarea
        /// </summary>
        public int OutletLinkColor
        {
            get { return m_OutletLinkColor; }
            set { m_OutletLinkColor = value; }
        }

        /// <summary>
        /// Gets or sets flag indicating whether to display outlink to subarea
        /// </summary>
        public bool DisplayOutletLink
        {
            get { return m_DisplayOutletLink; }
            set { m_DisplayOutletLink = value; }
        }

        /// <summary>
        /// Gets or sets value indicating width to be used while displaying outlink to subarea
        /// </summary>
        public double OutletLinkWidth
        {
            get { return m_OutletLinkWidth; }
            set { m_OutletLinkWidth = value; }
        }

        /// <summary>
        /// Gets or sets value indicating link style to be used while displaying outlink to subarea
        /// </summary>
        public int OutletLinkStyle
        {
            get { return m_OutletLinkStyle; }
            set { m_OutletLinkStyle = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Area()
        {
            m_ListVertices = null;
            m_Area = 0.0;
            EntityType = ENTITY_TYPE.AREA;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public Area(Area ObjToCopy)
            : base(ObjToCopy)
        {
            m_ListVertices = new VertexIterator(ObjToCopy.ListVertices);
            EntityType = ENTITY_TYPE.AREA;
            m_Area = ObjToCopy.m_Area;
            m_DisplayOutletLink = ObjToCopy.m_DisplayOutletLink;
            m_OutletLinkColor = ObjToCopy.m_OutletLinkColor;
            m_OutletLinkWidth = ObjToCopy.m_OutletLinkWidth;
            m_OutletLinkStyle = ObjToCopy.m_OutletLinkStyle;
        }

        /// <summary>
        /// Gets the centroid of a polygon
        /// </summary>
        /// <returns>Center Point of a polygon</returns>
        public Point3d GetCentroid()
        {
            return Geometry.FindPloygonCentroid(ListVertices);
        }

        /// <summary>
        /// Transforms area coordinates by the given amount
        /// </summary>
        /// <param name="ShiftX">The value to shift points by the in the X direction</param>
        /// <param name="ShiftY">The value to shift points by the in the Y direction</param>
        public void Transform(double ShiftX, double ShiftY)
        {
            // Vertices are changed in place, so every holder of the same Point3d objects sees the
            // shift, including a Clone.
            if (ListVertices == null) return;
            foreach (Point3d pnt in ListVertices)
            {
                pnt.XCoor += ShiftX;
                pnt.YCoor += ShiftY;
            }
        }

        /// <summary>
        /// Scales area coordinates on the basis of document extents and scale factor
        /// </summary>
        /// <param name="DocExtents">Extents of the document</param>
        /// <param name="ScaleFactor">factor by which scaling to be done</param>
        public void Scale(Extents DocExtents, double ScaleFactor)
        {
            if (ListVertices == null) return;
            foreach (Point3d pnt in ListVertices)
            {
                // Scaling pivots on the document's lower-left corner. For example, XMin 100, x 110
                // and factor 2 give 120, while a point at XMin stays put.
                pnt.XCoor = DocExtents.XMin + ((pnt.XCoor - DocExtents.XMin) * ScaleFactor);
                pnt.YCoor = DocExtents.YMin + ((pnt.YCoor - DocExtents.YMin) * ScaleFactor);
            }
        }

        /// <summary>
        /// Recomputes area
        /// </summary>
        public void RecomputeArea()
        {
            // The result is never negative, and a null vertex list gives 0.
            m_Area = Geometry.GetPolygonArea(ListVertices);
        }

        /// <summary>
        /// Clones this instance
        /// </summary>
        /// <returns>Shallow copy of this instance</returns>
        public object Clone()
        {
            // MemberwiseClone shares ListVertices with this instance, so Transform or Scale on
            // either one moves both.
            return this.MemberwiseClone();
        }
    }
}
