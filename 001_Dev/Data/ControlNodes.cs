/*
 * Keeps an ordered list of ControlNode objects in a COM-visible collection. Add, insert, remove
 * and index access pass straight to the inner List<ControlNode>. SearchNodes filters that list on
 * one field chosen by CONTROL_NODE_SEARCH_ON, or by position against a rectangle using Geometry's
 * point-in-polygon and edge-crossing tests. It returns the matches in a new ControlNodes.
 * ISDuplicateID uses the Label field to decide whether an ID is already held by another entity.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Algorithms;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.Data
{

    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach this type through
    /// IControlNodes; ProgId sets the name it is registered under.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.ControlNodes")]
    public class ControlNodes : IControlNodes, IEnumerable<ControlNode>
    {
        /// <summary>
        /// Set and returned through ActiveDocument; no search or list member here reads it.
        /// </summary>
        SOLLETRODocument m_ActiveDocument;
        List<ControlNode> m_ListControlNodes;

        public ControlNodes()
        {
            m_ListControlNodes = new List<ControlNode>();
            m_ActiveDocument = null;
        }

        /// <summary>
        /// The new list is built from Clone() of the source list. m_ActiveDocument is not copied,
        /// so it stays null until ActiveDocument is set.
        /// </summary>
        public ControlNodes(ControlNodes ObjToCopy)
        {
            m_ListControlNodes = ObjToCopy.m_ListControlNodes.Clone().ToList();
        }

        public SOLLETRODocument ActiveDocument
        {
            get
            {
                return m_ActiveDocument;
            }
            set
            {
                m_ActiveDocument = value;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields from the inner list one item at a time, so adding or removing nodes while a
        /// foreach over this collection runs makes the List enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<ControlNode> GetEnumerator()
        {
            foreach (ControlNode Item in m_ListControlNodes)
            {
                yield return Item;
            }
        }
        public int Count
        {
            get
            {
                // Both constructors assign m_ListControlNodes. When it is null, this member and
                // those below return a fixed fallback (0, -1, false, null or no action) and do not
                // touch the list.
                if (m_ListControlNodes != null)
                {
                    return m_ListControlNodes.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public void Add(ControlNode NewItem)
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.Add(NewItem);
            }
        }

        public void AddRange(IEnumerable<ControlNode> ItemsToAdd)
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.AddRange(ItemsToAdd);
            }
        }

        public void Clear()
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.Clear();
            }
        }

        public bool Contains(ControlNode ItemToCheck)
        {
            if (m_ListControlNodes != null)
            {
                return m_ListControlNodes.Contains(ItemToCheck);
            }
            return false;
        }

        public void CopyTo(ControlNode[] ArrItems, int ItemIndex)
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.CopyTo(ArrItems, ItemIndex);
            }
        }

        public int IndexOf(ControlNode ItemToCheck)
        {
            if (m_ListControlNodes != null)
            {
                return m_ListControlNodes.IndexOf(ItemToCheck);
            }
            return -1;
        }

        /// <summary>
        /// ItemIndex may equal Count to append; any index outside 0..Count makes List.Insert throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int ItemIndex, ControlNode NewItem)
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.Insert(ItemIndex, NewItem);
            }
        }

        public bool Remove(ControlNode ItemtoRemove)
        {

            if (m_ListControlNodes != null)
            {
                return m_ListControlNodes.Remove(ItemtoRemove);
            }
            return false;
        }

        public void RemoveAt(int ItemIndex)
        {
            if (m_ListControlNodes != null)
            {
                m_ListControlNodes.RemoveAt(ItemIndex);
            }
        }

        /// <summary>
        /// Indexer class for the ControlNode collection
        /// </summary>
        public ControlNode this[int LinkIndex]
        {
            get
            {
                if (m_ListControlNodes != null)
                {
                    return m_ListControlNodes[LinkIndex];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (m_ListControlNodes != null)
                {
                    m_ListControlNodes[LinkIndex] = value;
                }
            }
        }

        /// <summary>
        /// Search functionality
        /// </summary>
        public ControlNodes SearchNodes(CONTROL_NODE_SEARCH_ON SearchParamter, params object[] SearchValue)
        {
            // The result is a fresh collection whose ActiveDocument is null and which holds the
            // same node objects as this one. It stays empty when SearchParamter matches no case.
            ControlNodes cn = new ControlNodes();
            IEnumerable<ControlNode> linq;
            
            switch (SearchParamter)
            {
                case CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE:
                    // Each single-field case reads only SearchValue[0] and converts it to a string
                    // or number to match the field's type; matches keep their order from the list.
                    linq = (from nd in m_ListControlNodes where nd.ACADHandle == SearchValue[0].ToString() select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_ACAD_NW_HANDLE:
                    linq = (from nd in m_ListControlNodes where nd.ACADNWHandle == SearchValue[0].ToString() select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_COLOR_INDEX:
                    linq = (from nd in m_ListControlNodes where nd.ColorIndex == Convert.ToInt32(SearchValue[0]) select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_DESCRIPTION:
                    linq = (from nd in m_ListControlNodes where nd.Description == SearchValue[0].ToString() select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_ENTITY_HANDLE:
                    linq = (from nd in m_ListControlNodes where nd.EntityHandle == Convert.ToInt64(SearchValue[0]) select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_ICON_ID:
                    linq = (from nd in m_ListControlNodes where nd.IconID == Convert.ToInt64(SearchValue[0]) select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_LABEL:
                    linq = (from nd in m_ListControlNodes where nd.Label == SearchValue[0].ToString() select nd);
                    cn.AddRange(linq);
                    break;
                
                case CONTROL_NODE_SEARCH_ON.ON_LAYER:
                    linq = (from nd in m_ListControlNodes where nd.Layer == Convert.ToInt64(SearchValue[0]) select nd);
                    cn.AddRange(linq);
                    break;

                case CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE:
                    // This case uses a direct cast, not a Convert call, so SearchValue[0] must
                    // hold a boxed CONTROL_NODE_TYPE; a string there throws InvalidCastException.
                    linq = (from nd in m_ListControlNodes where nd.ControlNodeType == (CONTROL_NODE_TYPE)SearchValue[0] select nd);
                    cn.AddRange(linq);
                    break;

                case CONTROL_NODE_SEARCH_ON.ON_LINK_INRECT:
                    WorldRect BoundingBox = (WorldRect)SearchValue[0];
                    VertexIterator RectVertices = new VertexIterator();
                    VertexIterator CurrentVtx = null;
                    long LinesCrossCounter = 0;


                    // Corners go left-bottom, left-top, right-top, right-bottom.
                    // LineCrossesPolygon joins the last corner back to the first, so these four
                    // points give all four edges.
                    RectVertices.Add(new Point3d(BoundingBox.Left, BoundingBox.Bottom, 0));
                    RectVertices.Add(new Point3d(BoundingBox.Left, BoundingBox.Top, 0));
                    RectVertices.Add(new Point3d(BoundingBox.Right, BoundingBox.Top, 0));
                    RectVertices.Add(new Point3d(BoundingBox.Right, BoundingBox.Bottom, 0));
                    
                    foreach (ControlNode CurrentCntrlNode in m_ListControlNodes)
                    {
                        CurrentVtx = CurrentCntrlNode.GetControlNodeVertices();

                        //-- nodes whose vertices all lie within our rectangular
                        //-- bounding box are taken as they are...
                        if (Geometry.IsPolyLineInPolygon(RectVertices, CurrentVtx))
                        {
                            // continue keeps a node that is fully inside from being added a second
                            // time by the crossing test below.
                            cn.Add(CurrentCntrlNode);
                            continue;
                        }
                        //-- in this scenario, we want to include nodes which have their
                        //-- edges crossing our rectangular bounding box...
                        if (Convert.ToInt16(SearchValue[1]) == 1)
                        {
                            // Only this case reads SearchValue[1], and only a value that converts
                            // to 1 admits edge-crossing nodes. Each pair of consecutive vertices
                            // is tested as one segment, with no segment from the last vertex back
                            // to the first. The node is added at its first crossing segment.
                            // Example: for a 0..10 square, the segment (-5,5)-(5,5) crosses only
                            // the left edge, so the count is 1 and the node is added.
                            for (int Counter = 0; Counter < CurrentVtx.Count - 1; Counter++)
                            {
                                LinesCrossCounter = Geometry.LineCrossesPolygon(RectVertices, CurrentVtx.ElementAt(Counter), CurrentVtx.ElementAt(Counter + 1));
                                if (LinesCrossCounter > 0)
                                {
                                    cn.Add(CurrentCntrlNode);
                                    break;
                                }

                            }

                        }
                    }
                    break;
                    
                case CONTROL_NODE_SEARCH_ON.ON_NODE_INSERT_POINT_INRECT:
                    WorldRect WRect = (WorldRect)SearchValue[0];
                    VertexIterator NodeRect = new VertexIterator();
                    NodeRect.Add(new Point3d(WRect.Left, WRect.Bottom, 0));
                    NodeRect.Add(new Point3d(WRect.Left, WRect.Top, 0));
                    NodeRect.Add(new Point3d(WRect.Right, WRect.Top, 0));
                    NodeRect.Add(new Point3d(WRect.Right, WRect.Bottom, 0));
                    // Only each node's InsertPoint is tested. IsPointInPolygon runs a horizontal
                    // segment from x = -99999999 to the point and counts edge crossings, where an
                    // odd count means inside. Example: for a 0..10 square and point (5,5), only
                    // the left edge is crossed, so the count is 1 and the node is kept.
                    linq = (from nd in m_ListControlNodes where Geometry.IsPointInPolygon(NodeRect, nd.InsertPoint) select nd);
                    cn.AddRange(linq);
                    break;
            }
             
            return cn;
        }

        /// <summary>
        /// An ID counts as a duplicate only when the first node whose Label equals IDToCheck has an
        /// EntityHandle other than Handle. A match on the caller's own handle, or no match at all,
        /// returns false, and later nodes with the same label are not compared.
        /// </summary>
        public bool ISDuplicateID(string IDToCheck, long Handle)
        {
            IEnumerable<ControlNode> linq;

            if (!(this.Count > 0))
            {
                return false;
            }

            linq = (from nd in m_ListControlNodes where nd.Label == IDToCheck select nd);
            if (linq == null)
            {
                return false;
            }

            if (linq.Count() > 0)
            {
                if (linq.ElementAt(0).EntityHandle == Handle)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
