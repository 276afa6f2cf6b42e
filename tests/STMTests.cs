/*
 * Builds a three-line storm sewer file as text, imports it into an SSADocument through STMInterop,
 * and checks the nodes, pipes, subbasin and IDF data that result, along with the element counts
 * the import log gains. A second test imports the file, exports it with STMExport and imports the
 * export again, comparing line by line in both US and SI units. A third test reads an .inp model
 * with a weir, exports it and reimports it. Each test works in its own folder from
 * TestFiles.TempDir and calls XMLMappingTests.ShippedMappingFile("Civil") before importing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.STMInterop;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    /// <summary>The STM tests write the mapping file's registry value, which Mono's registry can't take from two threads: they run alone.</summary>
    [CollectionDefinition("STM", DisableParallelization = true)]
    public class STMCollection { }

    /// <summary>
    /// Putting this class in the "STM" collection defined above runs its tests one at a time.
    /// </summary>
    [Collection("STM")]
    public class STMTests
    {
        // one line of a Hydraflow Storm Sewers .stm file: line 1 ends at the outfall, 2 and 3 run into line 1
        private static void AppendLine(StringBuilder sb, int no, int down, double xUp, double area, int juncType, string node, string p)
        {
            // Every row is a quoted tag, a comma and the raw value, so t("Line No. =", "2") writes
            // "Line No. =",2. String values such as the line ID carry their own quotes.
            Action<string, string> t = (tag, v) => sb.AppendLine("\"" + tag + "\"," + v);
            t("Line No. =", no.ToString()); t("Line ID =", "\"" + p + "Pipe-" + no + "\""); t("Downstream Line No. =", down.ToString());
            // Each line runs 100 units along the x axis and ends at xUp: for xUp 200 the
            // downstream end is 100,0 and the upstream end 200,0, which matches the length of 100
            // written below.
            t("X,Y Coord Dn =", (xUp - 100) + ",0"); t("X,Y Coord Up =", xUp + ",0"); t("Known Q =", "0");
            t("Sub Drainage Area 1 =", "0"); t("Sub Drainage Area 2 =", "0"); t("Sub Drainage Area 3 =", "0");
            t("Drainage Area =", area.ToString()); t("Runoff Coeff. =", "0.5"); t("Inlet Time =", "10");
            t("Line Length =", "100"); t("Invert Elev Dn =", (90 + no).ToString()); t("Invert Elev Up =", (91 + no).ToString());
            t("Rise =", "1.5"); t("Span =", "1.5"); t("No. Barrels =", "1"); t("N-Value =", "0.013"); t("Line Type =", "Cir");
            t("Ground / Rim Elev Up =", (100 + no).ToString()); t("Junction Type =", juncType.ToString()); t("Inlet ID =", p + node);
            t("Downstream Inlet No. =", "0"); t("Inlet Length =", "5"); t("Inlet throat height =", "6"); t("Grate Width =", "2");
            t("Grate Length =", "2"); t("Known Capacity =", "0"); t("Gutter Width =", "2"); t("Gutter Slope =", "0.01");
            t("Inlet Cross Slope Sw =", "0.05"); t("Inlet Cross Slope Sx =", "0.02"); t("Inlet Sag =", "1"); t("Local Inlet Depression =", "2");
            t("Gutter N-Value =", "0.016"); t("Structure Length =", "4"); t("Structure Width =", "4");
            if (juncType == 1)
            {
                // TR-55 flow paths (36 rows, shallow flow A: 4 % paved) and the line the block's reader takes with it
                sb.AppendLine("\"TR55\"");
                // Row index 5 holds the slope 4 and index 6 the surface "Paved"; the other 34 rows
                // are 0.1.
                for (int i = 0; i < 36; i++) sb.AppendLine(i == 5 ? "4" : i == 6 ? "\"Paved\"" : "0.1");
                sb.AppendLine("\"HGL Down =\",0");
            }
            // The dashed row closes each line record.
            sb.AppendLine("\"---------------------------------------\"");
        }

        // p: prefix of the line and node names (the import log keeps its entries by name across imports)
        internal static string WriteStm(string dir, string p = "", bool si = false)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("\"Hydraflow Storm Sewers 2008\"");
            sb.AppendLine("\"Project Name =\",\"Test\"");
            // The flag written here decides the unit system: the round-trip test expects METRIC
            // for #TRUE# and US for #FALSE#.
            sb.AppendLine("\"SI Units?\"," + (si ? "#TRUE#" : "#FALSE#"));
            // The header's count of 3 matches the three AppendLine calls below.
            sb.AppendLine("\"Total No. Lines =\",3");
            sb.AppendLine("\"Return Period Index =\",10");
            AppendLine(sb, 1, 0, 100, 0, 0, "MH-1", p);
            AppendLine(sb, 2, 1, 200, 2.5, 1, "Inlet-2", p);
            AppendLine(sb, 3, 1, 300, 0, 0, "MH-3", p);
            // FHA IDF block: B, D and E for the 8 return periods, then 8 rows of curve data
            sb.AppendLine("\"FHA\"");
            // The eighth value, 75, is the one the import test reads back as the B value of return
            // period 100.
            sb.AppendLine("40,45,50,55,60,65,70,75");
            sb.AppendLine("8,8,8,8,8,8,8,8");
            sb.AppendLine("0.8,0.8,0.8,0.8,0.8,0.8,0.8,0.8");
            // Row i holds 5i, 4i, 3i and 2i, so row 8 is 40,32,24,16, the curve the import test
            // expects for return period 100.
            for (int i = 1; i <= 8; i++) sb.AppendLine(string.Join(",", new[] { 5 * i, 4 * i, 3 * i, 2 * i }));
            sb.AppendLine("\"End\"");
            // The file name is fixed, so a second call in the same folder overwrites the earlier
            // file.
            string path = Path.Combine(dir, "test.stm");
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        private static SSADocument NewDoc(string dir)
        {
            SSADocument doc = new SSADocument();
            doc.DocTempPath = dir + Path.DirectorySeparatorChar; // the importer keeps its copy of the .stm there
            return doc;
        }

        [Fact]
        public void ImportStmFileGivesNodesPipesSubbasinAndIdfAndLogCountsThem()
        {
            string dir = TestFiles.TempDir();
            SSADocument doc = NewDoc(dir);
            XMLMappingTests.ShippedMappingFile("Civil");
            // the log's lists are static (one import per host run): count what this import adds
            SSADocument baseline = NewDoc(dir);
            // The baseline holds just one outfall, and writing its log first gives the counts that
            // the assertions at the end subtract.
            baseline.Nodes.Add(new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall());
            STMInteropLog.WriteLogFile(baseline, "test.stm", dir);
            Dictionary<string, int> before = LogCounts(dir);
            Assert.True(new STMInterop().ImportSTMFile(WriteStm(dir), doc, false));

            Assert.Equal(new[] { "Pipe-1", "Pipe-2", "Pipe-3" }, doc.Links.Select(l => l.Label).OrderBy(s => s));
            Assert.Contains(doc.Nodes, n => n.Label == "MH-1" && n.NodeType == Autodesk.SOLLETRO.Data.NODE_TYPE.JUNCTION);
            Assert.Contains(doc.Nodes, n => n.Label == "Inlet-2" && n.NodeType == Autodesk.SOLLETRO.Data.NODE_TYPE.INLET);
            Assert.Contains(doc.Nodes, n => n.NodeType == Autodesk.SOLLETRO.Data.NODE_TYPE.OUTFALL);
            Assert.Equal(100.0 + 1, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.SSANode)doc.Nodes.First(n => n.Label == "MH-1")).RimElevation);
            Assert.Single(doc.Areas);
            Assert.Equal(2.5, ((Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin)doc.Areas.First()).AreaMeasured);
            // The B, D, E block written by WriteStm imports as curve type IDEDATA.
            Assert.Equal(IDF_CURVE_TYPE.IDEDATA, doc.ProjectOptions.IDFCurveType);
            Assert.Equal(75.0, doc.IDFCurveData.BDEData[100].B_Value);
            Assert.Equal(new List<double> { 40, 32, 24, 16 }, doc.IDFCurveData.IDFCurveData[100]);

            STMInteropLog.WriteLogFile(doc, "test.stm", dir);
            Dictionary<string, int> after = LogCounts(dir);
            Assert.Equal(new[] { 1, 2, 1, 3 }, new[] { "subbasins", "junctions", "inlets", "channel-pipe" }.Select(k => after[k] - before[k]));
            // The outfall count is checked as written, not as a difference, and must be 1.
            Assert.Equal(1, after["outfalls"]);
        }

        // inlet sizes (ft, in) and TR-55 velocities are US in the file; an SI document gets them in metres
        [Theory, InlineData(false), InlineData(true)]
        public void ExportedStmFileImportsToTheSameLines(bool si)
        {
            string dir = TestFiles.TempDir();
            XMLMappingTests.ShippedMappingFile("Civil");
            SSADocument doc = NewDoc(dir);
            doc.FilePath = Path.Combine(dir, "test.spf");
            Assert.True(new STMInterop().ImportSTMFile(WriteStm(dir, "R", si), doc, false));
            // m turns the file's foot values into metres for the SI run and is 1 for the US run.
            double m = si ? 0.3048 : 1;
            Assert.Equal(si ? UNIT_SYSTEM.METRIC : UNIT_SYSTEM.US, doc.ProjectOptions.UnitSystem);
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet inlet = doc.Nodes.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet>().Single();
            // The throat height of 6 inches is 0.5 ft, hence 0.5 * m. Grate length and gutter
            // width are 2 ft in the file.
            Assert.Equal(0.5 * m, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet)inlet.InletSpecification).CurbProps.OpeningHeight, 6);
            Assert.Equal(2 * m, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet)inlet.InletSpecification).GrateProps.GrateLength, 6);
            Assert.Equal(2 * m, inlet.RoadwayGutterProps.GutterWidth, 6);
            // The expected flow path A velocity is scaled by m like the lengths above.
            Assert.Equal(20.3282 * 0.2 * m, ((Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin)doc.Areas.Single()).SCSTR55toc.ShallowFlowpathA.Velocity, 6);

            // a lone node ahead of the outfall is an empty network: the network still takes the outfall's name
            doc.Nodes.Insert(0, new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Junction { Label = "Lone" });
            // The "out" subfolder doesn't exist in the new temp folder, so the SUCCESS asserts
            // also require the export to create it.
            string exported = Path.Combine(dir, "out", "export.stm");
            STMExport exporter = new STMExport();
            // The first export goes to a sibling path ending in "0". Comparing the two files' text
            // checks that a second call on the same exporter writes the same output.
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, exporter.ExportSTMFile(doc, exported + "0"));
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, exporter.ExportSTMFile(doc, exported)); // the same exporter twice writes the same file
            Assert.Equal(File.ReadAllText(exported + "0"), File.ReadAllText(exported));
            string[] written = File.ReadAllLines(exported);
            Assert.Contains("\"Network Name = \",\"Out-1RPipe-1\"", written);
            Assert.Contains("\"SI Units? = \"," + (si ? "#TRUE#" : "#FALSE#"), written);
            // These rows carry the values WriteStm wrote, such as throat height 6, in both runs,
            // so an SI document is written back in the file's US units.
            foreach (string row in new[] { "Project Name = \",\"Test\"", "Drainage Area = \",2.5", "Inlet throat height = \",6", "Local Inlet Depression = \",2", "Grate Length = \",2", "Inlet Length = \",5" })
                Assert.Contains("\"" + row, written);
            SSADocument again = NewDoc(dir);
            Assert.True(new STMInterop().ImportSTMFile(exported, again, false));

            // Each link becomes one string of label, upstream node label, downstream node type,
            // length, both inverts and roughness. Sorting by label lets the two lists compare
            // position by position.
            Func<SSADocument, IEnumerable<string>> lines = d => d.Links.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink>().OrderBy(l => l.Label)
                .Select(l => string.Join("|", l.Label, l.FromNode.Label, l.ToNode.NodeType, l.PhysicalProps.Length, l.PhysicalProps.InletInvertElevation, l.PhysicalProps.OutletInvertElevation, l.PhysicalProps.ManningRoughness));
            Assert.Equal(lines(doc), lines(again));
            Assert.Equal(doc.IDFCurveData.IDFCurveData[100], again.IDFCurveData.IDFCurveData[100]);
            // The gutter width survives export and reimport in the document's units: 2 ft, or
            // 0.6096 m in the SI run.
            Assert.Equal(2 * m, again.Nodes.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet>().Single().RoadwayGutterProps.GutterWidth, 6);
        }

        // an .inp model: C2 and weir W1 both leave J2 for the outfall (each line was written twice), C1 is a mapped circular part (span 0 in the file)
        [Fact]
        public void InpModelWithWeirExportsEachLineOnceAndKeepsSizes()
        {
            string dir = TestFiles.TempDir();
            XMLMappingTests.ShippedMappingFile("Civil");
            string inp = Path.Combine(dir, "m.inp");
            // C1 runs from J1 to J2, while C2 and weir W1 both run from J2 to OUT1. C1 is circular
            // with diameter 1.5 and a second dimension of 0, and C2 is a closed rectangle 2 by 3.
            File.WriteAllText(inp, "[JUNCTIONS]\nJ1 100 10 0 0 0\nJ2 98 10 0 0 0\n[OUTFALLS]\nOUT1 90 FREE NO\n[CONDUITS]\nC1 J1 J2 400 0.013 0 0 0 0\n"
                + "C2 J2 OUT1 200 0.013 0 0 0 0\n[WEIRS]\nW1 J2 OUT1 TRANSVERSE 4 3.33 NO 0 0\n[XSECTIONS]\nC1 CIRCULAR 1.5 0 0 0 1\nC2 RECT_CLOSED 2 3 0 0 1\n"
                + "W1 RECT_OPEN 2 6 0 0\n[COORDINATES]\nJ1 0 0\nJ2 100 0\nOUT1 200 0\n");
            SSADocument doc = NewDoc(dir);
            Assert.Equal(Autodesk.SOLLETRO.SSA.IO.READ_ERROR_CODES.SUCCESS, new Autodesk.SOLLETRO.SSA.IO.InpAccess().Read(doc, inp));
            doc.FilePath = Path.Combine(dir, "m.spf");
            // A non-default IDF curve type is set here so the reimport can show it survives the
            // round trip.
            doc.ProjectOptions.IDFCurveType = IDF_CURVE_TYPE.IDEQUA2;
            string stm = Path.Combine(dir, "m.stm");
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new STMExport().ExportSTMFile(doc, stm));
            // Each exported line writes one "Line ID" row. Three distinct IDs and a header count
            // of 3 mean C1, C2 and W1 each appear exactly once.
            string[] ids = File.ReadAllLines(stm).Where(l => l.StartsWith("\"Line ID")).ToArray();
            Assert.Equal(3, ids.Length);
            Assert.Equal(ids.Length, ids.Distinct().Count());
            Assert.Contains("\"Total No. Lines = \",3", File.ReadAllLines(stm));

            SSADocument again = NewDoc(dir);
            Assert.True(new STMInterop().ImportSTMFile(stm, again, false));
            double[] c1 = new double[4], c2 = new double[4];
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe p1 = again.Links.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe>().Single(l => l.Label == "C1");
            p1.GetShapeParam(p1.ShapeType, c1);
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe p2 = again.Links.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe>().Single(l => l.Label == "C2");
            p2.GetShapeParam(p2.ShapeType, c2);
            // c1[0] is C1's first shape parameter and c2[1] is C2's second, so C1 keeps its
            // diameter of 1.5 despite the span of 0, and C2 keeps its 3.
            Assert.Equal(new[] { 1.5, 3.0 }, new[] { c1[0], c2[1] });
            Assert.All(again.Nodes.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Junction>(), j => Assert.Equal(0, j.SurchargeDepth));
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir w1 = again.ControlNodes.OfType<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir>().Single();
            // The weir's crest comes back at the invert of its upstream node.
            Assert.Equal(w1.FromNode.InvertElevation, w1.CrestInvertElevation);
            Assert.Equal(IDF_CURVE_TYPE.IDEQUA2, again.ProjectOptions.IDFCurveType);
        }

        // the "Number of X = n" rows of the elements-imported section of StormSTM.log
        private static Dictionary<string, int> LogCounts(string dir)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            // Only rows such as "Number of junctions = 2" are read.
            foreach (string row in File.ReadAllLines(Path.Combine(dir, "StormSTM.log")).Where(l => l.StartsWith("Number of ")))
            {
                // Substring(10) drops the 10 characters of "Number of ". Splitting at '=' then
                // gives "junctions " and " 2", which Trim and int.Parse turn into the key
                // "junctions" and the value 2.
                string[] kv = row.Substring(10).Split('=');
                // When a name appears twice, the first row wins, so the counts come from the
                // earliest part of the log that lists each name.
                if (!counts.ContainsKey(kv[0].Trim())) counts[kv[0].Trim()] = int.Parse(kv[1]);
            }
            return counts;
        }
    }
}
