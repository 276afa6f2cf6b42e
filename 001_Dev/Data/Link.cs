using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Algorithms;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a link
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Link")]
    public class Link : Entity, ILink, ICloneable
    {
        /// <summary>
        /// The FromNode and ToNode setters keep each node's ConnectingLinks in step with these
        /// fields, so assign through the properties, not the fields.
        /// </summary>
        private Node m_FromNode;
        private Node m_ToNode;
        private LINK_TYPE m_LinkType;
        private VertexIterator m_ListVertices;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Link()
        {
            m_FromNode = null;
            m_ToNode = null;
            m_LinkType = LINK_TYPE.CONVEYANCE_LINK;
            EntityType = ENTITY_TYPE.LINK;
            m_ListVertices = null;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public Link(Link ObjToCopy)
            : base(ObjToCopy)
        {
            // Fields are set directly, bypassing the setters, so the copy is not added to either
            // node's ConnectingLinks; those lists still hold only the source link.
            m_FromNode = ObjToCopy.FromNode;
            m_ToNode = ObjToCopy.ToNode;
            m_LinkType = ObjToCopy.LinkType;
            // Clone list of 3d points
            m_ListVertices = new VertexIterator(ObjToCopy.Vertices);
        }

        /// <summary>
        /// Gets or sets the from (start) node of the link
        /// </summary>
        public Node FromNode
        {
            get { return m_FromNode; }
            set
            {
                // Detach from the old node first, so reassigning the same node leaves exactly one
                // entry for this link instead of two.
                if (m_FromNode != null)
                {
                    if (m_FromNode.ConnectingLinks != null)
                    {
                        m_FromNode.ConnectingLinks.Remove(this);
                    }
                }
                m_FromNode = value;
                if (m_FromNode != null)
                {
                    // The node's link list is created lazily, on the first link attached to it.
                    if (m_FromNode.ConnectingLinks == null)
                    {
                        m_FromNode.ConnectingLinks = new ArrayList();
                    }
                    // A link whose FromNode and ToNode are the same node is added to that node's
                    // list twice.
                    m_FromNode.ConnectingLinks.Add(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the to (end) node of the link
        /// </summary>
        public Node ToNode
        {
            get { return m_ToNode; }
            set
            {
                if (m_ToNode != null)
                {
                    if (m_ToNode.ConnectingLinks != null)
                    {
                        m_ToNode.ConnectingLinks.Remove(this);
                    }
                }
                m_ToNode = value;
                if (m_ToNode != null)
                {
                    if (m_ToNode.ConnectingLinks == null)
                    {
                        m_ToNode.ConnectingLinks = new ArrayList();
                    }
                    m_ToNode.ConnectingLinks.Add(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vertices list of the link
        /// </summary>
        public VertexIterator Vertices
        {
            get
            {
                return m_ListVertices;
            }
            set
            {
                m_ListVertices = value;
            }
        }

        /// <summary>
        /// gets or sets the Link type
        /// </summary>
        public LINK_TYPE LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        /// <summary>
        /// returns the coordinate of all points on the links
        /// </summary>
        /// <returns>returns VertexIterator</returns>
        public VertexIterator GetLinkVertices()
        {
            // The points are ordered from node, interior vertices, to node. For example, both
            // nodes plus 3 vertices give 5 points; with no nodes and no vertices the result is
            // empty.
            VertexIterator lstPoints = new VertexIterator();
            if (m_FromNode != null)
            {
                lstPoints.Add(m_FromNode.InsertPoint);
            }
            if (Vertices != null)
            {
                if (!Vertices.IsEmpty)
                {
                    lstPoints.AddRange(Vertices);
                }
            }
            if (m_ToNode != null)
            {
                lstPoints.Add(m_ToNode.InsertPoint);
            }
            return lstPoints;
        }

        /// <summary>
        /// Transforms link coordinates by the given amount
        /// </summary>
        /// <param name="ShiftX">The value to shift points by the in the X direction</param>
        /// <param name="ShiftY">The value to shift points by the in the Y direction</param>
        public void Transform(double ShiftX, double ShiftY)
        {
            // Only interior vertices move; the nodes' insert points stay where they are. Points
            // are changed in place, so any clone sharing this vertex list moves too.
            if (Vertices == null) return;
            foreach (Point3d pnt in Vertices)
            {
                pnt.XCoor += ShiftX;
                pnt.YCoor += ShiftY;
            }
        }

        /// <summary>
        /// Scales link coordinates on the basis of document extents and scale factor
        /// </summary>
        /// <param name="DocExtents">Extents of the document</param>
        /// <param name="ScaleFactor">factor by which scaling to be done</param>
        public void Scale(Extents DocExtents, double ScaleFactor)
        {
            if (Vertices == null) return;
            foreach (Point3d pnt in Vertices)
            {
                // The XMin/YMin corner stays fixed. For example, with XMin 10, x 30 and factor 2,
                // the new x is 10 + (30 - 10) * 2 = 50.
                pnt.XCoor = DocExtents.XMin + ((pnt.XCoor - DocExtents.XMin) * ScaleFactor);
                pnt.YCoor = DocExtents.YMin + ((pnt.YCoor - DocExtents.YMin) * ScaleFactor);
            }
        }

        /// <summary>
        /// Gets the mid point of a Link, that is going to be useful for placing Icons
        /// </summary>
        /// <returns>Mid point of the link</returns>
        public Point3d GetLinkMidPoint()
        {
            // The midpoint is taken along the full path, including both node insert points.
            return Geometry.PolylineMidPoint(GetLinkVertices()); ;
        }

        /// <summary>
        /// Clones this instance
        /// </summary>
        /// <returns>Shallow copy of this instance</returns>
        public object Clone()
        {
            // The clone shares the vertex list and both nodes with this link, and is not added to
            // either node's ConnectingLinks.
            return this.MemberwiseClone();
        }

    }
}
