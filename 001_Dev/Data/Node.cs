using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a node
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Node")]
    public class Node : Entity, INode, ICloneable
    {
        private Point3d m_InsertPoint;
        private NODE_TYPE m_NodeType;
        private double m_InvertElevation;
        private ArrayList m_ConnectingLinks;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Node()
        {
            m_InsertPoint = new Point3d();
            m_ConnectingLinks = new ArrayList();
            // Every node starts as ENTITY_TYPE.NODE; SnappedToNode only considers entities with
            // this type.
            EntityType = ENTITY_TYPE.NODE;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public Node(Node ObjToCopy)
            : base(ObjToCopy)
        {
            // A new Point3d is built, so moving the copy's point does not move the source's; a
            // null point stays null.
            m_InsertPoint = ObjToCopy.m_InsertPoint == null ? null : new Point3d(ObjToCopy.m_InsertPoint);
            m_NodeType = ObjToCopy.m_NodeType;
            m_InvertElevation = ObjToCopy.m_InvertElevation;
            // The copy starts with no connections, whatever the source held.
            m_ConnectingLinks = new ArrayList();
        }

        /// <summary>
        /// Gets or sets the insertion point of the node
        /// </summary>
        public Point3d InsertPoint
        {
            get { return m_InsertPoint; }
            set { m_InsertPoint = value; }
        }

        /// <summary>
        /// Gets or sets the node type
        /// </summary>
        public NODE_TYPE NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; }
        }

        /// <summary>
        /// Gets or sets the invert elevation of the node
        /// </summary>
        public double InvertElevation
        {
            get { return m_InvertElevation; }
            set { m_InvertElevation = value; }
        }

        /// <summary>
        /// Gets or sets the links and control nodes connected to the node
        /// </summary>
        public ArrayList ConnectingLinks
        {
            get { return m_ConnectingLinks; }
            set { m_ConnectingLinks = value; }
        }

        /// <summary>
        /// Copies the properties of another node
        /// </summary>
        /// <param name="ObjToCopy">The node from which to copy</param>
        public void CopyProperties(Node ObjToCopy)
        {
            // Unlike the copy constructor, this leaves the ConnectingLinks of this node as they
            // were.
            base.CopyProperties(ObjToCopy);
            m_InsertPoint = ObjToCopy.m_InsertPoint == null ? null : new Point3d(ObjToCopy.m_InsertPoint);
            m_NodeType = ObjToCopy.m_NodeType;
            m_InvertElevation = ObjToCopy.m_InvertElevation;
        }

        /// <summary>
        /// Creates a shallow copy of the node
        /// </summary>
        /// <returns>The copy</returns>
        public object Clone()
        {
            // Shallow: the clone shares the InsertPoint object and the ConnectingLinks list with
            // this node, so a change made through one shows in the other.
            return MemberwiseClone();
        }
    }
}
