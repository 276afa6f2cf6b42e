using System;
using System.Linq;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.Algorithms
{
    /// <summary>
    /// Stateless planar helpers. Every routine reads only XCoor and YCoor, so Z never affects a
    /// result.
    /// </summary>
    static public class Geometry
    {

        /// <summary>
        /// A function to check if a given point is within a polygon
        /// 
        /// arguments:
        /// Point3d PointToTest - point to be tested for being inside the polygon
        /// 
        /// return value
        /// true - point is inside the polygon
        /// false - point is not inside the polygon
        /// </summary>
        public static bool IsPointInPolygon(VertexIterator PolygonVertices, Point3d PointToTest)
        {
            long ActualCrossings = 0;

            // A null vertex list counts as "not inside" rather than throwing.
            if (PolygonVertices == null)
            {
                return false;
            }
            
            
            // Casts a horizontal ray from far left at the test point's height up to the point, and
            // treats an odd crossing count as inside. For example, the square (0,0)-(10,10) with
            // point (5,5) crosses only the left edge, so the count is 1 and the point is inside.
            ActualCrossings = LineCrossesPolygon(PolygonVertices, new Point3d(-99999999, PointToTest.YCoor, 0), PointToTest);

            if (ActualCrossings % 2 == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Counts how many edges of the given polygon the given line crosses
        /// Arguments: 
        /// LinePoint1, LinePoint2 - end points of the line to test
        /// Return values:
        /// Number of polygon edges crossed by the line
        /// </summary>
        public static int LineCrossesPolygon(VertexIterator PolygonVertices, Point3d LinePoint1, Point3d LinePoint2)
        {
            int Counter = 0;
            int CrossCount = 0;
            if (PolygonVertices == null)
            {
                return 0;
            }

            // Edge i runs from vertex i to vertex i+1, and the last vertex wraps to vertex 0. The
            // polygon is treated as closed even when the first vertex is not repeated. A repeated
            // closing vertex gives a zero-length edge, which LinesIntersect always rejects.
            for (Counter = 0; Counter < PolygonVertices.Count; Counter++)
            {
                Point3d IntersectionPoint;

                if (LinesIntersect(LinePoint1, LinePoint2, PolygonVertices.ElementAt(Counter), Counter + 1 == PolygonVertices.Count ? PolygonVertices.ElementAt(0) : PolygonVertices.ElementAt(Counter + 1), out IntersectionPoint))
                    CrossCount++;
            }

            return CrossCount;
        }

        /// <summary>
        /// Checks whether all the points in a line lies within a polygon
        /// 
        /// Return value:
        /// True - line lies withing polygon
        /// False - line do not within given polygon
        /// </summary>
        public static bool IsPolyLineInPolygon(VertexIterator PolygonVertices, VertexIterator PolyLineVertices)
         {
            if ((PolygonVertices == null) || (PolyLineVertices == null))
            {
                return false;
            }

            if (!(PolyLineVertices.Count > 0))
            {
                return false;
            }

            foreach (Point3d ptPolyLineVertex in PolyLineVertices)
            {
                //-- check to see if each vertex lies within the
                //-- polygon
                if (IsPointInPolygon(PolygonVertices, ptPolyLineVertex) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests two straight line pairs to see if they form a straight line. This means that the two lines are co-linear
        /// Parameters:
        /// Line1Point1 - first point in first line pair
        /// Line1Point2 - second point in first line pair
        /// Line2Point1 - first point in second line pair
        /// Line2Point2 - second point in second line pair
        /// Return values:
        /// Return true if the two line pairs form a straight line
        /// </summary>
        public static bool IsPointsColinear(Point3d Line1Point1, Point3d Line1Point2, Point3d Line2Point1, Point3d Line2Point2)
        {
            // This is the 2D cross product of the two direction vectors. It is zero whenever the
            // lines are parallel or either pair has zero length, not only when they share a line.
            // For example, (0,0)-(1,1) against (5,0)-(6,1) gives 1*1 - 1*1 = 0.
            double TestValue = ((Line1Point2.XCoor - Line1Point1.XCoor) * (Line2Point2.YCoor - Line2Point1.YCoor) - (Line2Point2.XCoor - Line2Point1.XCoor) * (Line1Point2.YCoor - Line1Point1.YCoor));

            // The comparison with zero is exact, so nearly parallel lines with a tiny non-zero
            // product go on to the intersection math.
            return (TestValue == 0 ? true : false);
        }
        
        /// <summary>
        /// A function to determine whether two lines intersect and compute the point of intersection
        /// 
        /// Parameters:
        /// Line1Point1 - first point in first line,
        /// Line1Point2 - second point on first line,
        /// Line2Point1 - first point on second line,
        /// Line2Point2 - second point on second line,
        /// IntersectionPoint - intersection point
        /// 
        /// Returns:
        /// Returns true if lines intersect, false otherwise
        /// </summary>
        public static bool LinesIntersect(Point3d Line1Point1, Point3d Line1Point2, Point3d Line2Point1, Point3d Line2Point2, out Point3d IntersectionPoint)
        {
            // Parallel and zero-length pairs leave here, before any division.
            if (IsPointsColinear(Line1Point1, Line1Point2, Line2Point1, Line2Point2) == true) // check for co-linearity
            {
                IntersectionPoint = null;
                return false;
            }
            double X1 = Line1Point1.XCoor;
            double Y1 = Line1Point1.YCoor;

            double X2 = Line1Point2.XCoor;
            double Y2 = Line1Point2.YCoor;

            double X3 = Line2Point1.XCoor;
            double Y3 = Line2Point1.YCoor;

            double X4 = Line2Point2.XCoor;
            double Y4 = Line2Point2.YCoor;

            double NrParameter1; double DopParameter1;
            double NrParameter2; double DopParameter2;

            NrParameter1 = (Y1 - Y3) * (X4 - X3) - (X1 - X3) * (Y4 - Y3);
            DopParameter1 = (X2 - X1) * (Y4 - Y3) - (Y2 - Y1) * (X4 - X3);
            NrParameter2 = (Y1 - Y3) * (X2 - X1) - (X1 - X3) * (Y2 - Y1);
            DopParameter2 = DopParameter1;

            if (DopParameter1 == 0)
            {
                // Line 1 and Line 2 are parallel...
                IntersectionPoint = null;
                return false;
            }

            double ParameterOne = NrParameter1 / DopParameter1;
            double ParameterTwo = NrParameter2 / DopParameter2;

            if (ParameterOne < 0)
            {
                IntersectionPoint = null;
                return false;
            }
            if (ParameterOne > 1)
            {
                IntersectionPoint = null;
                return false;
            }
            if (ParameterTwo < 0 || (ParameterTwo == 0 && DopParameter2 < 0))
            {
                IntersectionPoint = null;
                return false;
            }
            if (ParameterTwo > 1 || (ParameterTwo == 1 && DopParameter2 > 0))
            {
                IntersectionPoint = null;
                return false;
            }
            IntersectionPoint = InterpolatePoint(Line1Point1, Line1Point2, ParameterOne, 1);
            return true;
        }

         /// <summary>
         /// 
         /// A function to interpolate a point given a start and end points, and fraction of where the point must lie
         /// 
         /// arguments:
         /// Point3d StartPoint - start point that serves as a reference point
         /// Point3d EndPoint - end point that serves as a reference point
         /// Which - number that represents the "XX" in the fraction "XX/NN" where XX represent the position and NN the total distance.
         /// OutOf - a number that represents the "NN" in the fraction "XX/NN" where XX represents position and NN represent the total distance.
         /// 
         /// returns:
         /// calculated point on a line joining StartPoint and EndPoint
         /// </summary>
        public static Point3d InterpolatePoint(Point3d StartPoint, Point3d EndPoint, double Which, double OutOf)
        {
            // Z of the result is always 0, whatever the inputs hold.
            Point3d RetVal = new Point3d(0,0,0)
                {
                    XCoor = InterpolateDouble(StartPoint.XCoor, EndPoint.XCoor, Which, OutOf),
                    YCoor = InterpolateDouble(StartPoint.YCoor, EndPoint.YCoor, Which, OutOf)
                };
            return RetVal;
        }

        /// <summary>
        /// A function to interpolate a double given start, end, and a break down of the distance including in percentage terms
        /// 
        /// arguments:
        /// double StartValue - start number
        /// double EndValue - end number
        /// double Which - number for the fractional part "XX" in XX/NN
        /// double OutOf - number for the fractional part "NN" in XX/NN
        /// 
        /// returns:
        /// calculated value on the line joining StartValue and EndValue
        /// </summary>
        public static double InterpolateDouble(double Start, double End, double Which, double OutOf)
        {
            // An OutOf of zero returns Start instead of dividing by zero.
            if (OutOf == 0)
            {
                return Start;
            }

            // For example, Start 10, End 20, Which 1 and OutOf 4 give 12.5.
            double RetVal = ((End - Start) * Which / OutOf) + Start;

            return RetVal;
        }

        /// <summary>
        /// A function to calculate the centroid of a polygon
        /// </summary>
        public static Point3d FindPloygonCentroid(VertexIterator LstPolygonVertices)
        {
            Point3d ptCentroid = new Point3d();
            Point3d ptTempCentroid = null;
            int Counter = 0;
            double dArea = 0;
            double dTotalArea = 0;
            if (LstPolygonVertices == null)
            {
                return ptCentroid;
            }
            
            
            //- advanced to 1 becaus we need two other vertices to form a polygon
            //- reduce by one since poylgon verteices with be closed figures in most
            //- cases...
            for (Counter = 1; Counter < LstPolygonVertices.Count - 1; Counter++)
            {
                ptTempCentroid = new Point3d();
                ptTempCentroid = FindCentriodOfTriangle(LstPolygonVertices.ElementAt(0), LstPolygonVertices.ElementAt(Counter), LstPolygonVertices.ElementAt(Counter + 1));
                dArea = FindAreaOfTriangle(LstPolygonVertices.ElementAt(0), LstPolygonVertices.ElementAt(Counter), LstPolygonVertices.ElementAt(Counter + 1));
                ptCentroid.XCoor += dArea * 2 * (ptTempCentroid.XCoor * 3);
                ptCentroid.YCoor += dArea * 2 * (ptTempCentroid.YCoor * 3);

                dTotalArea += dArea * 2;
            }
            ptCentroid.XCoor /= (3 * dTotalArea);
            ptCentroid.YCoor /= (3 * dTotalArea);
            return ptCentroid;

        }

        /// <summary>
        /// this is a function to calculate the centroid of a triangle
        /// </summary>
        private static Point3d FindCentriodOfTriangle(Point3d Vertex1, Point3d Vertex2, Point3d Vertex3)
        {
            Point3d ptCentroid = new Point3d()
                    {
                        XCoor = (Vertex1.XCoor + Vertex2.XCoor + Vertex3.XCoor) / 3,
                        YCoor = (Vertex1.YCoor + Vertex2.YCoor + Vertex3.YCoor) / 3
                    };
            return ptCentroid;
        }

        /// <summary>
        /// This function calculate area of a triangle
        /// </summary>
        private static double FindAreaOfTriangle(Point3d Vertex1, Point3d Vertex2, Point3d Vertex3)
        {
            double dArea = 0;
            // This is twice the signed area, positive when the vertices run counterclockwise with
            // y upward, so concave parts subtract in the centroid sum.
            dArea = ((Vertex2.XCoor - Vertex1.XCoor) * (Vertex3.YCoor - Vertex1.YCoor) - (Vertex3.XCoor - Vertex1.XCoor) * (Vertex2.YCoor - Vertex1.YCoor));
            return (dArea / 2);
        }

        /// <summary>
        /// This function calculates the midpoint of a given polyline
        /// </summary>
        public static Point3d PolylineMidPoint(VertexIterator LstPolylineVertices)
        {
            if (LstPolylineVertices.Count <= 0)
                return null;
            // A single vertex is returned as a new Point3d, never as the stored vertex object.
            if (LstPolylineVertices.Count == 1)
                return new Point3d(LstPolylineVertices.ElementAt(0));

            double dTotalDistance = FindPolylineLength(LstPolylineVertices);

            Point3d ptMidPoint = FindPolylineMidPoint(LstPolylineVertices, dTotalDistance);

            return ptMidPoint;
        }

        /// <summary>
        /// finds polyline length given a vertex iterator of a polyline
        /// </summary>
        public static double FindPolylineLength(VertexIterator LstPolylineVertices)
        {
            double dTotalDistance = 0;
            int Counter = 0;

            if (LstPolylineVertices == null)
            {
                return 0;
            }
            // There are Count-1 segments with no closing segment, so 0 or 1 vertices give length
            // 0.
            for (Counter = 0; Counter < LstPolylineVertices.Count - 1; Counter++)
            {
                //-- calculate individual distances and add to Total 
                //-- distance.
                dTotalDistance += DistanceBetweenTwoPoints(LstPolylineVertices.ElementAt(Counter),LstPolylineVertices.ElementAt(Counter+1));
            }
            return dTotalDistance;
        }

        /// <summary>
        /// This funtion calculates distance between two points
        /// </summary>
        public static double DistanceBetweenTwoPoints(Point3d Point1, Point3d Point2)
        {
            double dist = Math.Sqrt(((Point2.XCoor - Point1.XCoor) * (Point2.XCoor - Point1.XCoor)) +
                                    ((Point2.YCoor - Point1.YCoor) * (Point2.YCoor - Point1.YCoor)));
                        
            return dist;
        }

        public static Point3d FindPolylineMidPoint(VertexIterator LstPolylineVertices, double TotalDistance)
        {
            // This finds the segment holding the half-length point and interpolates along it. For
            // example, (0,0),(4,0),(4,6) has total 10 and half 5. The first segment covers 4, the
            // loop stops on the second with remainder 1, and 1/6 of (0,6) gives (4,1).
            double dDistance = (TotalDistance / 2);
            double dTotal = 0;
            double dDistCovered = 0;
            int Counter = 0;
            double dDistBetPoint = 0;
            Point3d ptMidPoint = new Point3d();

            if (LstPolylineVertices == null)
            {
                return ptMidPoint;
            }
            
            //-- here we are iteratitng over the vertices
            for (Counter = 0; Counter < LstPolylineVertices.Count - 1; Counter++)
            {
                //-- get distance bwtween two points
                dDistBetPoint = DistanceBetweenTwoPoints(LstPolylineVertices.ElementAt(Counter), LstPolylineVertices.ElementAt(Counter + 1));
                //-- check to see if adding this distance exceeds 
                //-- the mid point distance for the line. if it does, quit
                //-- from loop... otherwise keep adding to the the dictance
                //-- and coninue
                if (dDistBetPoint + dDistCovered < dDistance)
                {
                    dDistCovered += dDistBetPoint;
                }
                else
                {
                    break;
                }
            }
            //-- here, extract the remainder distace to cover in aligning with the mid point
            dDistBetPoint = dDistance - dDistCovered;
            //-- calculate the length of this last segment
            //-- between the vertices
            double BaseDistance = DistanceBetweenTwoPoints(LstPolylineVertices.ElementAt(Counter), LstPolylineVertices.ElementAt(Counter+1));
            //-- gets how much displacement to shift the last vertex in this case
            ptMidPoint.XCoor = ((dDistBetPoint / BaseDistance) * (LstPolylineVertices.ElementAt(Counter + 1).XCoor - LstPolylineVertices.ElementAt(Counter).XCoor));
            //-- align the mid point by adding the start of this segment
            ptMidPoint.XCoor += LstPolylineVertices.ElementAt(Counter).XCoor;

            
            ptMidPoint.YCoor = ((dDistBetPoint / BaseDistance) * (LstPolylineVertices.ElementAt(Counter + 1).YCoor - LstPolylineVertices.ElementAt(Counter).YCoor));
            ptMidPoint.YCoor += LstPolylineVertices.ElementAt(Counter).YCoor;
            return ptMidPoint;
        }

        /// <summary>
        /// This mirrors LowerLeft through Center, so the maximum is 2*Center - LowerLeft. For
        /// example, LowerLeft (2,3) and Center (5,7) give (8,11).
        /// </summary>
        public static Extents GetRectFromLowerLeftandCenter(Point3d LowerLeft, Point3d Center)
        {
            Extents extentone = new Extents()
            {
                XMin = LowerLeft.XCoor,
                YMin = LowerLeft.YCoor,
                XMax = (Center.XCoor - LowerLeft.XCoor) * 2 + LowerLeft.XCoor,
                YMax = (Center.YCoor - LowerLeft.YCoor) * 2 + LowerLeft.YCoor
            };

            return extentone;
        }

        /// <summary>
        /// A function to check if point from array of points is within a certain short
        /// checks to get the closest segment which is within tolerance and returns its positioni in array of points...
        /// </summary>
        public static bool WithinTolerance(Point3d CurrentPoint, Array SnapablePoints, double Tolerance, ref double ShortestX, ref double ShortestY, ref int insertIndex)
        {
            int NumPoints = 0;
            try
            {
                // SnapablePoints is a flat x,y,x,y array of boxed doubles. Each element is unboxed
                // with a (double) cast, and at least two points are needed to form a segment.
                NumPoints = SnapablePoints.Length / 2;
                if (NumPoints <= 1) 
                {
                    return false;
                }

                // This sentinel is replaced only by a perpendicular foot that lies inside a
                // segment's box.
                double distanceone = 9999999999;
                Point3d pone;
                double slopeone;
                Point3d ptwo;
                double slopetwo;
                double xint;
                double yint; int indexout = -1;
                // Segment k joins point k and point k+1, and i steps over the x slots.
                for (int i = 0; i < (NumPoints * 2) - 2; i += 2)
                {
                    pone = new Point3d((double)SnapablePoints.GetValue(i), (double)SnapablePoints.GetValue(i + 1), 0.0);
                    ptwo = new Point3d((double)SnapablePoints.GetValue(i + 2), (double)SnapablePoints.GetValue(i + 3), 0.0);
                    if (ptwo.XCoor == pone.XCoor)
                    {
                        slopeone = 0;
                    }
                    else
                    {
                        slopeone = (ptwo.YCoor - pone.YCoor) / (ptwo.XCoor - pone.XCoor);
                    }
                    yint = pone.YCoor - (slopeone * pone.XCoor);//-- y = mx + c ==> c = y - mx (where m is the slope)
                    if (slopeone == 0)
                    {
                        slopetwo = 0;
                    }
                    else
                    {
                        slopetwo = -1 / slopeone;
                    }
                    double yintersect = CurrentPoint.YCoor - (slopetwo * CurrentPoint.XCoor);
                    // This branch is reached only when both slopes were forced to 0, that is for a
                    // horizontal or vertical segment. A vertical segment projects to (segment x,
                    // current y), and a horizontal one projects to (current x, segment y).
                    if ((slopeone - slopetwo) == 0)
                    {
                        xint = (ptwo.XCoor == pone.XCoor) ? pone.XCoor : CurrentPoint.XCoor;
                        yint = (ptwo.XCoor == pone.XCoor) ? (slopeone * xint) + yintersect : pone.YCoor;
                    }
                    else
                    {
                        // This intersects the segment's line with the perpendicular through
                        // CurrentPoint. For example, segment (0,0)-(10,10) with point (0,10) gives
                        // m 1, c 0 and perpendicular slope -1, so the foot is (5,5) at a distance
                        // of about 7.07.
                        xint = (yintersect - yint) / (slopeone - slopetwo);
                        yint = (slopeone * xint) + yint;
                    }
                    if (PointWithinLineSegementBounds(pone, ptwo, new Point3d(xint, yint, 0.0)))
                    {
                        double dist = DistanceBetweenTwoPoints(new Point3d(CurrentPoint.XCoor, CurrentPoint.YCoor, 0.0), new Point3d(xint, yint, 0.0));

                        // With <=, a tie goes to the later segment. ShortestX and ShortestY are
                        // updated here even when the call finally returns false.
                        if (dist <= distanceone)
                        {
                            ShortestX = xint;
                            ShortestY = yint;
                            distanceone = dist;
                            indexout = i/2;
                        }
                    }
                }
                if (distanceone <= Tolerance)
                {
                    // The index is the segment's end point, which is the array position where a
                    // new point would be inserted between the segment's two ends.
                    insertIndex = indexout + 1;
                    return true;
                }
            }
            catch (Exception)
            {

                throw;
            }

            insertIndex = -1;
            return false;
        }

        /// <summary>
        /// A function to check if a given point is within the limits of the given line segment
        /// </summary>
        public static bool PointWithinLineSegementBounds(Point3d LinePoint1, Point3d LinePoint2, Point3d PointToTest)
        {
            double minX = Math.Min(LinePoint1.XCoor, LinePoint2.XCoor);
            double minY = Math.Min(LinePoint1.YCoor, LinePoint2.YCoor);
            double maxX = Math.Max(LinePoint1.XCoor, LinePoint2.XCoor);
            double maxY = Math.Max(LinePoint1.YCoor, LinePoint2.YCoor);

            // The bounds are inclusive. The caller's point already lies on the segment's line, so
            // this box test decides whether it falls between the ends.
            if (PointToTest.XCoor >= minX &&
                PointToTest.XCoor <= maxX &&
                PointToTest.YCoor >= minY &&
                PointToTest.YCoor <= maxY)
            {
                return true;
            }

            return false;
        }

        public static double GetPolygonArea(VertexIterator LstPolygonVertex)
        {
            int counter;
            double PolygonArea = 0;

            if (LstPolygonVertex == null)
                return 0;

            for (counter = 0; counter < LstPolygonVertex.Count; counter++)
            {
                int next = (counter + 1) % LstPolygonVertex.Count;
                // This is the trapezoid (shoelace) sum over every edge, including the wrap from
                // the last vertex to the first. The sign follows orientation, hence Abs. For
                // example, a 10 by 10 square gives 100. An empty list skips the loop, so the
                // modulus never divides by zero.
                PolygonArea += ((LstPolygonVertex[next].XCoor) - (LstPolygonVertex[counter].XCoor)) * (LstPolygonVertex[next].YCoor + (LstPolygonVertex[counter].YCoor)) / 2;
            }
            return Math.Abs(PolygonArea);
        }

    }
}
