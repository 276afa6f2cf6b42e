using System;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Algorithms;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a control node 
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.ControlNode")]
    public class ControlNode : Node, IControlNode, ICloneable
    {
        // Private Members
        private Node m_FromNode;
        private Node m_ToNode;
        private VertexIterator m_ListVertices;
        private CONTROL_NODE_TYPE m_ControlNodeType;
        private bool m_IsFlapGate;
        private double m_InvertElevation;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ControlNode()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public ControlNode(ControlNode ObjToCopy)
            : base((Node)ObjToCopy)
        {
            // The copy gets its own Point3d object, so moving it leaves the source untouched.
            InsertPoint = new Point3d(ObjToCopy.InsertPoint);
            // The fields are assigned directly, bypassing the setters, so the copy is not added to
            // the end nodes' ConnectingLinks.
            m_FromNode = ObjToCopy.FromNode;
            m_ToNode = ObjToCopy.ToNode;
            m_ListVertices = new VertexIterator(ObjToCopy.ListVertices);
            m_ControlNodeType = ObjToCopy.ControlNodeType;
            m_IsFlapGate = ObjToCopy.IsFlapGate;
            m_InvertElevation = ObjToCopy.InvertElevation;
        }

        /// <summary>
        /// Gets or sets the from (start) node of the link
        /// </summary>
        public Node FromNode
        {
            get { return m_FromNode; }
            set
            {
                // The setter keeps ConnectingLinks in sync by detaching from the old node and
                // attaching to the new one, creating the list if it is missing. Reassigning the
                // same node removes and then re-adds the entry, so it stays listed once. Null only
                // detaches.
                if (m_FromNode != null && m_FromNode.ConnectingLinks != null)
                {
                    m_FromNode.ConnectingLinks.Remove(this);
                }
                m_FromNode = value;
                if (m_FromNode != null)
                {
                    if (m_FromNode.ConnectingLinks == null)
                    {
                        m_FromNode.ConnectingLinks = new System.Collections.ArrayList();
                    }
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
                // This works the same as FromNode. If both ends are the same node, its list holds
                // this link twice, once per end.
                if (m_ToNode != null && m_ToNode.ConnectingLinks != null)
                {
                    m_ToNode.ConnectingLinks.Remove(this);
                }
                m_ToNode = value;
                if (m_ToNode != null)
                {
                    if (m_ToNode.ConnectingLinks == null)
                    {
                        m_ToNode.ConnectingLinks = new System.Collections.ArrayList();
                    }
                    m_ToNode.ConnectingLinks.Add(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vertices list of the link
        /// </summary>
        public VertexIterator ListVertices
        {
            get { return m_ListVertices; }
            set { m_ListVertices = value; }
        }


        /// <summary>
        /// Gets or sets Control Node Type
        /// </summary>
        public CONTROL_NODE_TYPE ControlNodeType
        {
            get { return m_ControlNodeType; }
            set { m_ControlNodeType = value; }
        }

        /// <summary>
        /// Gets or sets weather control node is a gate
        /// </summary>
        public bool IsFlapGate
        {
            get { return m_IsFlapGate; }
            set { m_IsFlapGate = value; }
        }

        /// <summary>
        /// Gets or sets the InsertPoint of a control node
        /// </summary>
        public new Point3d InsertPoint
        {
            // This hides the base member but forwards to it, so both views read and write the same
            // point.
            get { return base.InsertPoint; }
            set { base.InsertPoint = value; }
        }

        /// <summary>
        /// Gets or sets the Invert level of the control node
        /// </summary>
        public double InvertElevation
        {
            get { return m_InvertElevation; }
            set { m_InvertElevation = value; }
        }

        /// <summary>
        /// returns the coordinate of all points on the control node
        /// </summary>
        /// <returns>returns VertexIterator</returns>
        public VertexIterator GetControlNodeVertices()
        {
            // The order is from-node insert point, intermediate vertices, then to-node insert
            // point. Any missing part is skipped.
            VertexIterator lstPoints = new VertexIterator();
            if (m_FromNode != null)
            {
                lstPoints.Add(m_FromNode.InsertPoint);
            }
            if (m_ListVertices != null)
            {
                if (!m_ListVertices.IsEmpty)
                {
                    lstPoints.AddRange(m_ListVertices);
                }
            }
            if (m_ToNode != null)
            {
                lstPoints.Add(m_ToNode.InsertPoint);
            }
            return lstPoints;
        }

        /// <summary>
        /// Gets the mid point of a control node, that is going to be useful for placing Icons
        /// </summary>
        /// <returns>Mid point of the control node</returns>
        public Point3d GetControlNodeMidPoint()
        {
            // This returns null when the node has no end nodes and no vertices, because the vertex
            // list is then empty.
            return Geometry.PolylineMidPoint(GetControlNodeVertices()); ;
        }

        /// <summary>
        /// Transforms ControNode coordinates by the given amount
        /// </summary>
        /// <param name="ShiftX">The value to shift points by the in the X direction</param>
        /// <param name="ShiftY">The value to shift points by the in the Y direction</param>
        public void Transform(double ShiftX, double ShiftY)
        {
            // Only the intermediate vertices move here. InsertPoint and the end nodes are
            // untouched.
            if (ListVertices == null) return;
            foreach (Point3d pnt in ListVertices)
            {
                pnt.XCoor += ShiftX;
                pnt.YCoor += ShiftY;
            }
        }

        /// <summary>
        /// Scales ControlNode coordinates on the basis of document extents and scale factor
        /// </summary>
        /// <param name="DocExtents">Extents of the document</param>
        /// <param name="ScaleFactor">factor by which scaling to be done</param>
        public void Scale(Extents DocExtents, double ScaleFactor)
        {
            if (ListVertices == null) return;
            foreach (Point3d pnt in ListVertices)
            {
                pnt.XCoor = DocExtents.XMin + ((pnt.XCoor - DocExtents.XMin) * ScaleFactor);
                pnt.YCoor = DocExtents.YMin + ((pnt.YCoor - DocExtents.YMin) * ScaleFactor);
            }
        }

        /// <summary>
        /// Initialises member variables of the instance.
        /// </summary>
        private void InitDefaults()
        {
            m_FromNode = null;
            m_ToNode = null;
            m_ListVertices = null;
            // InvertElevation keeps the double default of 0.
            m_ControlNodeType = CONTROL_NODE_TYPE.ORIFICE;
            m_IsFlapGate = false;
            EntityType = ENTITY_TYPE.CONTROL_NODE;
        }

        /// <summary>
        /// Clones this instance
        /// </summary>
        /// <returns>Shallow copy of this instance</returns>
        public object Clone()
        {
            // The copy shares ListVertices and the end-node references, and it is not registered
            // in the end nodes' ConnectingLinks.
            return this.MemberwiseClone();
        }
    }
}
