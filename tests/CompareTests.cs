/*
 * Tests CompareSSADoc, which diffs a previous and a current model and records each added, deleted
 * or modified element as a ChangedData row. It compares in-memory documents and also .spf files
 * written by SpfAccess, in elevation and in depth mode. Model builds a new, identical network on
 * each call, so two calls give equal documents and each test then edits one of them. Rows are
 * turned into strings and sorted, so the order of the collections does not matter. ListUpdatedData
 * and GetReport hold nothing until Compare has run.
 */
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Compare;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class CompareTests
    {
        // J1 -P1-> O1, weir W1 from J1 to O1, subbasins S1 and S2; each call builds new objects
        private static SSADocument Model()
        {
            SSADocument doc = new SSADocument();
            Junction j1 = new Junction { Label = "J1", EntityHandle = 1, NodeType = NODE_TYPE.JUNCTION, InvertElevation = 100, RimElevation = 110, InsertPoint = new Point3d(0, 0, 0) };
            Outfall o1 = new Outfall { Label = "O1", EntityHandle = 2, InvertElevation = 90, InsertPoint = new Point3d(100, 0, 0) };
            doc.Nodes.Add(j1);
            doc.Nodes.Add(o1);
            doc.Links.Add(Pipe("P1", 3, j1, o1));
            Weir w1 = new Weir { Label = "W1", EntityHandle = 4, FromNode = j1, ToNode = o1, CrestInvertElevation = 105 };
            doc.ControlNodes.Add(w1);
            doc.Areas.Add(new Subbasin { Label = "S1", EntityHandle = 5 });
            doc.Areas.Add(new Subbasin { Label = "S2", EntityHandle = 6 });
            return doc;
        }

        /// <summary>
        /// Every pipe gets the same circular shape, so two pipes with the same label differ only in
        /// what a test changes.
        /// </summary>
        private static Pipe Pipe(string label, long handle, Node from, Node to)
        {
            Pipe p = new Pipe { Label = label, EntityHandle = handle, FromNode = from, ToNode = to };
            p.SetShape(PIPE_SHAPE_TYPE.CIRCULAR, 1.0);
            return p;
        }

        [Fact]
        public void ComparesTwoDocumentsAndReportsTheChanges()
        {
            SSADocument prev = Model();
            SSADocument curr = Model();
            // Moving J1 and lowering its invert each give their own MODIFIED row, with attribute 4
            // and attribute 0.
            Node j1 = curr.Nodes.First(n => n.Label == "J1");
            j1.InsertPoint = new Point3d(10, 20, 0);
            j1.InvertElevation = 102;
            // P2 exists only in curr, so it shows as ADDED. Removing S2 from curr makes it
            // DELETED. Both rows have attribute -1 and empty values.
            curr.Links.Add(Pipe("P2", 7, j1, curr.Nodes.First(n => n.Label == "O1")));
            curr.Areas.Remove(curr.Areas.First(a => a.Label == "S2"));
            ((Weir)curr.ControlNodes.First()).CrestInvertElevation = 106;

            CompareSSADoc cmp = new CompareSSADoc();
            // COMPARE mode is given explicitly; the rows below are what this mode produces for
            // these edits.
            cmp.Compare(prev, curr, COMPARE_MODE.COMPARE);

            // A row reads status, entity type, label, attribute number, then old|new. A point
            // value is formatted as "x, y, z".
            var got = cmp.ListUpdatedData.Select(c => c.Status + " " + c.EntityType + " " + c.EntityLabel + " " + c.AttributeType + " " + c.InitialValue + "|" + c.FinalValue).OrderBy(s => s).ToList();
            Assert.Equal(new[]
            {
                "ADDED CONVEYANCE_LINK P2 -1 |",
                "DELETED SUBBASIN S2 -1 |",
                "MODIFIED JUNCTION J1 0 100|102",
                "MODIFIED JUNCTION J1 4 0, 0, 0|10, 20, 0",
                "MODIFIED WEIR W1 3 105|106",
            }, got);

            // The text from GetReport must match, character for character, the file that
            // WriteReport writes.
            string report = cmp.GetReport();
            string path = Path.GetTempFileName();
            cmp.WriteReport(path);
            Assert.Equal(report, File.ReadAllText(path));
            File.Delete(path);
            // The dot in "Conveyance.Link" matches any single character, so the regex does not
            // depend on the separator the report uses there.
            Assert.Matches(@"\[ADDED ELEMENTS\]\nConveyance.Link +P2 +added", report);
            Assert.Matches(@"\[DELETED ELEMENTS\]\nSubbasin +S2 +deleted", report);
            Assert.Matches(@"J1 +, Invert Elevation +, 100 +, 102", report);
            Assert.Matches(@"J1 +, Insertion Point +, 0, 0, 0 +, 10, 20, 0", report);
            Assert.Matches(@"\[WEIR\][^\[]*W1 +, Crest Elevation +, 105 +, 106", report);
        }

        [Fact]
        public void OldDivertedLinkIsReadFromThePreviousDocument()
        {
            SSADocument prev = Model(), curr = Model();
            // D1 diverts to P1 (handle 3) before and to P2 after; handle 3 is renamed P9 in the existing document
            curr.Links.First().Label = "P9";
            // P2 is added before D1 and I1, so Nodes.Last() is still O1 at this point.
            curr.Links.Add(Pipe("P2", 7, curr.Nodes.First(), curr.Nodes.Last()));
            // D1 keeps handle 9 in both documents, so it is compared as one element with a changed
            // diverted-link handle, not as a deletion plus an addition.
            prev.Nodes.Add(new FlowDiversion { Label = "D1", EntityHandle = 9, NodeType = NODE_TYPE.FLOW_DIVERSION, DivertedLinkHandle = 3 });
            curr.Nodes.Add(new FlowDiversion { Label = "D1", EntityHandle = 9, NodeType = NODE_TYPE.FLOW_DIVERSION, DivertedLinkHandle = 7 });
            // I1's upstream roadway link is P1 before and a handle no link has after (threw NullReferenceException)
            prev.Nodes.Add(new Inlet { Label = "I1", EntityHandle = 10, NodeType = NODE_TYPE.INLET, UpStreamRoadwayLinkHandle = { 3 } });
            // Handle 77 belongs to no link in curr.
            curr.Nodes.Add(new Inlet { Label = "I1", EntityHandle = 10, NodeType = NODE_TYPE.INLET, UpStreamRoadwayLinkHandle = { 77 } });

            CompareSSADoc cmp = new CompareSSADoc();
            // Before Compare runs, the report is an empty string.
            Assert.Equal(string.Empty, cmp.GetReport());
            cmp.Compare(prev, curr, COMPARE_MODE.COMPARE);
            ChangedData div = cmp.ListUpdatedData.Single(c => c.EntityLabel == "D1");
            Assert.Equal((short)FLOW_DIVERSION_ATTRIBUTES.DIVERTED_LINK, div.AttributeType);
            // The old value is P1, handle 3's label in prev, even though the same handle is
            // labelled P9 in curr.
            Assert.Equal("P1", div.InitialValue);
            Assert.Equal("P2", div.FinalValue);
            ChangedData roadway = cmp.ListUpdatedData.Single(c => c.EntityLabel == "I1");
            Assert.Equal((short)INLET_ATTRIBUTES.UPSTREAM_ROADWAY_LINK, roadway.AttributeType);
            // No link has handle 77, so the final value is empty.
            Assert.Equal("P1|", roadway.InitialValue + "|" + roadway.FinalValue);
        }

        [Fact]
        public void DepthModeComparesDepthsAndOffsets()
        {
            // The trailing "/" lets the file names below be joined by plain concatenation.
            string dir = Path.Combine(Path.GetTempPath(), "cmpdepth-" + System.Guid.NewGuid().ToString("N")) + "/";
            SSADocument prev = Model(), curr = Model();
            foreach (SSADocument doc in new[] { prev, curr })
                doc.Nodes.Add(new StorageNode { Label = "ST1", EntityHandle = 8, NodeType = NODE_TYPE.STORAGE, InvertElevation = 90, RimElevation = doc == prev ? 100 : 104, InsertPoint = new Point3d(50, 50, 0) });
            // With rim 110, raising J1's invert from 100 to 102 turns its depth from 10 to 8.
            curr.Nodes.First(n => n.Label == "J1").InvertElevation = 102;
            Directory.CreateDirectory(dir);
            new SpfAccess().WriteSpfFile(prev, dir + "prev.spf", dir + "t1");
            new SpfAccess().WriteSpfFile(curr, dir + "curr.spf", dir + "t2");

            CompareSSADoc cmp = new CompareSSADoc();
            // Both .spf files are read from disk and compared in DEPTH mode, with dir + "cmp" as
            // the third argument.
            Assert.True(cmp.Compare(dir + "prev.spf", dir + "curr.spf", dir + "cmp", PROJECT_MODE.DEPTH));
            // As J1's invert goes from 100 to 102, P1's offset moves from -100 to -102 and W1's
            // crest offset (crest 105 minus invert) goes from 5 to 3. J1's raw invert change is
            // still listed as attribute 0.
            Assert.Equal(new[]
            {
                "CONVEYANCE_LINK P1 4 -100|-102", // LINKS_ATTRIBUTES.INLET_INVERT_OFFSET
                "JUNCTION J1 0 100|102",
                "JUNCTION J1 2 10|8",
                "STORAGE ST1 2 10|14", // STORAGE_ATTRIBUTES.MAX_DEPTH
                "WEIR W1 4 5|3", // WEIR_ATTRIBUTES.CREST_INLET_OFFSET
            }, cmp.ListUpdatedData.Select(c => c.EntityType + " " + c.EntityLabel + " " + c.AttributeType + " " + c.InitialValue + "|" + c.FinalValue).OrderBy(s => s));
        }

        [Fact]
        public void ComparesTwoSpfFiles()
        {
            string dir = TestFiles.TempDir() + "/";
            SSADocument curr = Model();
            curr.Nodes.First(n => n.Label == "J1").InvertElevation = 102;
            // A new Model() stands for prev, unedited.
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new SpfAccess().WriteSpfFile(Model(), dir + "prev.spf", dir + "t1"));
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new SpfAccess().WriteSpfFile(curr, dir + "curr.spf", dir + "t2"));

            CompareSSADoc cmp = new CompareSSADoc();
            // In ELEVATION mode the one invert edit gives exactly one row.
            Assert.True(cmp.Compare(dir + "prev.spf", dir + "curr.spf", dir + "cmp/", PROJECT_MODE.ELEVATION));
            Assert.Equal(new[] { "MODIFIED JUNCTION J1 0 100|102" }, cmp.ListUpdatedData.Select(c => c.Status + " " + c.EntityType + " " + c.EntityLabel + " " + c.AttributeType + " " + c.InitialValue + "|" + c.FinalValue));
            // When the current file is missing, Compare returns false.
            Assert.False(new CompareSSADoc().Compare(dir + "prev.spf", dir + "none.spf", dir + "cmp/", PROJECT_MODE.ELEVATION));
            File.WriteAllText(dir + "bad.spf", "not a zip"); // mended: a file that can't be read is no longer compared as empty
            Assert.False(new CompareSSADoc().Compare(dir + "prev.spf", dir + "bad.spf", dir + "cmp/", PROJECT_MODE.ELEVATION));
        }
    }
}
