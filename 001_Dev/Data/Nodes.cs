using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a list of nodes
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Nodes")]
    public class Nodes : INodes, IEnumerable<Node>
    {
        /// <summary>
        /// Every member checks this list for null and then acts as empty: Count 0, Contains false,
        /// IndexOf -1, the indexer getter returns null, and writes are ignored.
        /// </summary>
        private List<Node> m_ListNodes;
        private SOLLETRODocument m_ActiveDocument;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Nodes()
        {
            m_ActiveDocument = null;
            m_ListNodes = new List<Node>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">Object to copy</param>
        public Nodes(Nodes ObjToCopy)
        {
            // ActiveDocument is left null here; SOLLETRODocument's copy constructor assigns it
            // afterwards.
            m_ListNodes = ObjToCopy.m_ListNodes.Clone().ToList();
        }

        /// <summary>
        /// Gets or sets Active Document
        /// </summary>
        public SOLLETRODocument ActiveDocument
        {
            get { return m_ActiveDocument; }
            set { m_ActiveDocument = value; }
        }

        /// <summary>
        /// Gets true if Iterator is empty
        /// </summary>
        public bool IsEmpty
        {
            // Also true when the inner list is null, because Count then returns 0.
            get
            {
                if (this == null) return true;
                else if (this.Count <= 0) return true;
                return false;
            }
        }

        /// <summary>
        /// This an explicit implementation of GetEnumerator
        /// </summary>
        /// <returns>Iterator of IEnumerator</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// YIELD statement to make iterator for collection
        /// </summary>
        /// <returns>Iterator for the list of nodes</returns>
        public IEnumerator<Node> GetEnumerator()
        {
            // Walks the inner list directly, so adding or removing nodes during a foreach makes
            // List<T> throw InvalidOperationException.
            foreach (Node nd in m_ListNodes)
            {
                yield return nd;
            }
        }


        /// <summary>
        /// Gets the number of nodes in this iterator
        /// </summary>
        public int Count
        {
            get
            {
                if (m_ListNodes != null)
                {
                    return m_ListNodes.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Adds a new item 
        /// </summary>
        /// <param name="NewItem">New item to add</param>
        public void Add(Node NewItem)
        {
            // No check is made: null items and duplicates are both stored.
            if (m_ListNodes != null)
            {
                m_ListNodes.Add(NewItem);
            }
        }

        /// <summary>
        /// Adds a range of NewItems
        /// </summary>
        /// <param name="ItemsToAdd">Collection of new items</param>
        public void AddRange(IEnumerable<Node> ItemsToAdd)
        {
            if (m_ListNodes != null)
            {
                m_ListNodes.AddRange(ItemsToAdd);
            }
        }

        /// <summary>
        /// Clears the instance
        /// </summary>
        public void Clear()
        {
            if (m_ListNodes != null)
            {
                m_ListNodes.Clear();
            }
        }

        /// <summary>
        /// Checks whether the given item is existing in this collection or not
        /// </summary>
        /// <param name="ItemToCheck">Item to check</param>
        /// <returns>True/False</returns>
        public bool Contains(Node ItemToCheck)
        {
            if (m_ListNodes != null)
            {
                return m_ListNodes.Contains(ItemToCheck);
            }
            return false;
        }

        /// <summary>
        /// Copies the elements of this collection to an array.
        /// </summary>
        /// <param name="ArrItems">Array to copy into</param>
        /// <param name="ItemIndex">Index in the array at which copying begins</param>     
        public void CopyTo(Node[] ArrItems, int ItemIndex)
        {
            if (m_ListNodes != null)
            {
                // Throws, as List<T>.CopyTo does, when ArrItems is null or has too little room
                // from ItemIndex onward.
                m_ListNodes.CopyTo(ArrItems, ItemIndex);
            }
        }

        /// <summary>
        /// Gets the index of a particular nodes in this collection
        /// </summary>
        /// <param name="ItemToCheck">Node for which index is to be found</param>
        /// <returns>Integer list index of the node</returns>
        public int IndexOf(Node ItemToCheck)
        {
            if (m_ListNodes != null)
            {
                return m_ListNodes.IndexOf(ItemToCheck);
            }
            return -1;
        }

        /// <summary>
        /// Inserts a new item at the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        /// <param name="NewItem">New Item</param>
        public void Insert(int ItemIndex, Node NewItem)
        {
            if (m_ListNodes != null)
            {
                // ItemIndex may equal Count, which appends; an index outside 0..Count throws
                // ArgumentOutOfRangeException.
                m_ListNodes.Insert(ItemIndex, NewItem);
            }
        }

        /// <summary>
        /// Removes a particular item from the nodes collection
        /// </summary>
        /// <param name="ItemtoRemove">Node which is to be removed</param>
        /// <returns>True if succeeded, False otherwise</returns>
        public bool Remove(Node ItemtoRemove)
        {
            if (m_ListNodes != null)
            {
                // Removes only the first occurrence and returns false when the node is absent.
                return m_ListNodes.Remove(ItemtoRemove);
            }
            return false;
        }

        /// <summary>
        /// Removes an item from the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        public void RemoveAt(int ItemIndex)
        {
            if (m_ListNodes != null)
            {
                m_ListNodes.RemoveAt(ItemIndex);
            }
        }

        /// <summary>
        /// Gets or sets a node with particular index
        /// </summary>
        /// <param name="NodeIndex">position of node</param>
        /// <returns>Node positioned at this index</returns>
        public Node this[int NodeIndex]
        {
            get
            {
                if (m_ListNodes != null)
                {
                    // An out-of-range index throws instead of returning null; null comes back only
                    // when the inner list itself is null.
                    return m_ListNodes[NodeIndex];
                }
                return null;
            }
            set
            {
                if (m_ListNodes != null)
                {
                    m_ListNodes[NodeIndex] = value;
                }
            }
        }

        /// <summary>
        /// Searches nodes on the basis of search criteria
        /// </summary>
        /// <param name="SearchParameter">Property on which to search</param>
        /// <param name="SearchValue">Values to search for</param>
        /// <returns>Nodes matching the search criteria</returns>
        public Nodes SearchNodes(NODE_SEARCH_ON SearchParameter, params object[] SearchValue)
        {
            // Always returns a new collection with no ActiveDocument. It is empty when nothing
            // matches or SearchParameter has no case below. Only SearchValue[0] is read.
            Nodes lstToReturn = new Nodes();
            IEnumerable<Node> lstNodes = null;
            switch (SearchParameter)
            {
                case NODE_SEARCH_ON.ON_LABEL:
                    // The filter is deferred: SearchValue[0].ToString() runs once per node during
                    // AddRange below. A null or missing value therefore throws there, and never
                    // throws when the list is empty.
                    lstNodes = m_ListNodes.Where(nd => nd.Label == SearchValue[0].ToString());
                    break;
                case NODE_SEARCH_ON.ON_ACAD_HANDLE:
                    lstNodes = m_ListNodes.Where(nd => nd.ACADHandle == SearchValue[0].ToString());
                    break;
                case NODE_SEARCH_ON.ON_ACAD_NW_HANDLE:
                    lstNodes = m_ListNodes.Where(nd => nd.ACADNWHandle == SearchValue[0].ToString());
                    break;
                case NODE_SEARCH_ON.ON_COLOR_INDEX:
                    // Convert.ToInt32 accepts any numeric type or numeric string; other text
                    // throws FormatException when the filter runs.
                    lstNodes = m_ListNodes.Where(nd => nd.ColorIndex == Convert.ToInt32(SearchValue[0]));
                    break;
                case NODE_SEARCH_ON.ON_DESCRIPTION:
                    lstNodes = m_ListNodes.Where(nd => nd.Description == SearchValue[0].ToString());
                    break;
                case NODE_SEARCH_ON.ON_ENTITY_HANDLE:
                    lstNodes = m_ListNodes.Where(nd => nd.EntityHandle == Convert.ToInt64(SearchValue[0]));
                    break;
                case NODE_SEARCH_ON.ON_ICON_ID:
                    // IconID is an Int16 widened to Int64 for the comparison, so any integral
                    // value or numeric string matches by value.
                    lstNodes = m_ListNodes.Where(nd => nd.IconID == Convert.ToInt64(SearchValue[0]));
                    break;
                case NODE_SEARCH_ON.ON_LAYER:
                    lstNodes = m_ListNodes.Where(nd => nd.Layer == Convert.ToInt64(SearchValue[0]));
                    break;
                case NODE_SEARCH_ON.ON_NODE_TYPE:
                    // An unboxing cast: SearchValue[0] must be a boxed NODE_TYPE, and a value of
                    // another type throws InvalidCastException.
                    lstNodes = m_ListNodes.Where(nd => nd.NodeType == (NODE_TYPE)SearchValue[0]);
                    break;
                case NODE_SEARCH_ON.ON_NODE_INSERT_POINT_INRECT:
                    // The corners are added in order around the rectangle, with z set to 0. For
                    // example, a WorldRect with left 0, top 10, right 5 and bottom 0 gives (0,0),
                    // (0,10), (5,10), (5,0).
                    WorldRect WRect = (WorldRect)SearchValue[0];
                    VertexIterator NodeRect = new VertexIterator();
                    NodeRect.Add(new Point3d(WRect.Left, WRect.Bottom, 0));
                    NodeRect.Add(new Point3d(WRect.Left, WRect.Top, 0));
                    NodeRect.Add(new Point3d(WRect.Right, WRect.Top, 0));
                    NodeRect.Add(new Point3d(WRect.Right, WRect.Bottom, 0));
                    lstNodes = m_ListNodes.Where(nd => Algorithms.Geometry.IsPointInPolygon(NodeRect, nd.InsertPoint));
                    break;
            }
            // Null only when no case matched.
            if (lstNodes != null)
            {
                // This is where the filters above actually run, so their conversion errors surface
                // here.
                lstToReturn.AddRange(lstNodes);
            }
            return lstToReturn;
        }
    }
}
