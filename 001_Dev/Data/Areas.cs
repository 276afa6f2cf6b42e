namespace Autodesk.SOLLETRO.Data 
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Autodesk.SOLLETRO.Algorithms;
    using Autodesk.SOLLETRO.Utils;

    /// <summary>
    /// Class to access the Area collection, provide indexing for Area collection.
    /// Performs operations on Area collection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Areas")]
    public class Areas : IAreas
    {
        #region Member Variables...

        /// <summary>
        /// The list is created in both constructors, so the null checks in the list methods only
        /// matter if m_ListAreas is later set to null. When it is null, reads give 0, false, -1 or
        /// null and writes are silently dropped.
        /// </summary>
        private SOLLETRODocument m_ActiveDocument;
        private List<Area> m_ListAreas; 

        #endregion


        #region Constructors...

        /// <summary>
        /// Default constructor for Areas class.
        /// </summary>
        public Areas()
        {
            m_ListAreas = new List<Area>();
            m_ActiveDocument = null;
        }

        /// <summary>
        /// Constructor for Areas class that creates a new Areas from an existing one.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Areas(Areas ObjToCopy)
        {
            // Only the list is copied. m_ActiveDocument is not assigned here, so the new Areas
            // starts with ActiveDocument null.
            m_ListAreas = ObjToCopy.m_ListAreas.Clone().ToList();
        }
        #endregion


        #region Properties...

        /// <summary>
        /// Access to the SolletroDocument object associated with this Areas object.
        /// </summary>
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

        /// <summary>
        /// Returns true if the Areas are null or there are no areas in the Areas class.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (this == null)
                {
                    return true;
                }

                // Count reports 0 when the list is null, so a null list also counts as empty.
                if (this.Count > 0)
                {
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region IEnumerator Methods...

        /// <summary>
        /// Gets an IEnumerator for the Areas object.
        /// </summary>
        /// <returns>IEnumerator object.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets the IEnumerator object for Areas.
        /// </summary>
        /// <returns>IEnumerator object for Areas.</returns>
        public IEnumerator<Area> GetEnumerator()
        {
            // This walks the live list. Adding or removing areas while a caller is still
            // enumerating makes List throw InvalidOperationException on the next step.
            foreach (Area currArea in m_ListAreas)
            {
                yield return currArea;
            }
        }

        #endregion


        #region IList Methods...

        /// <summary>
        /// Gets the count of the areas present in the Areas object.
        /// </summary>
        public int Count
        {
            get
            {
                if (m_ListAreas != null)
                {
                    return m_ListAreas.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Adds a new area into the object.
        /// </summary>
        /// <param name="NewItem">Area to add.</param>
        public void Add(Area NewItem)
        {
            if (m_ListAreas != null)
            {
                m_ListAreas.Add(NewItem);
            }
        }

        /// <summary>
        /// Adds a range of Area items into the collection.
        /// </summary>
        /// <param name="ItemsToAdd">IEnumerable of areas to add.</param>
        public void AddRange(IEnumerable<Area> ItemsToAdd)
        {
            if (m_ListAreas != null)
            {
                m_ListAreas.AddRange(ItemsToAdd);
            }
        }

        /// <summary>
        /// Clears the Areas object.
        /// </summary>
        public void Clear()
        {
            if (m_ListAreas != null)
            {
                m_ListAreas.Clear();
            }
        }

        /// <summary>
        /// Checks if the area is present in the collection.
        /// </summary>
        /// <param name="ItemToCheck">Area to check presence of.</param>
        /// <returns>true/false.</returns>
        public bool Contains(Area ItemToCheck)
        {
            if (m_ListAreas != null)
            {
                return m_ListAreas.Contains(ItemToCheck);
            }

            return false;
        }

        /// <summary>
        /// Copies Areas to array.
        /// </summary>
        /// <param name="ArrItems">Array to copy Areas into.</param>
        /// <param name="ItemIndex">Index position to copy from in the Areas collection.</param>
        public void CopyTo(Area[] ArrItems, int ItemIndex)
        {
            if (m_ListAreas != null)
            {
                // ItemIndex is the position in ArrItems where the first area is written, and the
                // whole list is always copied. ArrItems needs at least ItemIndex + Count slots or
                // List.CopyTo throws.
                m_ListAreas.CopyTo(ArrItems, ItemIndex);
            }
        }

        /// <summary>
        /// Gets the index position of the Area specified in the collection.
        /// </summary>
        /// <param name="ItemToCheck">Area to search.</param>
        /// <returns>-1 if Area is not found.</returns>
        public int IndexOf(Area ItemToCheck)
        {
            if (m_ListAreas != null)
            {
                return m_ListAreas.IndexOf(ItemToCheck);
            }

            return -1;
        }

        /// <summary>
        /// Inserts an Area at the specified index in the collection.
        /// </summary>
        /// <param name="ItemIndex">Position to insert at.</param>
        /// <param name="NewItem">Area to insert.</param>
        public void Insert(int ItemIndex, Area NewItem)
        {
            if (m_ListAreas != null)
            {
                m_ListAreas.Insert(ItemIndex, NewItem);
            }
        }

        /// <summary>
        /// Removes an Area from the collection.
        /// </summary>
        /// <param name="ItemtoRemove">Area to remove.</param>
        /// <returns>true/false.</returns>
        public bool Remove(Area ItemtoRemove)
        {
            if (m_ListAreas != null)
            {
                return m_ListAreas.Remove(ItemtoRemove);
            }

            return false;
        }

        /// <summary>
        /// Removes an Area from the collection at the specified index.
        /// </summary>
        /// <param name="ItemIndex">Index to remove at.</param>
        public void RemoveAt(int ItemIndex)
        {
            if (m_ListAreas != null)
            {
                m_ListAreas.RemoveAt(ItemIndex);
            }
        }

        /// <summary>
        /// Gets or sets the Area at a specified index in the collection.
        /// </summary>
        /// <param name="LinkIndex">index of the Area.</param>
        /// <returns>Area object.</returns>
        public Area this[int LinkIndex] 
        {
            get
            {
                if (m_ListAreas != null)
                {
                    return m_ListAreas[LinkIndex];
                }
                
                return null;
            }
            set
            {
                if (m_ListAreas != null)
                {
                    m_ListAreas[LinkIndex] = value;
                }
            }
        }

        #endregion


        #region Search Methods...		

        /// <summary>
        /// Performs a search based on the AREA_SEARCH_ON.
        /// </summary>
        /// <param name="SearchParameter">AREA_SEARCH_ON type defining what property is to be used as the search key.</param>
        /// <param name="SearchValue">Search criteria to search.</param>
        /// <returns>Areas (empty object/found).</returns>
        public Areas SearchAreas(AREA_SEARCH_ON SearchParameter, params Object[] SearchValue)
        {
            // The result is always a new Areas, empty when nothing matches or when SearchParameter
            // has no case below. It holds the same Area references as this collection, and its
            // ActiveDocument is null.
            Areas TempAreas = new Areas();
            switch (SearchParameter)
            {
                case AREA_SEARCH_ON.ON_LABEL:
                    // SearchValue must have at least one element. The string comparison is ordinal
                    // and case-sensitive.
                    IEnumerable<Area> QueResults1 =
                        from area in m_ListAreas where area.Label == SearchValue[0].ToString() select area;
                    TempAreas.AddRange(QueResults1);
                    break;
                case AREA_SEARCH_ON.ON_ACAD_HANDLE:
                    IEnumerable<Area> QueResults2 =
                        from area in m_ListAreas where area.ACADHandle == SearchValue[0].ToString() select area;
                    TempAreas.AddRange(QueResults2);
                    break;
                case AREA_SEARCH_ON.ON_ACAD_NW_HANDLE:
                    IEnumerable<Area> QueResults3 =
                        from area in m_ListAreas where area.ACADNWHandle == SearchValue[0].ToString() select area;
                    TempAreas.AddRange(QueResults3);
                    break;
                case AREA_SEARCH_ON.ON_COLOR_INDEX:
                    IEnumerable<Area> QueResults4 =
                        from area in m_ListAreas where area.ColorIndex == System.Convert.ToInt32(SearchValue[0]) select area;
                    TempAreas.AddRange(QueResults4);
                    break;
                case AREA_SEARCH_ON.ON_DESCRIPTION:
                    IEnumerable<Area> QueResults5 =
                        from area in m_ListAreas where area.Description == SearchValue[0].ToString() select area;
                    TempAreas.AddRange(QueResults5);
                    break;
                case AREA_SEARCH_ON.ON_ENTITY_HANDLE:
                    IEnumerable<Area> QueResults6 =
                        from area in m_ListAreas where area.EntityHandle == System.Convert.ToInt64(SearchValue[0]) select area;
                    TempAreas.AddRange(QueResults6);
                    break;
                case AREA_SEARCH_ON.ON_ICON_ID:
                    IEnumerable<Area> QueResults7 =
                        from area in m_ListAreas where area.IconID == System.Convert.ToInt64(SearchValue[0]) select area;
                    TempAreas.AddRange(QueResults7);
                    break;
                case AREA_SEARCH_ON.ON_LAYER:
                    IEnumerable<Area> QueResults8 =
                        from area in m_ListAreas where area.Layer == System.Convert.ToInt64(SearchValue[0]) select area;
                    TempAreas.AddRange(QueResults8);
                    break;
                case AREA_SEARCH_ON.ON_RECT_INAREA:
                    // Checking if the vertices fall insde the rectangle.
                    WorldRect objRect = (WorldRect)SearchValue[0];
                    VertexIterator objVertices = new VertexIterator();
                    long nPosition = 0;
                    // The corners are added in the order left-bottom, left-top, right-top,
                    // right-bottom. Consecutive points are the rectangle's edges, and the loop
                    // below closes the last one back to the first.
                    objVertices.Add(new Point3d(objRect.Left, objRect.Bottom, 0));
                    objVertices.Add(new Point3d(objRect.Left, objRect.Top, 0));
                    objVertices.Add(new Point3d(objRect.Right, objRect.Top, 0));
                    objVertices.Add(new Point3d(objRect.Right, objRect.Bottom, 0));
                    int nPos = 0;
                    foreach (Area currArea in m_ListAreas)
                    {
                        // An area that passes this first test is added whatever SearchValue[1]
                        // holds.
                        if (Geometry.IsPolyLineInPolygon(objVertices, currArea.ListVertices))
                        {
                            TempAreas.Add(currArea);
                        }
                        else if (Convert.ToInt16(SearchValue[1]) == 1)
                        {
                            // Checking if the area boundary cuts the rectangle inside out.
                            if (Geometry.IsPolyLineInPolygon(currArea.ListVertices, objVertices))
                            {
                                TempAreas.Add(currArea);
                            }
                            else
                            {
                                // This tests the four edges (0,1), (1,2), (2,3) and the closing
                                // edge (3,0) against the area's vertices.
                                for (nPos = 0; nPos < objVertices.Count; nPos++)
                                {
                                    if (nPos != objVertices.Count - 1)
                                    {
                                        nPosition = Geometry.LineCrossesPolygon(currArea.ListVertices, objVertices.ElementAt(nPos), objVertices.ElementAt(nPos + 1));
                                    }
                                    else
                                    {
                                        nPosition = Geometry.LineCrossesPolygon(currArea.ListVertices, objVertices.ElementAt(nPos), objVertices.ElementAt(0));
                                    }

                                    // Any positive result from LineCrossesPolygon counts as a
                                    // crossing.
                                    if (nPosition > 0)
                                    {
                                        TempAreas.Add(currArea);
                                        // Stopping at the first crossing keeps each area in the
                                        // result at most once.
                                        break;
                                    }
                                }
                            }
                        }
                    }
   
                    break;
            }

            return TempAreas;
        }

        /// <summary>
        /// Method to determine if there is any other Label other than the current one.
        /// </summary>
        /// <param name="IDToCheck">Label to look for.</param>
        /// <param name="Handle">Reference handle.</param>
        /// <returns>false/true</returns>
        public bool IsDuplicateID(string IDToCheck, long Handle)
        {
            // This function will return false if no Area label or the same area label is found in Areas 
            // and true if there is a duplicate entry in the Area class.
            Area CurrArea = null;
            // With no areas there can be no duplicate.
            if (this.IsEmpty)
            {
                return false;
            }

            //First get the matching area.
            CurrArea = this.FirstOrDefault(CurArea => CurArea.Label == IDToCheck);
            if (CurrArea == null)
            {
                return false;
            }

            // Finding the label on the area whose handle matches means the label belongs to the
            // caller's own area, so it is not a duplicate.
            if (CurrArea.EntityHandle == Handle)
            {
                return false;
            }

            return true;
        }        
        #endregion
    };
}
