/*
 * Checks the model collections and the Geometry helpers on small hand-built shapes whose answers
 * can be worked out by hand. Polygon turns flat x,y pairs into a VertexIterator at z = 0, and
 * MakeNode builds a node from a label, handle, position and type. The facts search Nodes, Links,
 * ControlNodes and Areas by label, handle, type and rectangle, then check length, area, centroid,
 * point-in-polygon and snapping. Each fact builds its own objects, so no state passes between
 * them.
 */
using System.Linq;
using Autodesk.SOLLETRO;
using Autodesk.SOLLETRO.Algorithms;
using Autodesk.SOLLETRO.Data;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class BaseModelTests
    {
        /// <summary>
        /// Reads the arguments as (x, y) pairs, so it expects an even count; for example (0, 0, 10,
        /// 0) gives the two vertices (0,0,0) and (10,0,0).
        /// </summary>
        private static VertexIterator Polygon(params double[] xy)
        {
            VertexIterator vi = new VertexIterator();
            for (int i = 0; i < xy.Length; i += 2) vi.Add(new Point3d(xy[i], xy[i + 1], 0));
            return vi;
        }

        private static Node MakeNode(string label, long handle, double x, double y, NODE_TYPE type)
        {
            return new Node { Label = label, EntityHandle = handle, InsertPoint = new Point3d(x, y, 0), NodeType = type };
        }

        [Fact]
        public void CollectionsSearchByLabelHandleTypeAndRectangle()
        {
            Nodes nodes = new Nodes();
            Node j1 = MakeNode("J1", 1, 0, 0, NODE_TYPE.JUNCTION);
            Node o1 = MakeNode("O1", 2, 100, 0, NODE_TYPE.OUTFALL);
            nodes.Add(j1);
            nodes.Add(o1);
            // Each search returns a sequence, and Single asserts that exactly one element matched,
            // not merely that the right one came first.
            Assert.Same(o1, nodes.SearchNodes(NODE_SEARCH_ON.ON_LABEL, "O1").Single());
            Assert.Same(j1, nodes.SearchNodes(NODE_SEARCH_ON.ON_ENTITY_HANDLE, 1L).Single());
            Assert.Same(o1, nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.OUTFALL).Single());
            // The rectangle spans -5 to 5 on both axes, so it holds J1's insert point (0,0) but
            // not O1's (100,0).
            Assert.Same(j1, nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_INSERT_POINT_INRECT, new WorldRect(-5, 5, 5, -5)).Single());

            Links links = new Links();
            Link l1 = new Link { Label = "L1", EntityHandle = 3, FromNode = j1, ToNode = o1, Vertices = new VertexIterator() };
            links.Add(l1);
            // Nothing is added to j1 directly, so this passes only if adding l1 to the Links
            // collection registers it on its end nodes.
            Assert.Contains(l1, j1.ConnectingLinks.Cast<Link>());
            Assert.Same(l1, links.SearchLinks(LINK_SEARCH_ON.ON_LABEL, "L1").Single());
            // window selection needs the whole link inside, crossing selection one edge through the rectangle
            Assert.Empty(links.SearchLinks(LINK_SEARCH_ON.ON_LINK_INRECT, new WorldRect(40, 10, 60, -10), (short)0));
            // The link runs straight from (0,0) to (100,0) with no vertices, so x 40 to 60 covers
            // only its middle: flag 1 finds it and flag 0 does not.
            Assert.Same(l1, links.SearchLinks(LINK_SEARCH_ON.ON_LINK_INRECT, new WorldRect(40, 10, 60, -10), (short)1).Single());
            // The label counts as a duplicate when another handle (99) asks for it, but not when
            // the handle already owning it (3) does.
            Assert.True(links.ISDuplicateID("L1", 99));
            Assert.False(links.ISDuplicateID("L1", 3));

            ControlNodes cnodes = new ControlNodes();
            ControlNode pump = new ControlNode { Label = "P1", EntityHandle = 4, ControlNodeType = CONTROL_NODE_TYPE.PUMP, InsertPoint = new Point3d(50, 50, 0) };
            cnodes.Add(pump);
            Assert.Same(pump, cnodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, CONTROL_NODE_TYPE.PUMP).Single());
            // An unmatched label gives an empty sequence rather than null.
            Assert.Empty(cnodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_LABEL, "P2"));

            Areas areas = new Areas();
            Area sub = new Area { Label = "S1", EntityHandle = 5, ListVertices = Polygon(0, 0, 10, 0, 10, 10, 0, 10) };
            areas.Add(sub);
            // The rectangle from -1 to 11 encloses the whole 10 x 10 square, so even flag 0
            // matches.
            Assert.Same(sub, areas.SearchAreas(AREA_SEARCH_ON.ON_RECT_INAREA, new WorldRect(-1, 11, 11, -1), (short)0).Single());
            // The rectangle from 5 to 20 overlaps only the square's upper-right quarter, so flag 0
            // finds nothing while flag 1 finds the area.
            Assert.Empty(areas.SearchAreas(AREA_SEARCH_ON.ON_RECT_INAREA, new WorldRect(5, 20, 20, 5), (short)0));
            Assert.Single(areas.SearchAreas(AREA_SEARCH_ON.ON_RECT_INAREA, new WorldRect(5, 20, 20, 5), (short)1));
        }

        [Fact]
        public void GeometryLengthAreaCentroidAndPointInPolygon()
        {
            // The segments are 3 and 4 long, giving 7; a closing segment from (3,4) back to (0,0)
            // would add 5 and give 12, so the polyline is measured open.
            Assert.Equal(7.0, Geometry.FindPolylineLength(Polygon(0, 0, 3, 0, 3, 4)), 6);
            Area sub = new Area { ListVertices = Polygon(0, 0, 10, 0, 10, 10, 0, 10) };
            // AreaMeasured is read only after RecomputeArea has been called on the new vertices.
            sub.RecomputeArea();
            Assert.Equal(100.0, sub.AreaMeasured, 6);
            Point3d c = sub.GetCentroid();
            Assert.Equal(5.0, c.XCoor, 6);
            Assert.Equal(5.0, c.YCoor, 6);
            // (2,3) lies inside the square and (12,3) lies to its right.
            Assert.True(Geometry.IsPointInPolygon(sub.ListVertices, new Point3d(2, 3, 0)));
            Assert.False(Geometry.IsPointInPolygon(sub.ListVertices, new Point3d(12, 3, 0)));
            // the test ray through a vertex crosses the outline once
            Assert.True(Geometry.IsPointInPolygon(Polygon(0, 1, 1, 0, 2, 1, 1, 2), new Point3d(1, 1, 0)));
            // a link with one end so far has its midpoint there; a copied area without vertices can be moved
            Assert.Equal(new Point3d(3, 4, 0), new Link { FromNode = MakeNode("J1", 1, 3, 4, NODE_TYPE.JUNCTION) }.GetLinkMidPoint());
            new Area(new Area()).Transform(1, 1);
        }

        [Fact]
        public void PolygonAreaClosesTheRingAndIgnoresOrientation()
        {
            // open triangle and clockwise/counter-clockwise rings give the same positive area
            Assert.Equal(25.0, Geometry.GetPolygonArea(Polygon(0, 5, 10, 5, 10, 10)), 6);
            // The same triangle with its first point repeated at the end: base 10 times height 5
            // over 2 gives 25 both times.
            Assert.Equal(25.0, Geometry.GetPolygonArea(Polygon(0, 5, 10, 5, 10, 10, 0, 5)), 6);
            // These corners run clockwise, the opposite order to the first square, and the area
            // still comes out as +100.
            Assert.Equal(100.0, Geometry.GetPolygonArea(Polygon(0, 0, 0, 10, 10, 10, 10, 0)), 6);
        }

        [Fact]
        public void WithinToleranceSnapsToHorizontalVerticalAndSlopedSegments()
        {
            double x = 0, y = 0;
            int index = -1;
            // (5,1) lies 1 from the segment (0,0)-(10,0), inside tolerance 2, so x and y receive
            // the foot of the perpendicular (5,0).
            Assert.True(Geometry.WithinTolerance(new Point3d(5, 1, 0), new double[] { 0, 0, 10, 0 }, 2, ref x, ref y, ref index));
            Assert.Equal(5.0, x, 6);
            Assert.Equal(0.0, y, 6);
            Assert.Equal(1, index);
            // On the vertical segment, (1,5) snaps across to (0,5).
            Assert.True(Geometry.WithinTolerance(new Point3d(1, 5, 0), new double[] { 0, 0, 0, 10 }, 2, ref x, ref y, ref index));
            Assert.Equal(0.0, x, 6);
            Assert.Equal(5.0, y, 6);
            // (5,5) lies 5 from the segment, beyond 2: the call returns false and sets index back
            // to -1.
            Assert.False(Geometry.WithinTolerance(new Point3d(5, 5, 0), new double[] { 0, 0, 10, 0 }, 2, ref x, ref y, ref index));
            Assert.Equal(-1, index);
        }
    }
}
