using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO
{
    /// <summary>
    /// A class which is used for iterating through the list of points (Point3d)
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.VertexIterator")]
    public class VertexIterator : IVertexIterator, IEnumerable<Point3d>
    {
        private List<Point3d> m_ListPoints;

        /// <summary>
        /// Constructor
        /// </summary>
        public VertexIterator()
        {
            m_ListPoints = new List<Point3d>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="LstToCopy">The VertexIterator object to copy</param>
        public VertexIterator(VertexIterator LstToCopy)
        {
            if (LstToCopy != null)
            {
                m_ListPoints = new List<Point3d>();
                foreach (Point3d pnt in LstToCopy.m_ListPoints)
                {
                    // Each point is copied, so changing a point in the copy leaves the source
                    // unchanged.
                    m_ListPoints.Add(new Point3d(pnt));
                }
            }
            else
            {
                // Copying a null iterator leaves the list null. Every member then acts as empty:
                // Count is 0, Add and Insert do nothing, and the indexer gives null.
                m_ListPoints = null;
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
        /// <returns>Iterator for the list of points</returns>
        public IEnumerator<Point3d> GetEnumerator()
        {
            if (m_ListPoints == null)
                yield break;
            foreach (Point3d pnt in m_ListPoints)
            {
                // This enumerates the live list. Adding or removing points during a foreach makes
                // the List enumerator throw.
                yield return pnt;
            }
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
        /// Gets the number of points in this iterator
        /// </summary>
        public int Count
        {
            get
            {
                if (m_ListPoints != null)
                {
                    return m_ListPoints.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Adds a new item 
        /// </summary>
        /// <param name="NewItem">New item to add</param>
        public void Add(Point3d NewItem)
        {
            if (m_ListPoints != null)
            {
                m_ListPoints.Add(NewItem);
            }
        }

        /// <summary>
        /// Adds a range of NewItems
        /// </summary>
        /// <param name="ItemsToAdd">Collection of new items</param>
        public void AddRange(IEnumerable<Point3d> ItemsToAdd)
        {
            if (m_ListPoints != null)
            {
                // The given points are stored as they are, not copied.
                m_ListPoints.AddRange(ItemsToAdd);
            }
        }

        /// <summary>
        /// Clears the instance
        /// </summary>
        public void Clear()
        {
            if (m_ListPoints != null)
            {
                m_ListPoints.Clear();
            }
        }

        /// <summary>
        /// Checks whether the given item is existing in this collection or not
        /// </summary>
        /// <param name="ItemToCheck">Item to check</param>
        /// <returns>True/False</returns>
        public bool Contains(Point3d ItemToCheck)
        {
            if (m_ListPoints != null)
            {
                // Contains, IndexOf and Remove use Point3d.Equals, so a different instance with
                // the same coordinates matches.
                return m_ListPoints.Contains(ItemToCheck);
            }
            return false;
        }

        /// <summary>
        /// Copies the elements of this collection to an array.
        /// </summary>
        /// <param name="ArrItems">Array to copy into</param>
        /// <param name="ItemIndex">Index in the array at which copying begins</param>     
        public void CopyTo(Point3d[] ArrItems, int ItemIndex)
        {
            if (m_ListPoints != null)
            {
                m_ListPoints.CopyTo(ArrItems, ItemIndex);
            }
        }

        /// <summary>
        /// Gets the index of a particular point in this collection
        /// </summary>
        /// <param name="ItemToCheck">Point for which index is to be found</param>
        /// <returns>Integer list index of the point</returns>
        public int IndexOf(Point3d ItemToCheck)
        {
            if (m_ListPoints != null)
            {
                return m_ListPoints.IndexOf(ItemToCheck);
            }
            return -1;
        }

        /// <summary>
        /// Inserts a new item at the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        /// <param name="NewItem">New Item</param>
        public void Insert(int ItemIndex, Point3d NewItem)
        {
            if (m_ListPoints != null)
            {
                m_ListPoints.Insert(ItemIndex, NewItem);
            }
        }

        /// <summary>
        /// Removes a particular item from the points collection
        /// </summary>
        /// <param name="ItemtoRemove">Point which is to be removed</param>
        /// <returns>True if succeeded, False otherwise</returns>
        public bool Remove(Point3d ItemtoRemove)
        {
            if (m_ListPoints != null)
            {
                return m_ListPoints.Remove(ItemtoRemove);
            }
            return false;
        }

        /// <summary>
        /// Removes an item from the specified location
        /// </summary>
        /// <param name="ItemIndex">Item index</param>
        public void RemoveAt(int ItemIndex)
        {
            if (m_ListPoints != null)
            {
                m_ListPoints.RemoveAt(ItemIndex);
            }
        }

        /// <summary>
        /// Gets or sets a point with particular index
        /// </summary>
        /// <param name="LinkIndex">position of point</param>
        /// <returns>Point positioned at this index</returns>
        public Point3d this[int LinkIndex]
        {
            get
            {
                if (m_ListPoints != null)
                {
                    // An index outside 0..Count-1 throws from the List.
                    return m_ListPoints[LinkIndex];
                }
                return null;
            }
            set
            {
                if (m_ListPoints != null)
                {
                    m_ListPoints[LinkIndex] = value;
                }
            }
        }

        /// <summary>
        /// Converts the Vertex iterator list of XY co-orinates into a flat double array 
        /// </summary>
        /// <returns>Array containing X and Y co-ordinates</returns>
        public Array ToDoubleArray()
        {
            Array X_Y_ArrayToReturn;
            long iArrayCounter = 0;
            if (this.Count > 0)
            {
                // Each point gives two doubles, X then Y, and Z is dropped. For example, (1,2,5)
                // and (3,4,6) give [1,2,3,4]. An empty iterator gives null, not an empty array.
                X_Y_ArrayToReturn = Array.CreateInstance(typeof(double), this.Count * 2);
                foreach (Point3d pnt in this)
                {
                    X_Y_ArrayToReturn.SetValue(pnt.XCoor, iArrayCounter);
                    ++iArrayCounter;
                    X_Y_ArrayToReturn.SetValue(pnt.YCoor, iArrayCounter);
                    ++iArrayCounter;
                }
                return X_Y_ArrayToReturn;
            }
            return null;
        }

        /// <summary>
        ///  Gets the vertex which is nearest to given point
        /// </summary>
        /// <param name="APoint">Point to compare the vertices with</param>
        /// <returns>Nearest vertex</returns>
        public Point3d GetNearestVetex(Point3d APoint)
        {
            // With no vertices this new origin point is returned, not null. Otherwise the stored
            // vertex itself is returned, so changing it changes the list.
            Point3d pntToReturn = new Point3d();
            double dNearestDist = 9999999999;
            foreach (Point3d pnt in this)
            {
                double dDist = Algorithms.Geometry.DistanceBetweenTwoPoints(pnt, APoint);
                // The comparison is strict, so on equal distances the first vertex wins. A vertex
                // no nearer than the start value is never chosen.
                if (dDist < dNearestDist)
                {
                    dNearestDist = dDist;
                    pntToReturn = pnt;
                }
            }
            return pntToReturn;
        }
    }
}
