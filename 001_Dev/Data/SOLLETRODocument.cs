/*
 * Holds a plan's nodes, control nodes, links, subbasin areas, labels, layers and legend data, and
 * answers selection, snapping and extent queries over them. Both constructors point each entity
 * collection back at this document through ActiveDocument. Rectangle queries go through
 * GetEntitiesInRect, on which SelectElements, FindEntitiesInRect and CreateOrAppendToSelSet all
 * build. The selection lives in m_CurrSelSet, kept in step with each entity's IsSelected flag. The
 * copy constructor rebuilds the collections and then renews points, vertex lists and link
 * endpoints inside the new document, whereas Clone makes a shallow copy that shares everything
 * with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Autodesk.SOLLETRO.Algorithms;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// Handles the various object collections and properties that make up an SOLLETRO Planning Model.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("SOLLETRO.Document")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public abstract class SOLLETRODocument : Document, IAWADocument, ICloneable
    {
        private const int MAX_SELECTION_SETS = 20; // Max number of selection sets allowed
        private Layers m_Layers; // List of layers and their visibility status
        private Nodes m_Nodes; // List of all the nodes in a plan
        private ControlNodes m_ControlNodes; // List of all the control nodes in a plan
        private Links m_Links; // List of all the links in a plan
        private Areas m_Areas; // List of all the subbasins in a plan
        private Labels m_Labels;
        private Extents m_DocExtents; // Extents of all the objects in the document
        private Extents m_LastZoomExtends; // Last zoom extents in the document
        /// <summary>
        /// Last handle given out. It is zero after AllocMemory, so the first GetNextHandle call
        /// returns 1.
        /// </summary>
        private long m_CurrentHandle; // Handle that keeps track of the last handle assigned to any entity

        /// <summary>
        /// Entities currently selected. The selection methods set IsSelected on each member and
        /// clear it on entities they drop.
        /// </summary>
        protected List<Entity> m_CurrSelSet; // Currently active selection set

        /// <summary>
        /// Legend settings for the document's layers. The copy constructor shares this instance
        /// with its source rather than building a new one.
        /// </summary>
        protected LayerDocument m_LayerDoc;

        #region SOLLETRODocument Constructor

        /// <summary>
        /// Constructor that intializes the member variables of the document class.
        /// </summary>
        public SOLLETRODocument()
        {
            // Allocate memory for the private member objects of th document
            AllocMemory();

            // Back-references from the four entity collections to this document. They must follow
            // AllocMemory, since that is where these collections are created. Labels and Layers
            // receive no such reference.
            m_Links.ActiveDocument = this;
            m_Nodes.ActiveDocument = this;
            m_ControlNodes.ActiveDocument = this;
            m_Areas.ActiveDocument = this;
        }

        /// <summary>
        /// Builds a document from an existing one. It allocates fresh members, replaces the entity
        /// collections with copies, takes several members from the source, and finally repoints
        /// references so the copied entities use this document's objects.
        /// </summary>
        public SOLLETRODocument(SOLLETRODocument DocToCopy)
        {
            // Allocate memory for the private member objects of th document
            AllocMemory();

            // Layers, DocExtents, LastZoomExtends and LayerDoc are taken straight from the source,
            // so the Extents and LayerDocument objects end up shared by both documents. Only the
            // four entity collections are built anew. Labels is not copied at all and stays as the
            // empty list AllocMemory made.
            m_Layers = DocToCopy.Layers;
            m_Nodes = new Nodes(DocToCopy.Nodes);
            m_ControlNodes = new ControlNodes(DocToCopy.ControlNodes);
            m_Links = new Links(DocToCopy.Links);
            // Goes through the Areas setter, which stores into m_Areas just as the neighbouring
            // lines assign their fields directly.
            Areas = new Areas(DocToCopy.Areas);

            // Repeated here because the collections AllocMemory created, which the default path
            // would point at this document, were just replaced by copies.
            m_Links.ActiveDocument = this;
            m_Nodes.ActiveDocument = this;
            m_ControlNodes.ActiveDocument = this;
            m_Areas.ActiveDocument = this;

            // Carrying the counter over makes GetNextHandle in the copy continue from the source's
            // last handle instead of starting again at 1.
            m_CurrentHandle = DocToCopy.m_CurrentHandle;
            m_DocExtents = DocToCopy.m_DocExtents;
            m_LastZoomExtends = DocToCopy.LastZoomExtends;
            m_LayerDoc = DocToCopy.m_LayerDoc;

            //Update all entity references in links, nodes, control nodes, areas
            UpdateNodeReference();
            UpdateControlNodeReference();
            UpdateAreaReference();
            // Runs after the other updates so that link and control-node endpoints are resolved by
            // label against this document's own nodes and control nodes.
            UpdateFromToNodeReferences();            
        }

        /// <summary>
        /// Allocate memory for the private member objects of the document.
        /// </summary>
        private void AllocMemory()
        {
            // After this call every field is non-null except m_LastZoomExtends, which stays null
            // until it is assigned. DocExtents starts from the Extents defaults.
            m_Layers = new Layers();
            m_Nodes = new Nodes();
            m_ControlNodes = new ControlNodes();
            m_Links = new Links();
            m_Areas = new Areas();
            m_Labels = new Labels();
            m_DocExtents = new Extents();
            m_CurrSelSet = new List<Entity>();
            m_LayerDoc = new LayerDocument();
            m_CurrentHandle = 0;
        }
        #endregion
        #region SOLLETRODocument Methods

        /// <summary>
        /// Return the next available entity handle
        /// </summary>
        /// <returns>Available entity handle</returns>
        public long GetNextHandle()
        {
            // Pre-increment. After construction the first call returns 1; in a copy whose source
            // counter was 7, the next call returns 8.
            m_CurrentHandle++;
            return m_CurrentHandle;
        }

        /// <summary>
        /// Select all the elements that are inside a rectangle.
        /// </summary>
        /// <param name="left">The left coordinate of the rectangle</param>
        /// <param name="top">The top coordinate of the rectangle</param>
        /// <param name="right">The right coordinate of the rectangle</param>
        /// <param name="bottom">The bottom coordinate of the rectangle</param>
        public void SelectElements(double left, double top, double right, double bottom)
        {
            // Clears the flag on the previous selection before the list is replaced, so entities
            // that fall out of the selection are not left marked.
            if (m_CurrSelSet != null)
            {
                foreach (Entity ent in m_CurrSelSet)
                {
                    ent.IsSelected = false;
                }
            }
            // Passes 0 as SelAlgo. A null result, which comes back when the document is not
            // selectable, becomes an empty selection.
            m_CurrSelSet = GetEntitiesInRect(left, top, right, bottom, 0) ?? new List<Entity>();
            for (int i = 0; i < m_CurrSelSet.Count; i++)
            {
                ((Entity)m_CurrSelSet[i]).IsSelected = true;
            }
        }

        /// <summary>
        /// Returns the object collections on nodes, links and subbasins that need to be
        /// processed (searched, copied, selected for deletion) depending on certain 
        /// criteria
        /// </summary>
        /// <param name="SelAlgo">Selection algorithm to be applied for searching 
        /// entities</param>
        public Entities FindEntitiesInRect(double left, double top, double right, double bottom,short SelAlgo)
        {
            // Wraps the rectangle search result in an Entities collection, keeping its order.
            Entities pEntitySet = new Entities();
            List<Entity> pEntity;
            pEntity = GetEntitiesInRect(left, top, right, bottom,SelAlgo);
            pEntitySet.AddRange(pEntity);
            return pEntitySet;

        }

        /// <summary>
        /// Collects everything touched by the rectangle into one new list, in a fixed order: nodes,
        /// then control nodes, then links, then areas. Each collection's own search decides what a
        /// match is.
        /// </summary>
        public List<Entity> GetEntitiesInRect(double left, double top, double right, double bottom, short SelAlgo)
        {
            Nodes pNodes = null;
            ControlNodes pCNodes = null;
            Links pLinks = null;
            Areas pAreas = null;
            // When the m_IsSelectable flag is off, the result is null rather than an empty list,
            // which is why the selection methods apply ?? to it.
            if (m_IsSelectable == false)
            {
                return null;
            }

            List<Entity> pEntSet = new List<Entity>();
            WorldRect wRect = new WorldRect(left, top, right, bottom);

            // Nodes match when their insert point lies in the rectangle, and this search ignores
            // SelAlgo. The control-node, link and area searches all receive SelAlgo.
            pNodes = m_Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_INSERT_POINT_INRECT, wRect);
            if (pNodes != null)
            {
                pEntSet.AddRange(pNodes.Cast<Entity>(). ToList());
            }

            pCNodes = m_ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_LINK_INRECT, wRect, SelAlgo);
            if (pCNodes != null)
            {
                pEntSet.AddRange(pCNodes.Cast<Entity>().ToList());
            }

            pLinks = m_Links.SearchLinks(LINK_SEARCH_ON.ON_LINK_INRECT, wRect, SelAlgo);
            if (pLinks != null)
            {
                pEntSet.AddRange(pLinks.Cast<Entity>().ToList());
            }

            pAreas = m_Areas.SearchAreas(AREA_SEARCH_ON.ON_RECT_INAREA, wRect, SelAlgo);
            if (pAreas != null)
            {
                pEntSet.AddRange(pAreas.Cast<Entity>().ToList());
            }
            
            return pEntSet;
        }


        
        /// <summary>
        /// Creates a new selection set or appends entity to an existing selection
        /// set depending on the situation(i.e whether control key is pressed)
        /// </summary>
        /// <param name="SelRect">Rectangle describing the selection</param>
        /// <param name="SelAlgo">Algorithm by which entities are selected</param>
        /// <param name="IsAppending">Whether to append entities to previous selection set</param>
        public void CreateOrAppendToSelSet(WorldRect SelRect, short SelAlgo, bool IsAppending)
        {
            // Either replaces the selection with the entities in SelRect or merges them with it.
            // In merge mode, entities already selected that the rectangle hits again are toggled
            // off.
            if (m_CurrSelSet != null)
            {
                // Replace mode: unmark and empty the current set before searching.
                if (!IsAppending)
                {

                    foreach (Entity ent in m_CurrSelSet)
                    {
                        Entity e = ent;
                        e.IsSelected = false;
                    }

                    m_CurrSelSet.Clear();
                }
            }
            
            // A null result, from an unselectable document, becomes an empty list. Appending then
            // keeps the old selection unchanged, and replacing leaves the selection empty.
            List<Entity> pEntSet = GetEntitiesInRect(SelRect.Left, SelRect.Top, SelRect.Right, SelRect.Bottom, SelAlgo) ?? new List<Entity>();
            if (IsAppending)
            {
                // Marks every hit, then unmarks any hit whose handle is already in the selection.
                // When the hit is the same instance held in the set, it loses its flag in both
                // lists. Example: selection {A, B}, rectangle hits {B, C}: B ends unmarked and C
                // marked.
                foreach (Entity ent in pEntSet)
                {
                    Entity e = ent;
                    e.IsSelected = true;
                    foreach (Entity SelSetEnts in m_CurrSelSet)
                    {
                        if (e.EntityHandle == SelSetEnts.EntityHandle)
                        {
                            e.IsSelected = false;
                            break;
                        }
                    }
                }

                // Rebuilds the set from the flags: newly marked hits first, then earlier members
                // still marked. With the example above, the result is {C, A}.
                List<Entity> pTempEntSet = new List<Entity>();

                foreach (Entity ent in pEntSet)
                {
                    Entity e = ent;
                    if (e.IsSelected)
                    {
                        pTempEntSet.Add(e);
                    }
                }

                foreach (Entity ent in m_CurrSelSet)
                {
                    Entity e = ent;
                    if (e.IsSelected)
                    {
                        pTempEntSet.Add(e);
                    }
                }
                m_CurrSelSet.Clear();

                m_CurrSelSet.AddRange(pTempEntSet);

            }
            else
            {
                foreach (Entity ent in pEntSet)
                {
                    Entity e = ent;
                    e.IsSelected = true;
                }
                // The search result list itself becomes the selection object, so any reference to
                // the old list no longer reflects the selection.
                m_CurrSelSet = pEntSet;
            }
        }

        /// <summary>
        /// Returns the control node whose insert point the cursor snaps to, or null. Candidates are
        /// control nodes inside a square around CurrPoint. One candidate is returned directly, and
        /// several are narrowed with Geometry.WithinTolerance.
        /// </summary>
        public ControlNode SnappedToControlNode(Point3d CurrPoint, double SnapTolerance)
        {
            System.Array WithinToleranceResults = null;
            long i = 0;
            double MinPtX = 0.0, MinPtY = 0.0;
            int MinIndex = -1;

            // Square of side 2 × SnapTolerance centred on CurrPoint. For example, point (10, 10)
            // with tolerance 2 gives corners (8, 8), (12, 8), (12, 12) and (8, 12).
            VertexIterator SelectionRect = new VertexIterator();
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            
            // A deferred LINQ query: every Count() and ElementAt call below re-runs the filter
            // over ControlNodes, so the collection must not change during this method.
            var pControlNodes = from nd in this.ControlNodes
                                    where (nd.EntityType == ENTITY_TYPE.CONTROL_NODE) &&
                                          Geometry.IsPointInPolygon(SelectionRect, nd.InsertPoint)
                                    select nd;
            
            if (pControlNodes.Count() > 1)
            {

                // Flattens the candidates into x, y pairs, so candidate k sits at positions 2k and
                // 2k + 1. Three candidates give six doubles.
                WithinToleranceResults = System.Array.CreateInstance(typeof(System.Double), pControlNodes.Count() * 2);
                foreach (ControlNode contNode in pControlNodes)
                {
                    WithinToleranceResults.SetValue(contNode.InsertPoint.XCoor, i);
                    i++;
                    WithinToleranceResults.SetValue(contNode.InsertPoint.YCoor, i);
                    i++;
                }

                // Geometry.WithinTolerance reports through MinPtX, MinPtY and MinIndex. A MinIndex
                // below zero leads to a null result.
                Geometry.WithinTolerance(CurrPoint, WithinToleranceResults, SnapTolerance, ref MinPtX, ref MinPtY, ref MinIndex);
                WithinToleranceResults = null;
                if (MinIndex >= 0)
                {
                    // Of the candidates at MinIndex and MinIndex − 1, returns the one whose insert
                    // point is nearer the reported point. On a tie the strict comparison picks
                    // MinIndex − 1.
                    if (Geometry.DistanceBetweenTwoPoints(new Point3d(MinPtX, MinPtY, 0.0), pControlNodes.ElementAt<ControlNode>(MinIndex).InsertPoint) < Geometry.DistanceBetweenTwoPoints(new Point3d(MinPtX, MinPtY, 0.0), pControlNodes.ElementAt<ControlNode>(MinIndex - 1).InsertPoint))
                        return pControlNodes.ElementAt<ControlNode>(MinIndex);
                    else
                        return pControlNodes.ElementAt<ControlNode>(MinIndex - 1);
                }
                else
                    return null;
            }
            else if (pControlNodes.Count() == 1)
                return pControlNodes.ElementAt<ControlNode>(0);
            else
                return null;
        }

        /// <summary>
        /// Follows the same steps as SnappedToControlNode, but over Nodes filtered to
        /// ENTITY_TYPE.NODE, returning a Node or null.
        /// </summary>
        public Node SnappedToNode(Point3d CurrPoint, double SnapTolerance)
        {
            System.Array WithinToleranceResults = null;
            long i = 0;
            double MinPtX = 0.0, MinPtY = 0.0;
            int MinIndex = -1;

            VertexIterator SelectionRect = new VertexIterator();
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            
            // Deferred query again: the filter is re-run on each Count() and ElementAt call below.
            var pNodes = from nd in this.Nodes
                             where (nd.EntityType == ENTITY_TYPE.NODE) &&
                                   Geometry.IsPointInPolygon(SelectionRect, nd.InsertPoint)
                             select nd;
            
            if (pNodes.Count() > 1)
            {
                WithinToleranceResults = System.Array.CreateInstance(typeof(System.Double), pNodes.Count() * 2);
                foreach (Node node in pNodes)
                {
                    WithinToleranceResults.SetValue(node.InsertPoint.XCoor, i);
                    i++;
                    WithinToleranceResults.SetValue(node.InsertPoint.YCoor, i);
                    i++;
                }

                Geometry.WithinTolerance(CurrPoint, WithinToleranceResults, SnapTolerance, ref MinPtX, ref MinPtY, ref MinIndex);
                WithinToleranceResults = null;
                if (MinIndex >= 0)
                {
                    if (Geometry.DistanceBetweenTwoPoints(new Point3d(MinPtX, MinPtY, 0.0), pNodes.ElementAt<Node>(MinIndex).InsertPoint) < Geometry.DistanceBetweenTwoPoints(new Point3d(MinPtX, MinPtY, 0.0), pNodes.ElementAt<Node>(MinIndex - 1).InsertPoint))
                        return pNodes.ElementAt<Node>(MinIndex);
                    else
                        return pNodes.ElementAt<Node>(MinIndex - 1);
                }
                else
                    return null;
            }
            else if (pNodes.Count() == 1)
                return pNodes.ElementAt<Node>(0);
            else
                return null;
        }

        /// <summary>
        /// Snaps CurrPoint to a nearby area vertex while a subbasin is being drawn, and decides
        /// through CanClose whether the drawn outline may be closed there. CurrSubVertexs holds the
        /// vertices drawn so far.
        /// </summary>
        public Point3d SnappedToSubbasin(Point3d CurrPoint, double SnapTolerance, VertexIterator CurrSubVertexs, ref bool CanClose)
        {
            Area SnappedArea = null;
            Point3d MinPt = null;
            Areas hoverAreas = new Areas();
            VertexIterator SelectionRect = new VertexIterator();
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor - SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor + SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            SelectionRect.Add(new Point3d(CurrPoint.XCoor - SnapTolerance, CurrPoint.YCoor + SnapTolerance, 0.0));
            // Only the first vertex of each area that falls inside the box counts. MinPt is
            // overwritten for each area hit, so after the loop it holds the vertex from the last
            // such area, while hoverAreas lists every area hit.
            foreach (Area tArea in this.Areas)
            {
                foreach (Point3d pnt in tArea.ListVertices)
                {
                    if (Geometry.IsPointInPolygon(SelectionRect, pnt))
                    {
                        SnappedArea = tArea;
                        MinPt = pnt;
                        break;
                    }
                }
                if (SnappedArea != null)
                {
                    hoverAreas.Add(SnappedArea);
                    SnappedArea = null;
                }
            }
            
            // With no vertex within reach, the cursor point is returned unchanged and CanClose
            // keeps its incoming value.
            if (hoverAreas.Count > 0)
            {
                if (CurrSubVertexs != null)
                {
                    // With fewer than two vertices drawn, or none passed, the snapped vertex is
                    // returned and CanClose is not touched.
                    if (CurrSubVertexs.Count < 2)
                        return MinPt;
                    else
                    {
                        CanClose = false;
                        // Snapping back onto the first drawn vertex allows closing.
                        if (MinPt == CurrSubVertexs.ElementAt<Point3d>(0))
                        {
                            CanClose = true;
                            return MinPt;
                        }
                        else
                        {
                            // Otherwise closing is allowed when the first drawn vertex neighbours
                            // the snapped vertex in some hover area. Indices wrap: in a
                            // four-vertex area, index 0 has neighbours 3 and 1, and index 3 has
                            // neighbours 2 and 0.
                            foreach (Area hArea in hoverAreas)
                            {
                                int CurrVertexIndex = hArea.ListVertices.IndexOf(MinPt);
                                // Skips areas whose vertex list does not contain MinPt.
                                if (CurrVertexIndex < 0) continue;
                                int PrevIndex = CurrVertexIndex - 1;
                                int NextIndex = CurrVertexIndex + 1;
                                if (CurrVertexIndex == (hArea.ListVertices.Count - 1))
                                    NextIndex = 0;
                                if (CurrVertexIndex == 0)
                                    PrevIndex = hArea.ListVertices.Count - 1;

                                if (CurrSubVertexs.ElementAt<Point3d>(0) == hArea.ListVertices.ElementAt<Point3d>(PrevIndex) ||
                                    CurrSubVertexs.ElementAt<Point3d>(0) == hArea.ListVertices.ElementAt<Point3d>(NextIndex))
                                {
                                    CanClose = true;
                                    break;
                                }
                            }

                            return MinPt;
                        }
                    }
                }
                else
                    return MinPt;

            }                     
            else
                return CurrPoint;
        }

        /// <summary>
        /// Looks for a link vertex, then a control-node vertex, near CurrPoint. On success it
        /// returns the snapped point and sets LinkHandle and SplitVertexIndex; otherwise it returns
        /// null.
        /// </summary>
        public Point3d SnappedToLink(Point3d CurrPoint, double SnapTolerance, ref long LinkHandle, ref int SplitVertexIndex)
        {
            System.Array WithinToleranceResults = null;
            long i = 0;
            double MinPtX = 0.0, MinPtY = 0.0;
            int MinIndex = -1;
            Point3d retPoint = new Point3d(CurrPoint);
            // Both outputs start at −1 and keep that value whenever null is returned.
            LinkHandle = -1;
            SplitVertexIndex = -1;

            // WorldRect takes left, top, right, bottom, so the top edge is Y + tolerance and the
            // bottom edge is Y − tolerance.
            WorldRect pLinkWorldRect = new WorldRect(CurrPoint.XCoor - SnapTolerance,
                                                  CurrPoint.YCoor + SnapTolerance,
                                                  CurrPoint.XCoor + SnapTolerance,
                                                  CurrPoint.YCoor - SnapTolerance);
            // Only the first link found is examined, with its vertices flattened to a double array
            // for Geometry.WithinTolerance.
            Links pHoverLinks = m_Links.SearchLinks(LINK_SEARCH_ON.ON_LINK_INRECT, pLinkWorldRect, SELECTION_ALGO.SA_INTERSECTION);
            if (pHoverLinks.Count > 0)
            {
                WithinToleranceResults = pHoverLinks.ElementAt<Link>(0).GetLinkVertices().ToDoubleArray();

                Geometry.WithinTolerance(CurrPoint, WithinToleranceResults, SnapTolerance, ref MinPtX, ref MinPtY, ref MinIndex);
                WithinToleranceResults = null;
                // Requires MinIndex above zero, so a result of 0 falls through to the control-node
                // test.
                if (MinIndex > 0)
                {
                    retPoint = new Point3d(MinPtX, MinPtY, 0.0);
                    LinkHandle = pHoverLinks.ElementAt<Link>(0).EntityHandle;
                    SplitVertexIndex = MinIndex;
                    return retPoint;
                }
            }
            
            // Runs the same test against the first control node's vertex list. LinkHandle then
            // receives that control node's handle.
            ControlNodes pHoverCNodes = m_ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_LINK_INRECT, pLinkWorldRect, SELECTION_ALGO.SA_INTERSECTION);
            if (pHoverCNodes.Count > 0)
            {
                WithinToleranceResults = pHoverCNodes.ElementAt<ControlNode>(0).GetControlNodeVertices().ToDoubleArray();

                Geometry.WithinTolerance(CurrPoint, WithinToleranceResults, SnapTolerance, ref MinPtX, ref MinPtY, ref MinIndex);
                WithinToleranceResults = null;
                if (MinIndex > 0)
                {
                    retPoint = new Point3d(MinPtX, MinPtY, 0.0);
                    LinkHandle = pHoverCNodes.ElementAt<ControlNode>(0).EntityHandle;
                    SplitVertexIndex = MinIndex;
                    return retPoint;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Function to check whether the active document has any entities in it
        /// </summary>
        /// <returns>True if the document has one or more entities, false otherwise</returns>
        public bool HasEntities()
        {
            // Only the four entity collections are checked; labels do not count.
            if ((this.Nodes.Count == 0) && (this.Links.Count == 0) &&
                (this.ControlNodes.Count == 0) && (this.Areas.Count == 0))
                return false;
            return true;
        }

        /// <summary>
        /// Recomputes the X and Y bounds from node insert points plus link and control-node
        /// vertices, writing them into DocExtents.
        /// </summary>
        public void ReCalculateDocExtents()
        {
            double dXMax = 0.0, dYMax = 0.0, dXMin = 0.0, dYMin = 0.0;
            Point3d pPoint = new Point3d();

            // With no nodes, DocExtents is left as it was, even when links or control nodes exist.
            if (Nodes.Count == 0)
                return;
            // Seeding from the first node keeps the origin out of the result. For example, nodes
            // at (5, 2) and (1, 8) give X 1..5 and Y 2..8, not 0..5 and 0..8.
            dXMax = Nodes[0].InsertPoint.XCoor;
            dYMax = Nodes[0].InsertPoint.YCoor;
            dXMin = Nodes[0].InsertPoint.XCoor;
            dYMin = Nodes[0].InsertPoint.YCoor;


            foreach (Node nd in this.Nodes)
            {
                if (dXMax < nd.InsertPoint.XCoor)
                    dXMax = nd.InsertPoint.XCoor;

                if (dYMax < nd.InsertPoint.YCoor)
                    dYMax = nd.InsertPoint.YCoor;

                if (dXMin > nd.InsertPoint.XCoor)
                    dXMin = nd.InsertPoint.XCoor;

                if (dYMin > nd.InsertPoint.YCoor)
                    dYMin = nd.InsertPoint.YCoor;
            }

            VertexIterator itr;
            // Link and control-node vertices can widen the box, and a null vertex list is skipped.
            // Area vertices and Z values are not considered.
            foreach (Link tLink in this.Links)
            {
                itr = new VertexIterator();
                itr = tLink.Vertices;
                if (itr == null)
                    continue;
                foreach (Point3d vert in itr)
                {
                    pPoint = vert;

                    if (dXMax < pPoint.XCoor)
                        dXMax = pPoint.XCoor;

                    if (dYMax < pPoint.YCoor)
                        dYMax = pPoint.YCoor;

                    if (dXMin > pPoint.XCoor)
                        dXMin = pPoint.XCoor;

                    if (dYMin > pPoint.YCoor)
                        dYMin = pPoint.YCoor;
                }
            }

            foreach (ControlNode cNode in this.ControlNodes)
            {
                itr = new VertexIterator();
                itr = cNode.ListVertices;
                if (itr == null)
                    continue;
                foreach (Point3d vert in itr)
                {
                    pPoint = vert;

                    if (dXMax < pPoint.XCoor)
                        dXMax = pPoint.XCoor;

                    if (dYMax < pPoint.YCoor)
                        dYMax = pPoint.YCoor;

                    if (dXMin > pPoint.XCoor)
                        dXMin = pPoint.XCoor;

                    if (dYMin > pPoint.YCoor)
                        dYMin = pPoint.YCoor;
                }
            }

            // Writes into the existing DocExtents object, which the copy constructor shares
            // between documents, so both documents see the new bounds.
            DocExtents.XMax = dXMax;
            DocExtents.YMax = dYMax;
            DocExtents.XMin = dXMin;
            DocExtents.YMin = dYMin;
        }

        /// <summary>
        /// For each node, fetches the first node carrying the same label and gives it a new Point3d
        /// built from its current insert point. The node then no longer holds its earlier point
        /// instance. With unique labels, the node fetched is nd itself.
        /// </summary>
        private void UpdateNodeReference()
        {
            Node pNode;
            foreach (Node nd in this.Nodes)
            {
                pNode = GetNode(NODE_SEARCH_ON.ON_LABEL, nd.Label);
                pNode.InsertPoint = new Point3d(pNode.InsertPoint);
            }
        }

        /// <summary>
        /// Gives each control node, found by label, a fresh vertex list holding the same Point3d
        /// objects in the same order, plus a new insert point. A null list stays null.
        /// </summary>
        private void UpdateControlNodeReference()
        {
            VertexIterator listItr = null;
            ControlNode pCNode;
            foreach (ControlNode cd in this.ControlNodes)
            {
                pCNode = GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, cd.Label);
                if (pCNode.ListVertices != null)
                {
                    listItr = new VertexIterator(pCNode.ListVertices);
                    pCNode.ListVertices = new VertexIterator();
                    foreach (Point3d pVert in listItr)
                    {
                        pCNode.ListVertices.Add(pVert);
                    }
                    pCNode.InsertPoint = new Point3d(pCNode.InsertPoint);
                }
                else
                {
                    pCNode.InsertPoint = new Point3d(pCNode.InsertPoint);
                    pCNode.ListVertices = null;
                }
            }
        }

        /// <summary>
        /// Gives each area a fresh vertex list made of new Point3d objects built from the old ones.
        /// Areas with a null list are left alone.
        /// </summary>
        private void UpdateAreaReference()
        {
            VertexIterator listItr = null;
            Area pArea;
            foreach (Area ar in this.Areas)
            {
                pArea = GetSubbasin(AREA_SEARCH_ON.ON_LABEL,ar.Label);
                if (ar.ListVertices != null)
                {
                    listItr = new VertexIterator(ar.ListVertices);
                    ar.ListVertices = new VertexIterator();
                    foreach (Point3d pVert in listItr)
                    {
                        ar.ListVertices.Add(new Point3d(pVert));
                    }
                }
            }
        }

        /// <summary>
        /// Resets connection lists and repoints control-node and link endpoints to this document's
        /// nodes, matching on label.
        /// </summary>
        private void UpdateFromToNodeReferences()
        {
            // Connection lists on every node and control node are set to null; this method does
            // not rebuild them.
            foreach (Node nd in this.Nodes)
            {
                nd.ConnectingLinks = null;
            }

            foreach (ControlNode cnd in this.ControlNodes)
            {
                cnd.ConnectingLinks = null;
            }   

            // Control-node endpoints are swapped for this document's node with the same label, or
            // kept when no match is found.
            foreach (ControlNode cnd in this.ControlNodes)
            {
                if (cnd.FromNode != null)
                    cnd.FromNode = GetNode(NODE_SEARCH_ON.ON_LABEL, cnd.FromNode.Label) ?? cnd.FromNode;
                if (cnd.ToNode != null)
                    cnd.ToNode = GetNode(NODE_SEARCH_ON.ON_LABEL, cnd.ToNode.Label) ?? cnd.ToNode;
            }

            Node tSrcNode,tTargetNode;
            foreach (Link lnk in this.Links)
            {
                tSrcNode = null;
                tTargetNode = null;
                // Each link gets a new vertex list built from its old one.
                if (lnk.Vertices != null)
                    lnk.Vertices = new VertexIterator(lnk.Vertices);
                // Endpoints are looked up by label among nodes first, then control nodes. A
                // ControlNode result fits the Node variable, so a control node can serve as a link
                // end. If neither lookup matches, the old reference stays.
                tSrcNode = GetNode(NODE_SEARCH_ON.ON_LABEL, lnk.FromNode.Label);
                if (tSrcNode != null)
                    lnk.FromNode = tSrcNode;
                else
                {
                    tSrcNode = GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, lnk.FromNode.Label);
                    if (tSrcNode != null)
                        lnk.FromNode = tSrcNode;
                }
                
                tTargetNode = GetNode(NODE_SEARCH_ON.ON_LABEL, lnk.ToNode.Label);
                if (tTargetNode != null)
                    lnk.ToNode = tTargetNode;
                else
                {
                    tTargetNode = GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, lnk.ToNode.Label);
                    if (tTargetNode != null)
                        lnk.ToNode = tTargetNode;
                }
            }
        }
        #endregion

        #region SOLLETRODocument Properties

        /// <summary>
        /// Gets or sets the list of layers and their visibility status.
        /// </summary>
        public Layers Layers
        {
            get { return (this.m_Layers); }
            set { m_Layers = value; }
        }

        /// <summary>
        /// Gets or sets the list of nodes in the active plan
        /// </summary>
        public Nodes Nodes
        {
            get { return m_Nodes; }
            set { m_Nodes = value; }
        }

        /// <summary>
        /// Gets or sets the list of control nodes in the active plan
        /// </summary>
        public ControlNodes ControlNodes
        {
            get { return m_ControlNodes; }
            set { m_ControlNodes = value; }
        }

        /// <summary>
        /// Gets or sets the list of links in the active plan
        /// </summary>
        public Links Links
        {
            get { return m_Links; }
            set { m_Links = value; }
        }

        /// <summary>
        /// Gets or sets the list of subbasins in the active plan
        /// </summary>
        public Areas Areas
        {
            get { return m_Areas; }
            set { m_Areas = value; }
        }

        /// <summary>
        /// Reads and writes the same m_Labels field as the Labels property.
        /// </summary>
        public Labels labels
        {
            get { return m_Labels; }
            set { m_Labels = value; }
        }
        /// <summary>
        /// Gets or sets the extents of all the objects in the document
        /// </summary>
        public Extents DocExtents
        {
            get { return m_DocExtents; }
            set { m_DocExtents = value; }
        }

        /// <summary>
        /// Gets or sets the last zoom extents in the document
        /// </summary>
        public Extents LastZoomExtends
        {
            // Null until assigned, since AllocMemory does not create it. The copy constructor
            // takes the source's reference.
            get { return m_LastZoomExtends; }
            set { m_LastZoomExtends = value; }
        }

        public Labels Labels
        {
            get { return m_Labels; }
            set { m_Labels = value; }
        }

        public LayerDocument LayerDoc
        {
            get { return m_LayerDoc; }
            set { m_LayerDoc = value; }
        }

        public List<Entity> CurrSelSet
        {
            // Read-only, but it returns the live list. SelectElements and CreateOrAppendToSelSet
            // in replace mode swap in a new list, so a reference a caller holds can stop being the
            // selection.
            get { return m_CurrSelSet; }
        }

        #endregion


        /// <summary>
        /// Returns a node based on the search criteria passed in the function parameter
        /// </summary>
        /// <param name="SearchCriteria">Criteria based on which node is searched</param>
        /// <param name="SearchValue">Value to be searched for</param>
        /// <returns>Node that matches search criteria</returns>
        public Node GetNode(NODE_SEARCH_ON SearchCriteria, object SearchValue)
        {
            // SearchValue is passed straight through, whereas the other lookups wrap it in a
            // one-element object array. Returns the first match, or null when there is none.
            Nodes pNodes = null;
            pNodes = m_Nodes.SearchNodes(SearchCriteria, SearchValue);
            if (pNodes.Count != 0)
                return pNodes.ElementAt<Node>(0);
            else
                return null;
        }
        
        /// <summary>
        /// Returns a subbasin based on the search criteria passed in the function parameter
        /// </summary>
        /// <param name="SearchCriteria">Criteria based on which subbasin is searched</param>
        /// <param name="SearchValue">Value to be searched for</param>
        /// <returns>Subbasin that matches search criteria</returns>
        public Area GetSubbasin(AREA_SEARCH_ON SearchCriteria, object SearchValue)
        {
            // Returns the first area matching the criteria, or null.
            Areas pSubbs = null;
            pSubbs = m_Areas.SearchAreas(SearchCriteria, new object[] { SearchValue });
            if (pSubbs.Count != 0)
                return pSubbs.ElementAt<Area>(0);
            else
                return null;
        }


        /// <summary>
        /// Returns a link based on the search criteria passed in the function parameter
        /// </summary>
        /// <param name="SearchCriteria">Criteria based on which link is searched</param>
        /// <param name="SearchValue">Value to be searched for</param>
        /// <returns>Link that matches search criteria</returns>
        public Link GetLink(LINK_SEARCH_ON SearchCriteria, object SearchValue)
        {
            // Returns the first link matching the criteria, or null.
            Links pLinks = null;
            pLinks = m_Links.SearchLinks(SearchCriteria, new object[] { SearchValue });
            if (pLinks.Count != 0)
            {
                return pLinks.ElementAt<Link>(0);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns a control node based on the search criteria passed in the function parameter
        /// </summary>
        /// <param name="SearchCriteria">Criteria based on which control node is searched</param>
        /// <param name="SearchValue">Value to be searched for</param>
        /// <returns>Control node that matches search criteria</returns>
        public ControlNode GetControlNode(CONTROL_NODE_SEARCH_ON SearchCriteria, object SearchValue)
        {
            // Returns the first control node matching the criteria, or null. The copy updates rely
            // on this to resolve labels.
            ControlNodes pCNodes = null;
            pCNodes = m_ControlNodes.SearchNodes(SearchCriteria, new object[] { SearchValue });
            if (pCNodes.Count > 0)
                return pCNodes.ElementAt<ControlNode>(0);
            else
                return null;            
        }

        public object Clone()
        {
            // MemberwiseClone copies field values only, so the clone shares every collection, the
            // selection list, DocExtents and LayerDoc with this document, unlike the copy
            // constructor.
            return this.MemberwiseClone();
        }
    }   


}
