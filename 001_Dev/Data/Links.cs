using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a list of links
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Links")]
    public class Links : ILinks, IEnumerable<Link>
    {
        private List<Link> m_ListLinks;
        private SOLLETRODocument m_ActiveDocument;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Links()
        {
            m_ActiveDocument = null;
            m_ListLinks = new List<Link>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">Object to copy</param>
        public Links(Links ObjToCopy)
        {
            // ActiveDocument is not copied, so the new collection starts with it null.
            m_ListLinks = ObjToCopy.m_ListLinks.Clone().ToList();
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
        /// <returns>Iterator for the list of links</returns>
        public IEnumerator<Link> GetEnumerator()
        {
            // Iteration is lazy. Adding or removing links while enumerating makes List<T> throw
            // InvalidOperationException on the next step.
            foreach (Link lnk in m_ListLinks)
            {
                yield return lnk;
            }
        }


        /// <summary>
        /// Gets the number of links in this iterator
        /// </summary>
        public int Count
        {
            get
            {
                if (m_ListLinks != null)
                {
                    return m_ListLinks.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Adds a new item 
        /// </summary>
        /// <param name="NewItem">New item to add</param>
        public void Add(Link NewItem)
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.Add(NewItem);
            }
        }

        /// <summary>
        /// Adds a range of NewItems
        /// </summary>
        /// <param name="ItemsToAdd">Collection of new items</param>
        public void AddRange(IEnumerable<Link> ItemsToAdd)
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.AddRange(ItemsToAdd);
            }
        }

        /// <summary>
        /// Clears the instance
        /// </summary>
        public void Clear()
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.Clear();
            }
        }

        /// <summary>
        /// Checks whether the given item is existing in this collection or not
        /// </summary>
        /// <param name="ItemToCheck">Item to check</param>
        /// <returns>True/False</returns>
        public bool Contains(Link ItemToCheck)
        {
            if (m_ListLinks != null)
            {
                return m_ListLinks.Contains(ItemToCheck);
            }
            return false;
        }

        /// <summary>
        /// Copies the elements of this collection to an array.
        /// </summary>
        /// <param name="ArrItems">Array to copy into</param>
        /// <param name="ItemIndex">Index in the array at which copying begins</param>     
        public void CopyTo(Link[] ArrItems, int ItemIndex)
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.CopyTo(ArrItems, ItemIndex);
            }
        }

        /// <summary>
        /// Gets the index of a particular links in this collection
        /// </summary>
        /// <param name="ItemToCheck">Link for which index is to be found</param>
        /// <returns>Integer list index of the link</returns>
        public int IndexOf(Link ItemToCheck)
        {
            if (m_ListLinks != null)
            {
                return m_ListLinks.IndexOf(ItemToCheck);
            }
            return -1;
        }

        /// <summary>
        /// Inserts a new item at the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        /// <param name="NewItem">New Item</param>
        public void Insert(int ItemIndex, Link NewItem)
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.Insert(ItemIndex, NewItem);
            }
        }

        /// <summary>
        /// Removes a particular item from the links collection
        /// </summary>
        /// <param name="ItemtoRemove">Link which is to be removed</param>
        /// <returns>True if succeeded, False otherwise</returns>
        public bool Remove(Link ItemtoRemove)
        {
            if (m_ListLinks != null)
            {
                // Only the first occurrence is removed.
                return m_ListLinks.Remove(ItemtoRemove);
            }
            return false;
        }

        /// <summary>
        /// Removes an item from the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        public void RemoveAt(int ItemIndex)
        {
            if (m_ListLinks != null)
            {
                m_ListLinks.RemoveAt(ItemIndex);
            }
        }

        /// <summary>
        /// Gets or sets a link with particular index
        /// </summary>
        /// <param name="LinkIndex">position of link</param>
        /// <returns>Link positioned at this index</returns>
        public Link this[int LinkIndex]
        {
            get
            {
                if (m_ListLinks != null)
                {
                    // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                    return m_ListLinks[LinkIndex];
                }
                return null;
            }
            set
            {
                if (m_ListLinks != null)
                {
                    m_ListLinks[LinkIndex] = value;
                }
            }
        }

        /// <summary>
        /// Searches a Link on the basis of search criteria
        /// </summary>
        /// <param name="SearchParameter">Property on which to search</param>
        /// <param name="SearchValue">Values to search for</param>
        /// <returns>Links matching the search criteria</returns>
        public Links SearchLinks(LINK_SEARCH_ON SearchParameter, params object[] SearchValue)
        {
            //Initialization
            Links lstToReturn = new Links();
            // An unlisted SearchParameter returns an empty collection. The result never has an
            // ActiveDocument set.
            IEnumerable<Link> lstNodes;
            switch (SearchParameter)
            {
                case LINK_SEARCH_ON.ON_LABEL:
                    // The predicate runs only when AddRange enumerates, once per link, so an empty
                    // list never reads SearchValue. Otherwise a null SearchValue[0] throws. String
                    // matches are exact and case-sensitive.
                    lstNodes = m_ListLinks.Where(lnk => lnk.Label == SearchValue[0].ToString());
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_ACAD_HANDLE:
                    lstNodes = m_ListLinks.Where(lnk => lnk.ACADHandle == SearchValue[0].ToString());
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_ACAD_NW_HANDLE:
                    lstNodes = m_ListLinks.Where(lnk => lnk.ACADNWHandle == SearchValue[0].ToString());
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_COLOR_INDEX:
                    // Convert.ToInt32 parses numeric strings. A null value converts to 0, so it
                    // matches colour index 0.
                    lstNodes = m_ListLinks.Where(lnk => lnk.ColorIndex == Convert.ToInt32(SearchValue[0]));
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_DESCRIPTION:
                    lstNodes = m_ListLinks.Where(lnk => lnk.Description == SearchValue[0].ToString());
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_ENTITY_HANDLE:
                    // Convert.ToInt64 turns a null value into 0 here and in the next two cases.
                    lstNodes = m_ListLinks.Where(lnk => lnk.EntityHandle == Convert.ToInt64(SearchValue[0]));
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_ICON_ID:
                    lstNodes = m_ListLinks.Where(lnk => lnk.IconID == Convert.ToInt64(SearchValue[0]));
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_LAYER:
                    lstNodes = m_ListLinks.Where(lnk => lnk.Layer == Convert.ToInt64(SearchValue[0]));
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_LINK_TYPE:
                    // The value is unboxed by a cast, not converted, so it must be a boxed
                    // LINK_TYPE; a string throws InvalidCastException.
                    lstNodes = m_ListLinks.Where(lnk => lnk.LinkType == (LINK_TYPE)SearchValue[0]);
                    lstToReturn.AddRange(lstNodes);
                    break;
                case LINK_SEARCH_ON.ON_LINK_INRECT:
                    // SearchValue[0] must be a WorldRect. Left/Right are used as x and Bottom/Top
                    // as y.
                    WorldRect rctSearch = (WorldRect)SearchValue[0];
                    VertexIterator objPolygon = new VertexIterator();
                    VertexIterator ListLinkVertex = null;
                    long lIntersectPoints = 0;
                    // The corners run left-bottom, left-top, right-top, right-bottom, forming a
                    // closed ring of the rectangle's edges.
                    objPolygon.Add(new Point3d(rctSearch.Left, rctSearch.Bottom, 0.0));
                    objPolygon.Add(new Point3d(rctSearch.Left, rctSearch.Top, 0.0));
                    objPolygon.Add(new Point3d(rctSearch.Right, rctSearch.Top, 0.0));
                    objPolygon.Add(new Point3d(rctSearch.Right, rctSearch.Bottom, 0.0));
                    foreach (Link lnk in m_ListLinks)
                    {
                        ListLinkVertex = lnk.GetLinkVertices();
                        if (Algorithms.Geometry.IsPolyLineInPolygon(objPolygon, ListLinkVertex) == true)
                        {
                            lstToReturn.Add(lnk);
                        }
                        else
                        {
                            // SearchValue[1] is read only for links that fail the containment
                            // test, so it may be absent when every link passes. Any other value
                            // skips the edge-crossing test.
                            if (Convert.ToInt16(SearchValue[1]) == 1) // 1 for complete screen
                            {
                                // Consecutive vertex pairs form the segments, for example 4 points
                                // give 3 segments. A link with fewer than 2 points has no segment
                                // to test.
                                for (int index = 0; index < ListLinkVertex.Count - 1; index++)
                                {
                                    lIntersectPoints = Algorithms.Geometry.LineCrossesPolygon(objPolygon,
                                        ListLinkVertex.ElementAt(index), ListLinkVertex.ElementAt(index + 1));
                                    if (lIntersectPoints > 0)
                                    {
                                        // Stop at the first crossing so the link is added only
                                        // once.
                                        lstToReturn.Add(lnk);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return lstToReturn;
        }

        /// <summary>
        /// Searches for duplicate Id in all locations
        /// </summary>
        /// <param name="IDToCheck">Label to check for</param>
        /// <param name="Handle">Entity handle of the link being checked</param>
        /// <returns>True if another link already uses the label</returns>
        public bool ISDuplicateID(string IDToCheck, long Handle)
        {
            if (Count <= 0) return false;
            // Label comparison is exact and case-sensitive.
            IEnumerable<Link> lstNodes = this.m_ListLinks.Where(nd => nd.Label == IDToCheck);
            if (lstNodes == null) return false;
            else if (lstNodes.Count() > 0)
            {
                // Only the first match in list order is checked. If it belongs to Handle, the
                // result is false even when a later link shares the label.
                if (lstNodes.ElementAt(0).EntityHandle == Handle) return false;
                return true;
            }
            return false;
        }
    }
}
