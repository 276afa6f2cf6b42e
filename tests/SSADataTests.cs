/*
 * Exercises the SSA data model on documents assembled in code rather than read from files. Add,
 * Connect and Control each label an element, give it the document's next handle, place or join it,
 * and put it in the matching collection. BuildModel chains these into a junction-to-outfall line
 * plus a flow diversion with all four control node kinds and a square subbasin. The facts check
 * lookups, ID numbering, duplicate checks, deep copies, selection and snapping, and subbasin
 * time-of-concentration arithmetic. They also cover the SWMM binary output reader against a file
 * written here value by value, unit hydrograph text files and a rainfall grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Output;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class SSADataTests
    {
        /// <summary>
        /// Files go under the shared test directory and are not deleted afterwards, so each test
        /// uses its own names.
        /// </summary>
        private static string TempFile(string name)
        {
            return Path.Combine(TestFiles.TempDir(), name);
        }

        /// <summary>
        /// Returns the node typed as its own class, so callers keep Inlet, StorageNode and so on.
        /// Every node lies in the z = 0 plane, like every point the tests snap with.
        /// </summary>
        private static T Add<T>(SSADocument doc, T node, string label, double x, double y) where T : Node
        {
            node.Label = label;
            node.EntityHandle = doc.GetNextHandle();
            node.InsertPoint = new Point3d(x, y, 0);
            doc.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Links get an empty vertex list so that interior vertices can be added later, as
        /// DocumentCopyIsIndependentOfTheOriginal does for P-1. The ends are node objects, not
        /// handles.
        /// </summary>
        private static T Connect<T>(SSADocument doc, T link, string label, Node from, Node to) where T : Link
        {
            link.Label = label;
            link.EntityHandle = doc.GetNextHandle();
            link.FromNode = from;
            link.ToNode = to;
            link.Vertices = new VertexIterator();
            doc.Links.Add(link);
            return link;
        }

        /// <summary>
        /// Same pattern as Connect, but control nodes keep their vertices in ListVertices and go
        /// into ControlNodes, not Links.
        /// </summary>
        private static T Control<T>(SSADocument doc, T cnode, string label, Node from, Node to) where T : ControlNode
        {
            cnode.Label = label;
            cnode.EntityHandle = doc.GetNextHandle();
            cnode.FromNode = from;
            cnode.ToNode = to;
            cnode.ListVertices = new VertexIterator();
            doc.ControlNodes.Add(cnode);
            return cnode;
        }

        // junction J1 (0,0) - pipe - inlet IN1 (100,0) - culvert - storage ST1 (200,0) - open channel - outfall OF1 (300,0);
        // flow diversion FD1 (0,100) with a pump, weir, orifice and outlet to J1; subbasin S1 on (500,500)-(600,600)
        private static SSADocument BuildModel()
        {
            SSADocument doc = new SSADocument();
            Junction j1 = Add(doc, new Junction(), "J1", 0, 0);
            Inlet in1 = Add(doc, new Inlet(), "IN1", 100, 0);
            StorageNode st1 = Add(doc, new StorageNode(), "ST1", 200, 0);
            Outfall of1 = Add(doc, new Outfall(), "OF1", 300, 0);
            FlowDiversion fd1 = Add(doc, new FlowDiversion(), "FD1", 0, 100);
            // CUSTOM_GEOMETRY takes two parameters, 7 and 2.5, which GetShapeParam reads back
            // later.
            Connect(doc, new Pipe(), "P-1", j1, in1).SetShape(PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY, 7, 2.5);
            Connect(doc, new Culvert(), "C-1", in1, st1).SetShape(CULVERT_SHAPE_TYPE.BOX, 3, 4);
            // The trapezoid has height 3, bottom width 2 and side slopes 1 and 1.5. The unequal
            // slopes let the value-equality check detect a change to one side alone.
            Connect(doc, new OpenChannel(), "OC-1", st1, of1).SetShape(OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL, 3, 2, 1, 1.5);
            Control(doc, new Pump(), "PMP1", fd1, j1);
            Control(doc, new Weir(), "W1", fd1, j1);
            Control(doc, new Orifice(), "OR1", fd1, j1);
            Control(doc, new Outlet(), "OT1", fd1, j1);
            VertexIterator square = new VertexIterator();
            // A 100 by 100 square whose corner (600,500) is the vertex SnappedToSubbasin is
            // expected to return.
            foreach (double[] xy in new[] { new[] { 500.0, 500 }, new[] { 600.0, 500 }, new[] { 600.0, 600 }, new[] { 500.0, 600 } })
                square.Add(new Point3d(xy[0], xy[1], 0));
            doc.Areas.Add(new Subbasin { Label = "S1", EntityHandle = doc.GetNextHandle(), ListVertices = square });
            return doc;
        }

        [Fact]
        public void BuildModelFindByKindLabelHandleNextIdDuplicateAndCopy()
        {
            SSADocument doc = BuildModel();
            Assert.Equal("J1", doc.GetJunctions().Single().Label);
            Assert.Equal("IN1", doc.GetInletNodes().Single().Label);
            Assert.Equal("ST1", doc.GetStorageNodes().Single().Label);
            Assert.Equal("FD1", doc.GetFlowDiversionNodes().Single().Label);
            Assert.Equal("OF1", doc.GetOutfallNodes().Single().Label);
            Assert.Equal("FD1", doc.GetNodes(NODE_TYPE.FLOW_DIVERSION).Single().Label);
            Assert.IsType<Pump>(doc.GetControlNodes(CONTROL_NODE_TYPE.PUMP).Single());
            Assert.IsType<Weir>(doc.GetControlNodes(CONTROL_NODE_TYPE.WEIR).Single());
            Assert.IsType<Outfall>(doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "OF1"));
            OpenChannel oc = (OpenChannel)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "OC-1");
            // Lookup by handle must give the very instance found by label.
            Assert.Same(oc, doc.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, oc.EntityHandle));
            Assert.IsType<Subbasin>(doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1"));

            // shapes: parameters in and out, value equality, readable text, resource strings
            double[] custom = new double[2];
            ((Pipe)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "P-1")).GetShapeParam(PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY, custom);
            // GetShapeParam fills the caller's array in the order in which SetShape took the
            // values.
            Assert.Equal(new[] { 7.0, 2.5 }, custom);
            // Shapes compare by value: equal parameters match, and changing only the right side
            // slope from 1.5 to 1 breaks equality.
            Assert.Equal(Shape.CreateShape(SHAPE_TYPE.TRAPEZODIAL, 3, 2, 1, 1.5), oc.ShapeProps);
            Assert.NotEqual(Shape.CreateShape(SHAPE_TYPE.TRAPEZODIAL, 3, 2, 1, 1), oc.ShapeProps);
            Assert.Equal("Trapezodial: Height=3, BottomWidth=2, LeftSideSlope=1, RightSideSlope=1.5", oc.ShapeProps.ToString());
            Assert.Equal("Trapezoidal", OpenChannel.GetShapeString(oc.ShapeType));
            Assert.Equal("Pipe Arch", Culvert.GetShapeString(CULVERT_SHAPE_TYPE.PIPE_ARCH));

            // next label and duplicate labels (subbasins against subbasins, control nodes against control nodes)
            doc.ProjectOptions.IDLabelData[(int)ELEMENT_TYPE.JUNCTION] = new ID_LABELS { Prefix = "J", Digit = 1, Next = 1, Increment = 1 };
            Assert.Equal("J2", doc.GetNextID(ELEMENT_TYPE.JUNCTION));
            // Handle -1 stands for an element not yet in the document. OF1 clashes with a junction
            // label, so node kinds share one label space.
            Assert.True(doc.IsDuplicateID(ELEMENT_TYPE.JUNCTION, -1, "OF1"));
            // An element's own handle excludes it from the check, so J1 keeping its own label is
            // not a duplicate.
            Assert.False(doc.IsDuplicateID(ELEMENT_TYPE.JUNCTION, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1").EntityHandle, "J1"));
            // Subbasins are checked only against subbasins, and pumps only against control nodes.
            // So S1 and the weir W1 clash, while J1 and the pipe P-1 pass.
            Assert.True(doc.IsDuplicateID(ELEMENT_TYPE.SUBBASIN, -1, "S1"));
            Assert.False(doc.IsDuplicateID(ELEMENT_TYPE.SUBBASIN, -1, "J1"));
            Assert.True(doc.IsDuplicateID(ELEMENT_TYPE.PUMP, -1, "W1"));
            Assert.False(doc.IsDuplicateID(ELEMENT_TYPE.PUMP, -1, "P-1"));

            // a copy keeps the element kinds and options and changes apart from the original
            doc.ProjectOptions.FlowUnit = FLOW_UNITS.LPS;
            doc.Curves.Add(new StorageCurve { Label = "SC1", EntityHandle = doc.GetNextHandle() });
            // Duplicate keeps the concrete class, so an Inlet comes back as an Inlet.
            Entity dup = SSADocument.Duplicate(doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1"));
            Assert.IsType<Inlet>(dup);
            // The copy carries FlowUnit over, but its junction, label and ID settings below are
            // changed without touching the original.
            SSADocument copy = new SSADocument(doc);
            Assert.Equal(FLOW_UNITS.LPS, copy.ProjectOptions.FlowUnit);
            Junction copied = copy.GetJunctions().Single();
            Assert.NotSame(doc.GetJunctions().Single(), copied);
            copied.Label = "J9";
            // Clearing the copy's ID settings must leave the original's J rule in place, so the
            // original still answers J2.
            copy.ProjectOptions.IDLabelData.Clear();
            Assert.Equal("J1", doc.GetJunctions().Single().Label);
            Assert.Equal("J2", doc.GetNextID(ELEMENT_TYPE.JUNCTION));
            Assert.Equal(4, copy.ControlNodes.Count);
            Assert.IsType<OpenChannel>(copy.GetLink(LINK_SEARCH_ON.ON_LABEL, "OC-1"));
            // Curves are copied as new StorageCurve objects, not shared.
            Assert.NotSame(doc.Curves.Single(), Assert.IsType<StorageCurve>(copy.Curves.Single()));
        }

        [Fact]
        public void DocumentCopyIsIndependentOfTheOriginal()
        {
            SSADocument doc = BuildModel();
            Add(doc, new Junction(), "J5", 0, 200);
            doc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, "PMP1").InsertPoint = new Point3d(0, 50, 0);
            doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "P-1").Vertices.Add(new Point3d(50, 5, 0));
            // Reading the counter takes one handle. The next call giving handle + 1 shows that the
            // copy constructor drew none from the original.
            long handle = doc.GetNextHandle();
            SSADocument copy = new SSADocument(doc);
            // the original's handle counter is left alone; the copy's collections belong to the copy
            Assert.Equal(handle + 1, doc.GetNextHandle());
            Assert.All(new object[] { copy.Nodes.ActiveDocument, copy.Links.ActiveDocument, copy.ControlNodes.ActiveDocument, copy.Areas.ActiveDocument }, d => Assert.Same(copy, d));
            // control nodes keep their insertion point and join the copy's nodes; their ends can be moved
            ControlNode pump = copy.SnappedToControlNode(new Point3d(1, 49, 0), 5);
            Assert.Equal("PMP1", pump.Label);
            Node fd1 = copy.GetNode(NODE_SEARCH_ON.ON_LABEL, "FD1");
            // The copied pump refers to the copy's own FD1 instance, and that FD1 lists the pump
            // among its connecting links.
            Assert.Same(fd1, pump.FromNode);
            Assert.Contains(pump, fd1.ConnectingLinks.Cast<object>());
            // J5 was added before copying, so the copy has its own J5 to reattach the pump to.
            pump.ToNode = copy.GetNode(NODE_SEARCH_ON.ON_LABEL, "J5");
            // moving a link vertex in the copy leaves the original's where it was
            copy.GetLink(LINK_SEARCH_ON.ON_LABEL, "P-1").Vertices.First().XCoor = 60;
            Assert.Equal(50.0, doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "P-1").Vertices.First().XCoor);
            // Extents are recalculated on an empty document; the test only needs the call to
            // return.
            new SSADocument().ReCalculateDocExtents();
        }

        [Fact]
        public void SSADefaultsAndCopiesKeepTheirValues()
        {
            // subbasin defaults are read from the like-named INI defaults
            SUBBASIN_DEFAULTS defaults = new ProjectOptions().SubbasinDefaults;
            // Three fields of a new ProjectOptions' subbasin defaults must equal the ProjectINI
            // defaults of the same names.
            Assert.Equal(new[] { ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness, ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness, ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression },
                new[] { defaults.ImperviousRoughness, defaults.PerviousRoughness, defaults.ImperviousNoDepression });

            // a subbasin copy keeps its subarea, infiltration and outlet-link display
            Subbasin sub = new Subbasin { DisplayOutletLink = true, OutletLinkColor = 3 };
            SUBAREA area = sub.SubArea;
            area.AverageSlope = 2.0;
            sub.SubArea = area;
            INFILTRATION.HORTON_INFIL horton = sub.HortonInfiltration;
            horton.MaxInfilRate = 9.0;
            sub.HortonInfiltration = horton;
            // The copy must carry slope 2.0, maximum rate 9.0 and both outlet-link display
            // settings.
            Subbasin subCopy = new Subbasin(sub);
            Assert.Equal(2.0, subCopy.SubArea.AverageSlope);
            Assert.Equal(9.0, subCopy.HortonInfiltration.MaxInfilRate);
            Assert.True(subCopy.DisplayOutletLink);
            Assert.Equal(3, subCopy.OutletLinkColor);
            // a duplicated control node without vertices can be moved
            ((ControlNode)SSADocument.Duplicate(new Pump())).Transform(1, 1);

            // a document copy keeps the snow pack's subbasin and the IDF description
            SSADocument doc = BuildModel();
            // SubbasinHandle 7 need not match any subbasin; the copy keeps the number as it is.
            doc.SnowPacks.Add(new SnowPack { SubbasinHandle = 7 });
            doc.IDFCurveData.Description = "IDF";
            SSADocument copy = new SSADocument(doc);
            Assert.Equal(7, copy.SnowPacks.Single().SubbasinHandle);
            Assert.Equal("IDF", copy.IDFCurveData.Description);

            // pump curves are numbered among pump curves only
            doc.Curves.Add(new StorageCurve { Label = "SC1", EntityHandle = doc.GetNextHandle() });
            doc.ProjectOptions.IDLabelData[(int)ELEMENT_TYPE.PUMP_CURVE] = new ID_LABELS { Prefix = "PC", Digit = 1, Next = 1, Increment = 1 };
            Assert.Equal("PC1", doc.GetNextID(ELEMENT_TYPE.PUMP_CURVE));

            // a culvert shape without a code of its own falls back to circular, code and all
            Culvert culvert = new Culvert();
            // Setting BOX first means the assertion can pass only if the TRAPEZIODAL call
            // overwrites the code.
            culvert.SetShape(CULVERT_SHAPE_TYPE.BOX, 3, 4);
            culvert.SetShape(CULVERT_SHAPE_TYPE.TRAPEZIODAL, 3);
            Assert.Equal(1, culvert.CulvertCode);
        }

        [Fact]
        public void SelectAndSnapOnAnSSAModel()
        {
            SSADocument doc = BuildModel();
            // The window from (-10,10) to (10,-10) contains only J1 at the origin, so the
            // selection set holds that one element.
            doc.SelectElements(-10, 10, 10, -10);
            Assert.Equal("J1", doc.CurrSelSet.Single().Label);
            Assert.True(doc.GetSelectedElement().IsSelected);
            // (201,2) is about 2.24 from ST1 at (200,0), within tolerance 5.
            Assert.Equal("ST1", doc.SnappedToNode(new Point3d(201, 2, 0), 5).Label);
            long handle = 0;
            int index = 0;
            // (250,2) projects onto OC-1, which runs from ST1 (200,0) to OF1 (300,0), giving
            // (250,0). The link's handle comes back through the ref argument.
            Point3d onLink = doc.SnappedToLink(new Point3d(250, 2, 0), 5, ref handle, ref index);
            Assert.Equal(new Point3d(250, 0, 0), onLink);
            Assert.Equal("OC-1", doc.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, handle).Label);
            bool canClose = false;
            // (598,502) is about 2.83 from the corner (600,500), so snapping returns that vertex.
            // canClose is passed by ref for the method to set.
            Assert.Equal(new Point3d(600, 500, 0), doc.SnappedToSubbasin(new Point3d(598, 502, 0), 5, null, ref canClose));
        }

        [Fact]
        public void SubbasinTimeOfConcentrationAndWeightedCoefficients()
        {
            Subbasin sub = new Subbasin();
            SUBAREA area = sub.SubArea;
            area.AverageSlope = 2.0;
            area.WhtRunoffCoeff = 0.5;
            sub.SubArea = area;
            // 0.0078 × 1000^0.77 × 0.02^−0.385 ≈ 0.0078 × 204.2 × 4.51 ≈ 7.18 minutes, so the 2
            // percent slope enters as 0.02.
            Assert.Equal(7.181, sub.GetComputedKirpichTOC(1000), 3);
            // 1.8 × (1.1 − 0.5) × √1000 ÷ 2^(1/3) ≈ 34.15 ÷ 1.26 ≈ 27.11. This uses runoff
            // coefficient 0.5 and the slope in percent.
            Assert.Equal(27.113, sub.GetComputedFAATOC(1000), 3);
            Assert.Equal(12.362, sub.GetComputedSheetFlowTOC(100, 3.5, 0.15, 1.0), 3);
            // Paved flow gives 20.3282 × √0.01 ≈ 2.033 for a 1 percent slope, and 500 ÷ 2.033 ÷ 60
            // ≈ 4.099 minutes.
            double shallow = sub.GetComputedShallowVelocity(SURFACE_TYPE.PAVED, 1.0);
            Assert.Equal(2.033, shallow, 3);
            Assert.Equal(4.099, sub.GetComputedShallowFlowTOC(500, shallow), 3);
            // Area 10 over perimeter 10 gives R = 1, so 1.49 ÷ 0.03 × 1 × √0.01 ≈ 4.967. Then 1000
            // ÷ 4.967 ÷ 60 ≈ 3.355 minutes.
            double channel = sub.GetComputedChannelVelocity(10, 10, 0.03, 1.0);
            Assert.Equal(4.967, channel, 3);
            Assert.Equal(3.355, sub.GetComputedChannelFlowTOC(1000, channel), 3);
            // The total is simply 12.362 + 4.099 + 3.355 = 19.816.
            Assert.Equal(19.816, sub.GetSummedTOC(12.362, 4.099, 3.355), 3);

            // Area weighting gives (1×60 + 3×80) ÷ 4 = 75 and (2×0.3 + 2×0.9) ÷ 4 = 0.6.
            sub.CurveNumber = new List<CURVE_NUMBER> { new CURVE_NUMBER { Area = 1, CurveNumber = 60 }, new CURVE_NUMBER { Area = 3, CurveNumber = 80 } };
            sub.RunoffCoefficient = new List<RUNOFF_COEFFICIENT> { new RUNOFF_COEFFICIENT { Area = 2, RunoffCoefficient = 0.3 }, new RUNOFF_COEFFICIENT { Area = 2, RunoffCoefficient = 0.9 } };
            Assert.Equal(75.0, sub.GetWeightedCurveNumber(), 6);
            Assert.Equal(0.6, sub.GetWeightedRunoffCoeff(), 6);
        }

        // value of a SWMM result: kind 1 subcatchment, 2 node, 3 link, 4 system
        private static float OutValue(int kind, int item, int prop, int period)
        {
            // Node property 0 is water depth (N1: 5, 3, 7; N2: 1, 2, 1.5). Link property 0 is an
            // all-negative flow, and subcatchment property 3 is runoff. These series feed the
            // max/min searches.
            if (kind == 2 && prop == 0) return item == 0 ? new[] { 5f, 3f, 7f }[period] : new[] { 1f, 2f, 1.5f }[period];
            if (kind == 3 && prop == 0) return new[] { -2f, -5f, -1f }[period];
            if (kind == 1 && prop == 3) return new[] { 2f, 4f, 1f }[period];
            // Every other value is traceable as kind·1000 + item·100 + prop·10 + period.
            return kind * 1000 + item * 100 + prop * 10 + period;
        }

        [Fact]
        public void OutputBinaryReaderReadsValuesAndMaxMin()
        {
            // SWMM 5 .out layout as the reader reads it: 1 subcatchment, 2 nodes, 1 link, no pollutants, 3 periods
            string path = TempFile("model.out");
            // Each period holds 6 values per subcatchment, 6 per node and 5 per link.
            int[] counts = { 1, 2, 1 };
            int[] props = { 6, 6, 5 };
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // The last four integers are the counts of subcatchments, nodes, links and
                // pollutants: 1, 2, 1 and 0.
                foreach (int v in new[] { 516114522, 50006, 0, 1, 2, 1, 0 }) w.Write(v);
                // Section offsets are captured as each section starts, so the trailer can point to
                // the ID, property and output sections.
                int idStart = (int)w.BaseStream.Position;
                foreach (string id in new[] { "S1", "N1", "N2", "L1" })
                {
                    // Each ID is its length as an int followed by its characters, one byte each
                    // since they are ASCII.
                    w.Write(id.Length);
                    w.Write(id.ToCharArray());
                }
                int propStart = (int)w.BaseStream.Position;
                // Start date 40000, then 300, the same step in seconds by which each period's date
                // advances below.
                w.Write(40000.0);
                w.Write(300);
                int outStart = (int)w.BaseStream.Position;
                for (int t = 0; t < 3; t++)
                {
                    // Each period is one double date followed by 6 + 2×6 + 5 = 23 object floats
                    // and 14 system floats: 8 + 37×4 = 156 bytes.
                    w.Write(40000.0 + t * 300 / 86400.0);
                    for (int kind = 1; kind <= 3; kind++)
                        for (int item = 0; item < counts[kind - 1]; item++)
                            for (int prop = 0; prop < props[kind - 1]; prop++)
                                w.Write(OutValue(kind, item, prop, t));
                    for (int prop = 0; prop < 14; prop++) w.Write(OutValue(4, 0, prop, t));
                }
                // The trailer holds the three offsets, period count 3, a zero and the first header
                // integer again.
                foreach (int v in new[] { idStart, propStart, outStart, 3, 0, 516114522 }) w.Write(v);
            }

            OutputBinaryReader reader = new OutputBinaryReader(path);
            Assert.Equal(BINARY_FILE_STATUS.SUCCESS, reader.BinaryFileStatus);
            Assert.Equal(3, reader.NumPeriods);
            Assert.Equal(40000.0, reader.StartDate);
            float value, max, min;
            Assert.True(reader.GetSWMMNodeResult("N2", NODE_OUT_PROPS.TOTAL_INFLOW, 2, out value));
            // 2142 is OutValue(2, 1, 4, 2), so TOTAL_INFLOW is read from N2's fifth slot.
            Assert.Equal(2142f, value);
            Assert.True(reader.GetSWMMLinkResult("L1", LINK_OUT_PROPS.FLOW_VELOCITY, 1, out value));
            // 3021 is OutValue(3, 0, 2, 1), and 1040 below is OutValue(1, 0, 4, 0).
            Assert.Equal(3021f, value);
            Assert.True(reader.GetSWMMSubcatchResult("S1", SUBCATCH_OUT_PROPS.GW_RATE, 0, out value));
            Assert.Equal(1040f, value);
            // An unknown ID makes the lookup return false.
            Assert.False(reader.GetSWMMNodeResult("N9", NODE_OUT_PROPS.WATER_DEPTH, 0, out value));
            // The system result needs no ID; 4012 is OutValue(4, 0, 1, 2).
            Assert.True(reader.GetSWMMSystemResult("", SYS_OUT_PROPS.RAINFALL, 2, out value));
            Assert.Equal(4012f, value);

            // all positive, all negative: the searches start from the float extremes
            reader.GetMaxMinNodeData("N1", NODE_OUT_PROPS.WATER_DEPTH, out max, out min);
            Assert.Equal(new[] { 7f, 3f }, new[] { max, min });
            // L1's flows −2, −5, −1 give a maximum of −1. A maximum seeded at 0 would have stayed
            // at 0.
            reader.GetMaxMinLinkData("L1", LINK_OUT_PROPS.FLOW_RATE, out max, out min);
            Assert.Equal(new[] { -1f, -5f }, new[] { max, min });
            reader.GetMaxMinSubcatchData("S1", SUBCATCH_OUT_PROPS.RUNOFF_RATE, out max, out min);
            Assert.Equal(new[] { 4f, 1f }, new[] { max, min });
            // At period 1, N1 is at 3 and N2 at 2.
            reader.GetMaxMinNodeDataForPeriod(1, NODE_OUT_PROPS.WATER_DEPTH, out max, out min);
            Assert.Equal(new[] { 3f, 2f }, new[] { max, min });
            // The per-node maxima are 7 for N1 and 2 for N2. With one link, both link results
            // equal its maximum of −1.
            reader.GetNodeMaxMinOfMax(NODE_OUT_PROPS.WATER_DEPTH, out max, out min);
            Assert.Equal(new[] { 7f, 2f }, new[] { max, min });
            reader.GetLinkMaxMinOfMax(LINK_OUT_PROPS.FLOW_RATE, out max, out min);
            Assert.Equal(new[] { -1f, -1f }, new[] { max, min });
        }

        [Fact]
        public void UnitHydrographTextFilesKeepEveryRow()
        {
            string duh = TempFile("duh.txt");
            // A leading blank line comes first, then the UDPRF line whose number becomes
            // PeakRateFactor, then tab-separated two-column rows. All five rows must be read.
            File.WriteAllText(duh, "\nUDPRF 484\n0\t0\n0.5\t0.6\n1\t1\n1.5\t0.5\n2\t0.1\n");
            DUHGraph graph = new DUHGraph();
            graph.ImportUnitHydrographData(ref graph, duh);
            Assert.Equal(484.0, graph.PeakRateFactor);
            Assert.Equal(new[] { 0, 0.5, 1, 1.5, 2 }, graph.DHPoints.Select(p => p.APoint));
            Assert.Equal(0.1, graph.DHPoints.Last().BPoint);
            // a file the product saved (space-separated columns) reads again
            DUHGraph saved = new DUHGraph { PeakRateFactor = 350 };
            saved.DHPoints.Add(new DH_POINTS { APoint = 1, BPoint = 1 });
            saved.SaveUnitHydrographData(saved, duh = TempFile("saved.txt"));
            graph = new DUHGraph();
            graph.ImportUnitHydrographData(ref graph, duh);
            Assert.Equal(new[] { 350.0, 1, 1, 0, 0 }, new[] { graph.PeakRateFactor, graph.DHPoints.Single().APoint, graph.DHPoints.Single().BPoint, graph.DHPoints.Single().CPoint, graph.DHPoints.Single().DPoint });

            string uh = TempFile("uh.txt");
            CCSCurve curve = new CCSCurve();
            // Six points with x = 0 to 5 and y = x × 0.25, so the last y is 1.25.
            for (int x = 0; x <= 5; x++) curve.CurveData.Add(new Point3d(x, x * 0.25, 0));
            curve.SaveUserDefinedUHData(curve, uh);
            VertexIterator read = new VertexIterator();
            // The points are read into the VertexIterator passed by ref, not into the curve.
            curve.ImportUserDefinedUHData(ref read, uh);
            Assert.Equal(new[] { 0.0, 1, 2, 3, 4, 5 }, read.Select(p => p.XCoor));
            Assert.Equal(1.25, read.Last().YCoor);
            // The copy constructor keeps all six points.
            Assert.Equal(6, new CCSCurve(curve).CurveData.Count);
        }

        [Fact]
        public void UKPointRainfallGridValues()
        {
            string grid = TempFile("m6.asc");
            // A 3 × 2 grid with its lower-left corner at (100000, 200000) and 1000-unit cells.
            // Rows run top to bottom, so y 201000–202000 holds 1 2 3 and y 200000–201000 holds 4,
            // 5 and NODATA.
            File.WriteAllText(grid, "ncols 3\nnrows 2\nxllcorner 100000\nyllcorner 200000\ncellsize 1000\nNODATA_value -9999\n1 2 3\n4 5 -9999\n");
            // the M6 grid named twice shares the handle of its first naming; WR and RR are blank
            Assert.Equal(1, UKPRLink.Load(grid, "", grid, ""));
            // (101500, 201500) lies in column 1 of the top row, value 2.
            Assert.Equal(2.0, UKPRLink.GetAt(0, 101500, 201500));
            // Index 2 reads the same grid, and (100500, 200500) lies in column 0 of the bottom
            // row, value 4.
            Assert.Equal(4.0, UKPRLink.GetAt(2, 100500, 200500));
            // The NODATA cell, the blank index 1 and a point west of the grid each yield 0.
            Assert.Equal(0.0, UKPRLink.GetAt(0, 102500, 200500));
            Assert.Equal(0.0, UKPRLink.GetAt(1, 100500, 200500));
            Assert.Equal(0.0, UKPRLink.GetAt(0, 99000, 200500));
        }
    }
}
