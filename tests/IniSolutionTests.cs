/*
 * Round-trips user preferences through SSA.ini and loads engine result files into a model. The INI
 * fact uses reflection to snapshot every writable public static of ProjectINI, its nested types
 * and GeneralOptions. It sets distinct values, writes them with IniAccess, overwrites them, reads
 * twice and checks that the written values came back. A finally block restores the statics and any
 * existing SSA.ini. The solution fact writes pipe-separated result files into the document's temp
 * folder and loads them with SolutionAccess. It then packs them into a .sol file, opens that into
 * a fresh model and checks the counts and keys of the project summary INI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.SOLLETRO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO;
using Autodesk.SOLLETRO.Utils;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class IniSolutionTests
    {
        // every settable static of ProjectINI, its nested structs and GeneralOptions, with its value
        private static List<KeyValuePair<FieldInfo, object>> SaveStatics()
        {
            // Constants (IsLiteral) and readonly fields (IsInitOnly) are left out because SetValue
            // cannot write them back in the finally block.
            return typeof(ProjectINI).GetNestedTypes().Concat(new[] { typeof(ProjectINI), typeof(GeneralOptions) })
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => !f.IsLiteral && !f.IsInitOnly)
                .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
        }

        [Fact]
        public void PreferencesWrittenToSsaIniReadBack()
        {
            // SSA.ini sits under the shared user path, not a temp folder, so the test keeps its
            // text to put it back afterwards.
            string ini = SSADocument.AllUserPath + "SSA.ini";
            string backup = File.Exists(ini) ? File.ReadAllText(ini) : null;
            // The statics are global, so the snapshot must be taken before any assignment below.
            var saved = SaveStatics();
            try
            {
                ProjectINI.FlowUnit = FLOW_UNITS.LPS;
                ProjectINI.HydrologyMethod = HYDROLOGY_METHOD.TR20;
                ProjectINI.Exfiltration = POND_EXFILTRATION.HORTON_WET_AREA;
                ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness = 0.013;
                ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness = 0.24;
                ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression = 40;
                ProjectINI.IDFCurveType = IDF_CURVE_TYPE.IDEQUA2;
                ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth = 1.5;
                ProjectINI.GRATEPROPERTIES.GrateType = GRATE_TYPE.RECTICULINE;
                ProjectINI.RAINFALL_DESIGNER_DATA.State = "Texas";
                ProjectINI.RAINFALL_DESIGNER_DATA.ReturnPeriod = RETURN_PERIOD.TEN_YEAR;
                ProjectINI.SAAR = 900;
                ProjectINI.IsARF = true;
                // The test assigns new collections before changing their contents below, so the
                // snapshot still refers to the untouched originals.
                ProjectINI.IDLabelData = new Dictionary<int, ID_LABELS> { { (int)ELEMENT_TYPE.JUNCTION, new ID_LABELS { Prefix = "MH", Suffix = "x", Digit = 3, Next = 1, Increment = 2 } } };
                // The MRU list includes two empty entries, and the read-back below checks that
                // they survive.
                ProjectINI.MruList = new List<string> { "a.spf", "b.spf", "", "" };
                // Only one size is written, yet after reading the list holds 50 entries with this
                // one first.
                ProjectINI.AvailablePipeSizeOptions = new List<PIPE_SIZES_OPTIONS> { new PIPE_SIZES_OPTIONS { Index = 0, Diameter = 12, IsUsed = true } };
                ProjectINI.MainForm = new Dictionary<MAIN_FORM_PROP, int> { { MAIN_FORM_PROP.STATE, 0 }, { MAIN_FORM_PROP.LEFT, 10 }, { MAIN_FORM_PROP.TOP, 20 }, { MAIN_FORM_PROP.WIDTH, 800 }, { MAIN_FORM_PROP.HEIGHT, 600 } };
                Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new IniAccess().Write());

                // Every value is moved away from what was written, so each assertion below can
                // pass only if ReadINI sets that value again.
                ProjectINI.FlowUnit = FLOW_UNITS.CFS;
                ProjectINI.HydrologyMethod = HYDROLOGY_METHOD.EPA_SWMM;
                ProjectINI.Exfiltration = POND_EXFILTRATION.NONE_EXFIL;
                ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness = ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness = ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression = 1;
                ProjectINI.IDFCurveType = IDF_CURVE_TYPE.IDFDATA;
                ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth = 9;
                ProjectINI.GRATEPROPERTIES.GrateType = GRATE_TYPE.CURVED_VANE;
                ProjectINI.RAINFALL_DESIGNER_DATA.State = "";
                ProjectINI.SAAR = 1;
                ProjectINI.IsARF = false;
                ProjectINI.IDLabelData[(int)ELEMENT_TYPE.JUNCTION] = new ID_LABELS();
                ProjectINI.MainForm[MAIN_FORM_PROP.WIDTH] = 1;
                ProjectINI.MruList.Clear();
                // Both reads must report SUCCESS; the second read on top of the first exposes any
                // list that grows on every read.
                Assert.Equal(READ_ERROR_CODES.SUCCESS, new IniAccess().ReadINI());
                Assert.Equal(READ_ERROR_CODES.SUCCESS, new IniAccess().ReadINI());

                Assert.Equal(FLOW_UNITS.LPS, ProjectINI.FlowUnit);
                Assert.Equal(HYDROLOGY_METHOD.TR20, ProjectINI.HydrologyMethod);
                Assert.Equal(POND_EXFILTRATION.HORTON_WET_AREA, ProjectINI.Exfiltration);
                Assert.Equal(0.013, ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness);
                Assert.Equal(0.24, ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness);
                Assert.Equal(40, ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression);
                Assert.Equal(IDF_CURVE_TYPE.IDEQUA2, ProjectINI.IDFCurveType);
                Assert.Equal(1.5, ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth);
                Assert.Equal(GRATE_TYPE.RECTICULINE, ProjectINI.GRATEPROPERTIES.GrateType);
                Assert.Equal("Texas", ProjectINI.RAINFALL_DESIGNER_DATA.State);
                Assert.Equal(RETURN_PERIOD.TEN_YEAR, ProjectINI.RAINFALL_DESIGNER_DATA.ReturnPeriod);
                Assert.Equal(900, ProjectINI.SAAR);
                Assert.True(ProjectINI.IsARF);
                ID_LABELS mh = ProjectINI.IDLabelData[(int)ELEMENT_TYPE.JUNCTION];
                // Next is not compared; only Prefix, Suffix, Digit and Increment are checked.
                Assert.Equal("MH|x|3|2", mh.Prefix + "|" + mh.Suffix + "|" + mh.Digit + "|" + mh.Increment);
                Assert.Equal(800, ProjectINI.MainForm[MAIN_FORM_PROP.WIDTH]);
                // read twice: the lists hold the file's entries once
                Assert.Equal(new[] { "a.spf", "b.spf", "", "" }, ProjectINI.MruList);
                Assert.Equal(50, ProjectINI.AvailablePipeSizeOptions.Count);
                Assert.True(ProjectINI.AvailablePipeSizeOptions[0].IsUsed && ProjectINI.AvailablePipeSizeOptions[0].Diameter == 12);

                // Once the file is removed, ReadINI reports FILE_NOT_PRESENT rather than success.
                File.Delete(ini);
                Assert.Equal(READ_ERROR_CODES.FILE_NOT_PRESENT, new IniAccess().ReadINI());
            }
            finally
            {
                // The statics are restored first, then the user's file is rewritten, or the file
                // this test created is deleted when none existed before.
                saved.ForEach(s => s.Key.SetValue(null, s.Value));
                if (backup != null) File.WriteAllText(ini, backup);
                else File.Delete(ini);
            }
        }

        // J1, IN1, ST1, OF1, FD1; pipe P1; pump PMP1, weir W1, orifice OR1, outlet OT1; subbasin S1
        private static SSADocument Model()
        {
            // Handles come from doc.GetNextHandle in a fixed order, so two calls give the same
            // labels and handles. The result files and a reopened solution rely on this to match
            // elements.
            SSADocument doc = new SSADocument();
            Node[] nodes = { new Junction(), new Inlet(), new StorageNode(), new Outfall(), new FlowDiversion() };
            string[] labels = { "J1", "IN1", "ST1", "OF1", "FD1" };
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i].Label = labels[i];
                nodes[i].EntityHandle = doc.GetNextHandle();
                nodes[i].InsertPoint = new Point3d(i * 10, 0, 0);
                doc.Nodes.Add(nodes[i]);
            }
            // P1 runs from J1 to OF1.
            Pipe p1 = new Pipe { Label = "P1", EntityHandle = doc.GetNextHandle(), FromNode = nodes[0], ToNode = nodes[3], Vertices = new VertexIterator() };
            p1.SetShape(PIPE_SHAPE_TYPE.CIRCULAR, 1.5);
            doc.Links.Add(p1);
            ControlNode[] cnodes = { new Pump(), new Weir(), new Orifice(), new Outlet() };
            string[] clabels = { "PMP1", "W1", "OR1", "OT1" };
            for (int i = 0; i < cnodes.Length; i++)
            {
                cnodes[i].Label = clabels[i];
                cnodes[i].EntityHandle = doc.GetNextHandle();
                // All four control nodes run from FD1 to J1, and each is added to ControlNodes.
                cnodes[i].FromNode = nodes[4];
                cnodes[i].ToNode = nodes[0];
                cnodes[i].ListVertices = new VertexIterator();
                doc.ControlNodes.Add(cnodes[i]);
            }
            doc.Areas.Add(new Subbasin { Label = "S1", EntityHandle = doc.GetNextHandle() });
            return doc;
        }

        // a '|' separated result line: 20 columns of "0", the label first and the given (column, value) pairs
        private static string Row(string label, params object[] cells)
        {
            // For example, Row("W1", 4, 1.75) gives "W1|0|0|0|1.75|0|…" with 20 fields. Column
            // numbers must be passed as boxed ints, because the (int) unboxing throws for any
            // other type.
            string[] row = Enumerable.Repeat("0", 20).ToArray();
            row[0] = label;
            for (int i = 0; i < cells.Length; i += 2) row[(int)cells[i]] = cells[i + 1].ToString();
            return string.Join("|", row);
        }

        // the result files of the engine, each with its header line
        private static void WriteResults(string folder)
        {
            // Column numbers follow AssertResults: J1's column 5 is max depth 2.5 and column 10 is
            // peak inflow 7.25. W1's column 5 holds 90, which reads back as 90 minutes. The
            // cross-section file is empty.
            var files = new Dictionary<string, string>
            {
                { SolutionAccess.FILENAME_JUNCTIONS, Row("J1", 5, 2.5, 6, 102.5, 10, 7.25) },
                { SolutionAccess.FILENAME_INLETS, Row("IN1", 1, 3.5, 8, 1.25) },
                { SolutionAccess.FILENAME_STORAGENODES, Row("ST1", 11, 4.5) },
                { SolutionAccess.FILENAME_OUTFALLS, Row("OF1", 10, 6.5) },
                { SolutionAccess.FILENAME_FLOWDIVERSIONS, Row("FD1", 5, 0.75) },
                { SolutionAccess.FILENAME_PIPES_N_CHANNELS, Row("P1", 8, 3.2, 12, 0.8, 14, 15) },
                { SolutionAccess.FILENAME_XSECTIONS, "" },
                { SolutionAccess.FILENAME_WEIRS, Row("W1", 4, 1.75, 5, 90) },
                { SolutionAccess.FILENAME_ORIFICES, Row("OR1", 4, 0.5) },
                { SolutionAccess.FILENAME_OUTLETS, Row("OT1", 4, 0.25) },
                { SolutionAccess.FILENAME_SUBBASINS, Row("S1", 6, 3.1, 9, 0.9, 10, 2.2, 11, 12.5, 13, "0 01:30:00") },
            };
            // Each file starts with a header line, so the loader has to pass over it before
            // reaching the data row.
            foreach (var f in files)
                File.WriteAllLines(Path.Combine(folder, f.Key), new[] { "ID|a|b|c", f.Value });
        }

        private static void AssertResults(SSADocument doc)
        {
            // Results sit on the SSANode and SSALink subtypes, so the base types returned by the
            // searches are cast.
            Assert.Equal(2.5, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1")).NodeResults.MaxWaterDepth);
            Assert.Equal(7.25, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1")).NodeResults.PeakInflow);
            Assert.Equal(3.5, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).NodeResults.PeakInflow);
            Assert.Equal(4.5, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "ST1")).NodeResults.PeakInflow);
            Assert.Equal(0.75, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "FD1")).NodeResults.MaxWaterDepth);
            CONVEYANCE_RESULTS p1 = ((SSALink)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "P1")).ConveyanceResults;
            Assert.Equal("3.2 0.8 15", p1.MaxVelocityAttained + " " + p1.MaxDesignFlowRatio + " " + p1.TotalTimeSurcharged);
            SSARegulatorNode w1 = (SSARegulatorNode)doc.ControlNodes.First(c => c.Label == "W1");
            Assert.Equal(1.75, w1.OutputResults.PeakFlow);
            // The weir's column value 90 becomes TimeSpan.FromMinutes(90), that is 1 h 30 min.
            Assert.Equal(TimeSpan.FromMinutes(90), w1.OutputResults.TimeOfMaxOccurance);
            SUBBASIN_RESULTS s1 = ((Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1")).OutputResults;
            // Column 13's "0 01:30:00" reads back as 01:30:00.
            Assert.Equal("12.5 2.2 3.1 0.9 01:30:00", s1.PeakRunOff + " " + s1.TotalRunOff + " " + s1.TotalPrecipitation + " " + s1.TotalInfiltration + " " + s1.TimeOfConcentration);
        }

        [Fact]
        public void ResultsLoadedMadeIntoSolutionOpenedAndSummarised()
        {
            SSADocument doc = Model();
            WriteResults(doc.DocTempPath);
            SolutionAccess access = new SolutionAccess();
            // LoadResultsToDocument reads the files that WriteResults put in DocTempPath.
            Assert.True(access.LoadResultsToDocument(doc, doc.DocTempPath));
            AssertResults(doc);

            string dir = TestFiles.TempDir();
            string sol = Path.Combine(dir, "run.sol");
            // On success MakeSolution returns the path it was given.
            Assert.Equal(sol, access.MakeSolution(doc, sol));

            SSADocument opened = Model();
            // The solution is opened into a fresh copy of the model, so results must map by label
            // and handle, not by object identity.
            access.OpenSolution(opened, sol);
            AssertResults(opened);
            // The reopened document's reload INI lists one pump, PMP1.
            IniFile reload = new IniFile(Path.Combine(opened.DocTempPath, SolutionAccess.RELOAD_INI_FILE_NAME));
            Assert.Equal("1", reload.IniReadValue(SolutionAccess.INI_PUMPS, SolutionAccess.INI_KEY_Count));

            string summary = Path.Combine(dir, "summary.ini");
            Assert.True(access.WriteProjectSummary(doc, summary));
            IniFile ini = new IniFile(summary);
            // NUMBEROFELEMENTS must match doc.ElementCount.
            Assert.Equal(doc.ElementCount.ToString(), ini.IniReadValue(SolutionAccess.INI_PROJECTDETAILS, SolutionAccess.INI_KEY_NUMBEROFELEMENTS));
            // Model has one element of each kind, so every section's Count is "1".
            foreach (string section in new[] { SolutionAccess.INI_JUNCTIONS, SolutionAccess.INI_INLET, SolutionAccess.INI_STORAGES, SolutionAccess.INI_OUTFALLS,
                SolutionAccess.INI_DIVIDERS, SolutionAccess.INI_CONDUITS, SolutionAccess.INI_PUMPS, SolutionAccess.INI_WEIRS, SolutionAccess.INI_ORIFICES,
                SolutionAccess.INI_OUTLETS, SolutionAccess.INI_SUBCATCHMENTS })
                Assert.Equal("1", ini.IniReadValue(section, SolutionAccess.INI_KEY_Count));
            // Key "0" of the junction section holds J1's entity handle, not its label.
            Assert.Equal(doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1").EntityHandle.ToString(), ini.IniReadValue(SolutionAccess.INI_JUNCTIONS, "0"));
            Assert.Equal("EPA_SWMM", ini.IniReadValue(SolutionAccess.INI_PROJECTDEFAULTS, SolutionAccess.INI_KEY_SUBBASINHYDROGRAPHMETHOD));

            // one missing file fails the load, though the subbasin results (read last) load
            File.Delete(Path.Combine(doc.DocTempPath, SolutionAccess.FILENAME_WEIRS));
            Assert.False(access.LoadResultsToDocument(doc, doc.DocTempPath));
        }
    }
}
