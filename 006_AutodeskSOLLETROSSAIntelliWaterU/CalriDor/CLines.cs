/*
 * Holds line features, each made of a feature ID, a start point, an end point and a list of
 * points, and dumps lines and point lists as text. CLines also orders a set of lines into a
 * connected chain: it picks a line whose start meets no line's end, then keeps appending the line
 * whose start meets the chain's current end.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Autodesk.SOLLETRO;

namespace CalriDor
{
    internal class CLine
    {
        long m_featureID;
        CPoints m_LinePoints;
        Point3d m_StartPoint;
        Point3d m_EndPoint;

        /// <summary>
        /// Fills every member with a fresh object, so ToString can enumerate LinePoints and format
        /// both end points on a newly built line.
        /// </summary>
        public CLine()
        {
            m_LinePoints = new CPoints();
            m_StartPoint = new Point3d();
            m_EndPoint = new Point3d();
        }
        public long featureID
        {
            get { return m_featureID; }
            set { m_featureID = value; }
        }
        public Point3d StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }

        }
        public Point3d EndPoint
        {
            get { return m_EndPoint; }
            set { m_EndPoint = value; }

        }
        public CPoints LinePoints 
        {
            get { return m_LinePoints; }

            set { m_LinePoints = value; }
        }
        public override string ToString()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder(); 
            strb.Append("\n Line ID: " + this.featureID.ToString());
            strb.Append("\n LinePoints \n");
            foreach(Point3d p in this.LinePoints)
            {
                strb.Append(p.ToString());
                strb.Append("\n");
            }
            strb.Append("\n StartPoint");
            strb.Append(this.StartPoint.ToString());
            strb.Append("\n EndPoint");
            strb.Append(this.EndPoint.ToString());

            return strb.ToString();

        }

       
        
    }
    internal class CLines : List<CLine>
    {
        public override string ToString()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            foreach(CLine ln in this)
            {
                strb.Append(ln.ToString());
                strb.Append("\n");
            }
            return strb.ToString();
        }
        /// <summary>
        /// Reads only lstLines, never this list's own items. Points match only when XCoor and YCoor
        /// are both exactly equal. Returns an empty list when lstLines is empty or when every start
        /// meets some end, as in a closed loop.
        /// </summary>
        public CLines SortLines_StartToEndPoints(CLines lstLines)
        {
            CLine clnInit = null;
            CLines clnRetVal = new CLines();
            CLine CurrentLine;
            Boolean blnStart = true;

            CLine TestLine ;
            // A line is a chain head when no line in the list, itself included, ends at its start,
            // so a line whose start equals its own end is never a head. The first head in list
            // order wins.
            foreach (CLine oLine in lstLines)
            {
                CurrentLine = oLine;
                blnStart = true;
                foreach (CLine tline in lstLines)
                {
                    TestLine = tline;
                    if (CurrentLine.StartPoint.XCoor - TestLine.EndPoint.XCoor == 0 && CurrentLine.StartPoint.YCoor - TestLine.EndPoint.YCoor == 0)
                    {
                        blnStart = false;
                    }
                }
                if (blnStart)
                {
                    clnInit = CurrentLine;
                    break;
                }
            }

            if(clnInit != null)
            { 
                clnRetVal = new CLines();
                clnRetVal.Add(clnInit);
                CLine ClnNext = clnInit;
                // The outer loop only caps the link steps at the list's count. Each step scans
                // from the front and appends the first line starting at the chain's end. Example:
                // A (0,0)->(1,0) and B (1,0)->(2,0) give A, then B, and the second step finds
                // nothing starting at (2,0).
                foreach (CLine oLine in lstLines)
                {
                    CurrentLine = oLine;

                    foreach (CLine tline in lstLines)
                    {
                        TestLine = tline;

                        if (ClnNext.EndPoint.XCoor - TestLine.StartPoint.XCoor == 0 && ClnNext.EndPoint.YCoor - TestLine.StartPoint.YCoor == 0)
                        {
                            ClnNext = TestLine;
                            clnRetVal.Add(ClnNext);
                            break;
                        }
                    }
                }
            }
            return clnRetVal;
        }
    }

    /// <summary>
    /// Point list whose ToString writes each point followed by a newline.
    /// </summary>
    public class CPoints : List<Point3d>
    {
        public override string ToString()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            foreach (Point3d p in this)
            {
                strb.Append(p.ToString());
                strb.Append("\n");
            }
            return strb.ToString();
        }
    }

}
