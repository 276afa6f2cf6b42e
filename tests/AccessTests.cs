using System;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.IO;
using Topobase.Data;
using Topobase.Graphic;
using Xunit;
using static Autodesk.SOLLETRO.Tests.TestFiles;

namespace Autodesk.SOLLETRO.Tests
{
    /// <summary>
    /// Imports from a Topobase database and from an .stm file. Each import writes an .inp and an
    /// .ainp, and the test reads both back into one document.
    /// </summary>
    public class AccessTests
    {
        // manholes 11 and 12 (12 a free outfall), section 21 between them with its line, sub-drain area 31 to 11,
        // outfall 18 (11 to 12) mapped to a weir; only 11 has a NARRATIVE
        private static string TopobaseNetwork()
        {
            // The database is built in memory and registered under a name with a new Guid, so
            // tests never share one.
            Database Db = UUDMTests.Schema();
            UUDMTests.Add(Db, "WW_POINT", 11, new Topobase.Graphic.Point(0, 0), "F_CLASS_ID_ATTR", 1, "NAME_NUMBER", "MH11", "NARRATIVE", "top", "BOTTOM_ELEVATION", 100.0, "DEPTH", 3.0);
            UUDMTests.Add(Db, "WW_POINT", 12, new Topobase.Graphic.Point(100, 0), "F_CLASS_ID_ATTR", 1, "NAME_NUMBER", "MH12", "BOTTOM_ELEVATION", 99.0, "DEPTH", 3.0);
            // The free outfall whose parent is 12 is what makes MH12 an OUTFALL node after the
            // import.
            UUDMTests.Add(Db, "WW_HYD_FREE_OUTFALL", 41, null, "FID_PARENT", 12, "ID_BOUNDARY_CONDITION", 1);
            UUDMTests.Add(Db, "WW_POINT", 18, new Topobase.Graphic.Point(50, 20), "F_CLASS_ID_ATTR", 4, "NAME_NUMBER", "O1", "ID_OUTFALL_TYPE", 1, "BOTTOM_ELEVATION", 100.3);
            UUDMTests.Add(Db, "WW_HYD_OUTFALL", 44, null, "FID_PARENT", 18, "FID_INPUT_MANHOLE", 11, "FID_OUTPUT_MANHOLE", 12);
            UUDMTests.Add(Db, "WW_SECTION", 21, null, "NAME_NUMBER", "S1", "FID_START_MANHOLE", 11, "FID_END_MANHOLE", 12);
            LineString Line = new LineString();
            // The line runs through x = 0, 50 and 100, with the middle point at y = 5. Only the
            // middle point becomes a link vertex; the end points are the manholes.
            foreach (double x in new[] { 0.0, 50, 100 }) Line.Add(new LinePoint(x, x == 50 ? 5 : 0, 0.0));
            UUDMTests.Add(Db, "WW_LINE", 51, Line, "F_CLASS_ID_ATTR", 6, "FID_ATTR", 21);
            Polygon Area = new Polygon();
            foreach (double[] p in new[] { new[] { 0.0, 0 }, new[] { 100.0, 0 }, new[] { 100.0, 100 } }) Area.Add(new Topobase.Graphic.Point(p[0], p[1]));
            UUDMTests.Add(Db, "WW_SUB_DRAIN_AREA", 31, Area, "NAME_NUMBER", "A1", "FID_MANHOLE", 11);
            string Name = "access-" + Guid.NewGuid() + ".sqlite";
            Database.Register(Name, Db);
            return Name;
        }

        // the .inp and then the .ainp into a new document
        private static SSADocument ReadBack(string inp, string ainp)
        {
            // Both reads must return SUCCESS, or the test stops here.
            SSADocument doc = new SSADocument();
            Assert.Equal(READ_ERROR_CODES.SUCCESS, new InpAccess().Read(doc, inp));
            Assert.Equal(READ_ERROR_CODES.SUCCESS, new AINPAccess().Read(doc, ainp));
            return doc;
        }

        [Fact]
        public void TopobaseImportWritesInpAndAinp()
        {
            // The mapping file has to be in place before the import, which maps through it.
            XMLMappingTests.ShippedMappingFile("IPRM");
            string dir = TempDir(), inp = Path.Combine(dir, "tb.inp"), ainp = Path.Combine(dir, "tb.ainp");
            Assert.Equal((int)WRITE_ERROR_CODES.SUCCESS, new TopobaseAccess().ImportTopobaseData("SQLite", TopobaseNetwork(), "", "", -1, "", ainp, inp, IntPtr.Zero));

            SSADocument doc = ReadBack(inp, ainp);
            // Each imported label is the name followed by the feature id in braces: MH11 with id
            // 11 gives "MH11{11}".
            Assert.Equal(new[] { "MH11{11}", "MH12{12}" }, doc.Nodes.Select(n => n.Label).OrderBy(l => l));
            Assert.Equal("top", doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "MH11{11}").Description);
            Assert.Equal(NODE_TYPE.OUTFALL, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "MH12{12}").NodeType);
            Assert.Equal("S1{21}", doc.Links.Single().Label);
            Assert.Equal(new[] { 50.0 }, doc.Links.Single().Vertices.Select(v => v.XCoor));
            Assert.Equal("A1{31}", doc.Areas.Single().Label);
            Weir weir = Assert.IsType<Weir>(doc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, "O1{18}")); // the mapping's weir, its shape with its type
            Assert.Equal(WEIR_TYPE.TRANSVERSE, weir.Type);
            Assert.IsType<Autodesk.SOLLETRO.SSA.Data.Shapes.Rectangular>(weir.ShapeProps);
            Assert.Equal(100.3, weir.CrestInvertElevation, 6); // the crest at the outfall's bottom, 0.3 above MH11

            // An unsupported provider with a bogus data source gives INVALID_INPUT instead of an
            // exception.
            Assert.Equal((int)IMPORT_STATUS.INVALID_INPUT, new TopobaseAccess().ImportTopobaseData("Access", "x", "", "", -1, "", ainp, inp, IntPtr.Zero));
        }

        [Fact]
        public void StmImportWritesInpAndAinpAndExportFromSpfWritesStm()
        {
            string dir = TempDir(), inp = Path.Combine(dir, "stm.inp"), ainp = Path.Combine(dir, "stm.ainp");
            XMLMappingTests.ShippedMappingFile("Civil");
            // the .stm file of STMTests (three lines: junction, inlet with a subbasin, junction) with an empty IDF block:
            // the .ainp writer hands IDF values to the Jet database (not under Mono)
            string stm = STMTests.WriteStm(dir, "A", false);
            // with the inlet mapped to the shipped part that has a capture curve (its look-up by label threw)
            File.WriteAllText(stm, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(stm), "(?<=\"FHA\"\\s+)[^\"]*", "").Replace("AInlet-2", "AInlet-2\n\"Junction Part ID =\",\"Curb Inlet\""));
            // The final false runs a plain import; true, further down, updates an existing project
            // instead.
            Assert.Equal((int)WRITE_ERROR_CODES.SUCCESS, new StmAccess().ImportSTMFile(stm, "site.dwg", ainp, inp, false));

            SSADocument doc = ReadBack(inp, ainp);
            Assert.Equal(new[] { "APipe-1", "APipe-2", "APipe-3" }, doc.Links.Select(l => l.Label).OrderBy(l => l));
            Assert.Equal(NODE_TYPE.INLET, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "AInlet-2").NodeType);
            Assert.Single(doc.Areas);
            Assert.NotNull(doc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "Curb\u00A0Inlet\u00A0Capture")); // the mapping's capture curve, its spaces non-breaking
            Assert.True(File.Exists(Path.Combine(dir, "StormSTM.log")));

            // export: the .spf of that document to .stm, which imports to the same lines
            string spf = Path.Combine(dir, "STM_Project.spf"), exported = Path.Combine(dir, "out.stm");
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new SpfAccess().WriteSpfFile(doc, spf, Path.Combine(dir, "tmp")));
            // The exported .stm must import again with the same link labels.
            Assert.True(new StmAccess().ExportSTMFile(spf, exported, string.Empty));
            SSADocument again = new SSADocument();
            Assert.True(new StmAccess().ImportSTMFile(exported, again, false));
            Assert.Equal(doc.Links.Select(l => l.Label).OrderBy(l => l), again.Links.Select(l => l.Label).OrderBy(l => l));

            // update: the project STM_Project.spf next to the .ainp is read and the .stm lines update its elements
            Assert.Equal((int)WRITE_ERROR_CODES.SUCCESS, new StmAccess().ImportSTMFile(stm, "", ainp, inp, true));
            Assert.Equal(doc.Links.Select(l => l.Label).OrderBy(l => l), ReadBack(inp, ainp).Links.Select(l => l.Label).OrderBy(l => l));
            // Once the .spf is deleted, the next update has no project to read.
            File.Delete(spf);

            // no STM_Project.spf next to the .ainp to update, no .stm file, no .spf file
            Assert.Equal((int)IMPORT_STATUS.INVALID_INPUT, new StmAccess().ImportSTMFile(stm, "", ainp, inp, true));
            Assert.Equal((int)IMPORT_STATUS.INVALID_INPUT, new StmAccess().ImportSTMFile(Path.Combine(dir, "none.stm"), "", ainp, inp, false));
            Assert.False(new StmAccess().ExportSTMFile(Path.Combine(dir, "none.spf"), exported, string.Empty));
        }
    }
}
