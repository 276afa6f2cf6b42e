using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.ElementUtils
{
    /// <summary>
    /// Reads and sets the end nodes of links and control nodes
    /// </summary>
    public static class ElementUtils
    {
        /// <summary>
        /// Returns the upstream (from) or downstream (to) node of a link or control node
        /// </summary>
        public static Node GetNodeByPosition(Entity LinkEntity, NODEPOSITION Position)
        {
            // Only Link and ControlNode carry end nodes. Any other entity, and a null entity,
            // gives null.
            if (LinkEntity is Link)
                return Position == NODEPOSITION.UPSTREAM_NODE ? ((Link)LinkEntity).FromNode : ((Link)LinkEntity).ToNode;
            if (LinkEntity is ControlNode)
                return Position == NODEPOSITION.UPSTREAM_NODE ? ((ControlNode)LinkEntity).FromNode : ((ControlNode)LinkEntity).ToNode;
            return null;
        }

        /// <summary>
        /// Sets the upstream (from) or downstream (to) node of a link or control node
        /// </summary>
        public static void SetNodeByPosition(Entity LinkEntity, Node NodeToSet, NODEPOSITION Position)
        {
            // Entities that are neither a Link nor a ControlNode are left unchanged, and no error
            // is raised.
            if (LinkEntity is Link)
            {
                if (Position == NODEPOSITION.UPSTREAM_NODE) ((Link)LinkEntity).FromNode = NodeToSet;
                else ((Link)LinkEntity).ToNode = NodeToSet;
            }
            else if (LinkEntity is ControlNode)
            {
                if (Position == NODEPOSITION.UPSTREAM_NODE) ((ControlNode)LinkEntity).FromNode = NodeToSet;
                else ((ControlNode)LinkEntity).ToNode = NodeToSet;
            }
        }

        /// <summary>
        /// Sets the vertices of a link or control node
        /// </summary>
        public static void SetVertices(Entity LinkEntity, VertexIterator Vertices)
        {
            // The iterator is assigned as it is, not copied, so the caller and the entity share
            // the same point list. ControlNode keeps its points in ListVertices.
            if (LinkEntity is Link)
                ((Link)LinkEntity).Vertices = Vertices;
            else if (LinkEntity is ControlNode)
                ((ControlNode)LinkEntity).ListVertices = Vertices;
        }

        /// <summary>
        /// Points every link and control node that ends at the old node to the new node
        /// </summary>
        public static void UpdateToNodeRefrences(SOLLETRODocument Document, Node OldNode, Node NewNode)
        {
            // Only the downstream ends are repointed. FromNode references to OldNode stay as they
            // are.
            foreach (Link lnk in Document.Links)
            {
                if (lnk.ToNode == OldNode) lnk.ToNode = NewNode;
            }
            foreach (ControlNode cnd in Document.ControlNodes)
            {
                if (cnd.ToNode == OldNode) cnd.ToNode = NewNode;
            }
        }
    }
}
