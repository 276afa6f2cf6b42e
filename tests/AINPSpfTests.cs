/*
 * Round-trips a hydrology and hydraulics model through the .ainp writer and reader, and through
 * the .spf package, then checks that the values survive. Skeleton builds the bare elements, and
 * Model and UKModel add options and per-element data on top of it. RoundTrip writes a model and
 * reads the file into a fresh skeleton that holds the same nodes, links, areas and curves. It then
 * writes that document again and compares both files section by section through Sections. The
 * tests then check typed values on the read-back elements and the error codes for a missing file,
 * a non-zip file and a zip whose .ainp has no sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.IO;
using Xunit;
using static Autodesk.SOLLETRO.Tests.TestFiles;

namespace Autodesk.SOLLETRO.Tests
{
    public class AINPSpfTests
    {
        // inlet IN1 - pipe - junction J1; subbasins S1, S2 (no hydrology data)
        private static SSADocument Skeleton()
        {
            // Entity handles 1 to 8 are distinct across all element kinds, because some elements
            // refer to others by handle rather than by object.
            SSADocument doc = new SSADocument();
            Inlet in1 = new Inlet { Label = "IN1", EntityHandle = 1, NodeType = NODE_TYPE.INLET, InsertPoint = new Point3d(0, 0, 0) };
            Junction j1 = new Junction { Label = "J1", EntityHandle = 2, NodeType = NODE_TYPE.JUNCTION, InvertElevation = 90, InsertPoint = new Point3d(10, 0, 0) };
            doc.Nodes.Add(in1);
            doc.Nodes.Add(j1);
            // The pipe holds its end nodes as object references, so in1 and j1 must be the same
            // instances added to doc.Nodes above.
            Pipe p = new Pipe { Label = "P1", EntityHandle = 5, FromNode = in1, ToNode = j1, Vertices = new VertexIterator() };
            p.SetShape(PIPE_SHAPE_TYPE.CIRCULAR, 1.5);
            doc.Links.Add(p);
            doc.Areas.Add(new Subbasin { Label = "S1", EntityHandle = 3 });
            doc.Areas.Add(new Subbasin { Label = "S2", EntityHandle = 4 });
            // StorageCurveHandle 7 must equal the EntityHandle of SC1 on the next line; that
            // number is the only link between ST1 and its curve.
            doc.Nodes.Add(new StorageNode { Label = "ST1", EntityHandle = 6, NodeType = NODE_TYPE.STORAGE, InsertPoint = new Point3d(20, 0, 0), StorageType = STORAGENODE_TYPE.STORAGE_CURVE, StorageCurveHandle = 7 });
            doc.Curves.Add(new StorageCurve { Label = "SC1", EntityHandle = 7, CurveType = CURVE_TYPE.STORAGE, CurveData = new VertexIterator { new Point3d(0, 50, 0), new Point3d(3, 80, 0) } });
            // TS1 carries handle 8, which Model's batch run options use as both the output time
            // series and the storm's time series.
            doc.TimeSeriesList.Add(new TimeSeries { Label = "TS1", EntityHandle = 8 });
            return doc;
        }

        // the skeleton with HEC-1 / Papadakis-Kazan hydrology, subbasin data, an inlet with a part number and an inlet curve
        private static SSADocument Model()
        {
            // Starting from Skeleton gives the same labels that GetSubbasin and GetNode look up
            // below, and the same labels exist in the skeleton the file is read into.
            SSADocument doc = Skeleton();
            doc.ProjectOptions.HydrologyMethod = HYDROLOGY_METHOD.HEC_1;
            doc.ProjectOptions.TimeofConc = TOC_METHOD.PAPADAKIS_KAZAN;
            doc.ProjectOptions.MinAllowableTOC = 7.5;
            Subbasin s1 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1");
            Subbasin s2 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2");
            // Each record is read into a local, changed and assigned back, so the change reaches
            // the subbasin whether the property hands out a copy or a shared object. S1 gives Kb
            // directly, while S2 sets IsDirectKb false and gives M and B; the test later finds
            // -0.007 in the section text and reads it back as M.
            PAPADAKIS_KAZAN pk = s1.PapadakisKazan; pk.IsDirectKb = true; pk.Kb = 0.25; pk.B = 0.05; s1.PapadakisKazan = pk;
            pk = s2.PapadakisKazan; pk.IsDirectKb = false; pk.M = -0.007; pk.B = 0.03; s2.PapadakisKazan = pk;
            foreach (Subbasin sb in new[] { s1, s2 })
            {
                // IsTimeAreaCurve is true for S1 and false for S2, so the round trip checks both
                // values of the flag; both subbasins get storage coefficient 0.4.
                HEC1 h = sb.HEC1; h.Clark.StorageCoefficient = 0.4; h.Clark.TimeAreaCurveHandle = -1; h.Clark.IsTimeAreaCurve = sb == s1;
                h.SCSDimensionless.LagTime = 12; sb.HEC1 = h;
                SUBAREA sa = sb.SubArea; sa.FlowLength = 250; sb.SubArea = sa;
                SCSTR_55_TOC tr55 = sb.SCSTR55toc; tr55.PercentageAreaA = 20; tr55.PercentageAreaB = 30; tr55.PercentageAreaC = 50; sb.SCSTR55toc = tr55;
            }
            Inlet in1 = (Inlet)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1");
            // The part number holds a double quote. The test expects it in [INLET] as two single
            // quotes and expects a double quote again after reading.
            in1.PartNumber = "P-12\"A";
            in1.NumberOfInlets = 2;
            // The grate type is asserted only after the .spf read, where the whole model comes
            // from the package.
            FHWAGenericInlet spec = (FHWAGenericInlet)in1.InletSpecification; GRATEPROPERTIES grate = spec.GrateProps; grate.GrateType = GRATE_TYPE.PARALLEL_BAR_P_1_7_BY_8; spec.GrateProps = grate;
            // SubbasinDefaults is copied, changed and assigned back in the same way; the .spf test
            // expects SQ_M after reading.
            SUBBASIN_DEFAULTS defaults = doc.ProjectOptions.SubbasinDefaults; defaults.AreaUnit = AREA_UNIT.SQ_M; doc.ProjectOptions.SubbasinDefaults = defaults;
            // FC1 is an inlet flow curve with two points; the .ainp test compares its X values 0
            // and 1.5 after reading.
            Curve c = new Curve { Label = "FC1", EntityHandle = 10, CurveType = CURVE_TYPE.INLET_FLOW, CurveData = new VertexIterator() };
            c.CurveData.Add(new Point3d(0, 0, 0));
            c.CurveData.Add(new Point3d(1.5, 2, 0));
            doc.Curves.Add(c);

            // Green-Ampt loss, user-defined UH, Snyder, physical data, CCS and unit hydrograph curves, DUH, storage, zoom, batch run
            doc.ProjectOptions.LossMethod = HEC1_LOSS_METHOD.GREEN_AMPT;
            // The Green-Ampt values go into a new HEC1SUBAREA stored under S1's PRIMARY key; S2
            // gets no loss entry.
            HEC1SUBAREA sub = new HEC1SUBAREA(); HEC1LOSS loss = sub.HEC1LossMethod;
            loss.GreenAmptLoss.InitialLoss = 0.2; loss.GreenAmptLoss.InitialDeficit = 0.3; loss.GreenAmptLoss.SuctionHead = 4.5; loss.GreenAmptLoss.Conductivity = 0.15; loss.PercentImperviousArea = 35;
            sub.HEC1LossMethod = loss; s1.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY] = sub;
            HEC1 h1 = s1.HEC1; h1.UserDefinedUH.IsMaricopaCounty = true; h1.UserDefinedUH.SGraphType = SCURVE_TYPE.DESERT_RANGELAND; h1.UserDefinedUH.LagTime = 1.5;
            h1.InitialBaseFlow = 3; h1.RecessionConstant = 0.8; h1.IsBaseFlow = true; h1.KinematicWave.RoutingMethod = HEC1_ROUTING_METHOD.MUSKINGUM; s1.HEC1 = h1;
            // Channel runoff entries are changed through the indexer without being assigned back,
            // unlike the records above.
            s1.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ChannelLength = 800;
            s1.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ShapeProps = new Autodesk.SOLLETRO.SSA.Data.Shapes.Trapezodial { BottomWidth = 2, LeftSideSlope = 1.5, RightSideSlope = 1.5 };
            s2.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].IsChannelInUse = true;
            HEC1 h2 = s2.HEC1; h2.Snyder.StandardLag = 2.5; h2.Snyder.PeakingCoeff = 0.6; s2.HEC1 = h2;
            // X1 carries left, channel and right Manning values, 0.05, 0.03 and 0.07, which both
            // the .ainp and .spf tests read back.
            CCSCurve x = new CCSCurve { Label = "X1", EntityHandle = 11, CurveType = CURVE_TYPE.HEC1_XSECTION, CurveData = new VertexIterator(), Length = 500, Slope = 0.02, MaxElevation = 12, LeftManningRougness = 0.05, ChannelManningRougness = 0.03, RightManningRougness = 0.07 };
            CCSCurve uh = new CCSCurve { Label = "UH1", EntityHandle = 12, CurveType = CURVE_TYPE.HEC1_UNIT_HYDROGRAPH, CurveData = new VertexIterator() };
            // Both CCS curves get the same two points, (0, 1) and (2, 3.5), and are added to the
            // document in this loop.
            foreach (CCSCurve cc in new[] { x, uh }) { cc.CurveData.Add(new Point3d(0, 1, 0)); cc.CurveData.Add(new Point3d(2, 3.5, 0)); doc.Curves.Add(cc); }
            // The DUH gets two rows, and the test checks that their APoint values 0.5 and 1 come
            // back in order.
            doc.DUHydroGraph = new DUHGraph { Label = "DUH1", Type = DUH_TYPE.GEORGIA_323, PeakRateFactor = 323, Description = "Georgia" };
            doc.DUHydroGraph.DHPoints.Add(new DH_POINTS { APoint = 0.5, BPoint = 0.25, CPoint = 1.5, DPoint = 0.75 });
            doc.DUHydroGraph.DHPoints.Add(new DH_POINTS { APoint = 1, BPoint = 1, CPoint = 2, DPoint = 0.5 });
            StorageCurve sc = (StorageCurve)doc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "SC1");
            sc.StorageDataType = STORAGE_DATA_TYPE.DEPTH_VS_VOLUME;
            // Depth-vs-volume rows keep volume in Y; the test expects Y values 0, 120 and 400 and
            // an initial area of 150.
            sc.StorageVolumeData = new STORAGE_VOLUME_DATA { IntialArea = 150, Data = new VertexIterator { new Point3d(0, 0, 0), new Point3d(1, 120, 0), new Point3d(2.5, 400, 0) } };
            STORAGE_CHAMBERS_DATA ch = sc.StorageChambersData; ch.Type = STORAGE_CHAMBERS_TYPE.Cultec_Contactor_100_HD; ch.NumChambers = 4; sc.StorageChambersData = ch;
            StorageNode st = (StorageNode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "ST1");
            st.ExfiltrationType = EXFILTRATION_TYPE.AT_ALL_ELEVATIONS; st.ExfilrationAboveElevation = 1.25; st.ExfiltrationRate = new EXFILTRATION_RATE { MaxExfiltrationRate = 0.5, MinExfiltrationRate = 0.1, DecayConstant = 2 };
            doc.LastZoomExtends = new Extents { XMin = 0, XMax = 100, YMin = -20, YMax = 40 };
            // The batch options are copied, changed and assigned back; OutputTimeSeriesHandle and
            // the storm's TimeSeriesHandle both carry 8, the handle of TS1.
            BATCH_ANALYSIS_OPTIONS b = doc.AnalysisOption.BatchRunOptions;
            b.IsBatchRun = true; b.OutputTimeSeriesHandle = 8;
            b.RaingageMultipleStormOptions.Add(new MULTIPLE_STROM_OPTIONS { StormOptions = new SINGLE_STROM_OPTIONS { TimeSeriesHandle = 8, Description = "two year" }, OutputFileName = "run2.out", IsEnabled = true });
            doc.AnalysisOption.BatchRunOptions = b;
            return doc;
        }

        // the skeleton with UK modified rational hydrology, its options and a UK batch run
        private static SSADocument UKModel()
        {
            // Reuses Skeleton but switches the hydrology method, so this round trip writes the UK
            // sections instead of the HEC-1 ones.
            SSADocument doc = Skeleton();
            doc.ProjectOptions.HydrologyMethod = HYDROLOGY_METHOD.UK_MOD_RATIONAL;
            UKOptions o = doc.ProjectOptions.UKOptions;
            // Only SAAR and the IsSAAR, IsPickFromMap and IsARF flags are asserted after reading;
            // IsWRAP and IsTownCity are never set and must stay false.
            o.SAAR = 650; o.IsSAAR = true; o.IsPickFromMap = true; o.IsARF = true; o.PostalCode = "SW1A 1AA"; o.Town = "Long Eaton";
            doc.ProjectOptions.LossMethod = HEC1_LOSS_METHOD.EXPONENTIAL; // [PRIMARY_LOSS_HEC1] from the Clark loss writer only (not HEC-1)
            // S1's primary subarea gets an exponential loss rate of 1.5 and 40 percent impervious
            // area, both checked after reading.
            HEC1SUBAREA sub = new HEC1SUBAREA(); HEC1LOSS loss = sub.HEC1LossMethod; loss.ExponentialLoss.RainLossRate = 1.5; loss.PercentImperviousArea = 40; sub.HEC1LossMethod = loss;
            ((Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1")).LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY] = sub;
            BATCH_ANALYSIS_OPTIONS b = doc.AnalysisOption.BatchRunOptions;
            // Return period 30 is set both as the output period and in the one UK storm, and the
            // storm comes back as "30 thirty uk30.out True".
            b.IsBatchRun = true; b.OutputReturnPeriod = 30;
            b.UKMultipleStormOptions.Add(new MULTIPLE_STROM_OPTIONS { StormOptions = new SINGLE_STROM_OPTIONS { ReturnPeriod = 30, Description = "thirty" }, OutputFileName = "uk30.out", IsEnabled = true });
            doc.AnalysisOption.BatchRunOptions = b;
            return doc;
        }

        // writes the model, reads it into a skeleton and writes that again: the sections, but those named, come back the same
        private static Dictionary<string, string> RoundTrip(SSADocument model, SSADocument read, params string[] writeOnly)
        {
            // Both .ainp files go to one temp directory, and the same directory with a trailing
            // slash is passed to each Write call.
            string dir = TempDir(), first = Path.Combine(dir, "a.ainp"), second = Path.Combine(dir, "b.ainp");
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new AINPAccess().Write(model, first, dir + "/", Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.AINP));
            Assert.Equal(READ_ERROR_CODES.SUCCESS, new AINPAccess().Read(read, first));
            // Writing the read document again tests the reader and writer together: a value the
            // reader drops or changes shows up as a difference between a.ainp and b.ainp.
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new AINPAccess().Write(read, second, dir + "/", Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.AINP));
            var written = Sections(first);
            var reread = Sections(second);
            // Sections named in writeOnly are skipped. Every other section of the first file must
            // exist in the second with identical data lines, and a failure message prints both
            // texts. Sections found only in the second file are not checked.
            foreach (string section in written.Keys.Except(writeOnly))
                Assert.True(reread.ContainsKey(section) && written[section] == reread[section], section + "\n" + written[section] + "---\n" + (reread.ContainsKey(section) ? reread[section] : "<none>"));
            // The first file's sections are returned so that callers can search the raw written
            // text.
            return written;
        }

        // the data lines of each [SECTION] of an .ainp file
        private static Dictionary<string, string> Sections(string file)
        {
            // A header is any trimmed line starting with "[". A repeated header resets its section
            // to empty, so only its last occurrence counts. Blank lines, lines starting with ";;"
            // and lines before the first header are dropped, but lines with a single ";" are kept.
            // For example, "[A]", ";;h", "1 2" and "" give a single entry "[A]" with the text "1
            // 2" and a newline.
            var sections = new Dictionary<string, string>();
            string current = null;
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()))
            {
                if (line.StartsWith("[")) sections[current = line] = "";
                else if (current != null && line.Length > 0 && !line.StartsWith(";;")) sections[current] += line + "\n";
            }
            return sections;
        }

        [Fact]
        public void AinpWrittenAndReadBackGivesTheSameSections()
        {
            // read holds only the skeleton, so any option or element value found on it after the
            // round trip came from the file.
            SSADocument model = Model(), read = Skeleton();
            var written = RoundTrip(model, read);
            // Writing must leave the model's own value untouched; the escaping exists only in the
            // text.
            Assert.Equal("P-12\"A", ((Inlet)model.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).PartNumber); // escaped in the file only
            Assert.Contains("P-12''A", written["[INLET]"]);
            Assert.Equal("P-12\"A", ((Inlet)read.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).PartNumber);
            // The Kb column header and S2's M value must both appear in the written
            // Papadakis-Kazan section.
            Assert.Contains("Kb", written["[PAPADAKISKAZAN]"]);
            Assert.Contains("-0.007", written["[PAPADAKISKAZAN]"]);

            // values on the elements (mended: Papadakis-Kazan columns, M written for "mb", grate clogging flag (section), Clark flags)
            Subbasin s1 = (Subbasin)read.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1"), s2 = (Subbasin)read.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2");
            Assert.True(s1.PapadakisKazan.IsDirectKb);
            Assert.Equal(0.25, s1.PapadakisKazan.Kb);
            Assert.False(s2.PapadakisKazan.IsDirectKb);
            Assert.Equal(-0.007, s2.PapadakisKazan.M);
            Assert.Equal(0.03, s2.PapadakisKazan.B);
            Assert.True(s1.HEC1.Clark.IsTimeAreaCurve);
            Assert.False(s2.HEC1.Clark.IsTimeAreaCurve);
            Assert.Equal(0.4, s2.HEC1.Clark.StorageCoefficient);
            Assert.Equal(2, ((Inlet)read.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).NumberOfInlets);
            Assert.Equal(HYDROLOGY_METHOD.HEC_1, read.ProjectOptions.HydrologyMethod);
            Assert.Equal(7.5, read.ProjectOptions.MinAllowableTOC);
            Assert.Equal(new[] { 0.0, 1.5 }, read.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "FC1").CurveData.Select(p => p.XCoor));


            // mended: Green-Ampt header (threw), user-defined UH column, Snyder/physical/UH read, unit hydrograph curves only in [HEC1_CURVES],
            // CCS Manning columns, DUH type names and fractions, depth-volume rows, chamber type names, coordinates tag, batch flag and storm lists
            HEC1LOSS.GREEN_AMPT ga = s1.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.GreenAmptLoss;
            // The order is initial loss, initial deficit, suction head, conductivity and percent
            // impervious, matching the values set in Model.
            Assert.Equal(new[] { 0.2, 0.3, 4.5, 0.15, 35 }, new[] { ga.InitialLoss, ga.InitialDeficit, ga.SuctionHead, ga.Conductivity, s1.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea });
            Assert.True(s1.HEC1.UserDefinedUH.IsMaricopaCounty);
            Assert.Equal(SCURVE_TYPE.DESERT_RANGELAND, s1.HEC1.UserDefinedUH.SGraphType);
            Assert.Equal(1.5, s1.HEC1.UserDefinedUH.LagTime);
            Assert.Equal(0.6, s2.HEC1.Snyder.PeakingCoeff);
            Assert.True(s1.HEC1.IsBaseFlow);
            Assert.Equal(0.8, s1.HEC1.RecessionConstant);
            Assert.Equal(CURVE_TYPE.HEC1_UNIT_HYDROGRAPH, read.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "UH1").CurveType);
            CCSCurve x = (CCSCurve)read.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "X1");
            Assert.Equal(new[] { 0.05, 0.03, 0.07 }, new[] { x.LeftManningRougness, x.ChannelManningRougness, x.RightManningRougness });
            // Reading must leave exactly one curve labelled X1 in the document, not the skeleton's
            // curves plus a second copy.
            Assert.Single(read.Curves.Where(c => c.Label == "X1"));
            Assert.Equal(DUH_TYPE.GEORGIA_323, read.DUHydroGraph.Type);
            Assert.Equal(new[] { 0.5, 1.0 }, read.DUHydroGraph.DHPoints.Select(p => p.APoint));
            StorageCurve sc = (StorageCurve)read.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "SC1");
            Assert.Equal(STORAGE_DATA_TYPE.DEPTH_VS_VOLUME, sc.StorageDataType);
            Assert.Equal(150, sc.StorageVolumeData.IntialArea);
            Assert.Equal(new[] { 0, 120, 400.0 }, sc.StorageVolumeData.Data.Select(p => p.YCoor));
            Assert.Equal(STORAGE_CHAMBERS_TYPE.Cultec_Contactor_100_HD, sc.StorageChambersData.Type);
            Assert.Equal(2.0, ((StorageNode)read.GetNode(NODE_SEARCH_ON.ON_LABEL, "ST1")).ExfiltrationRate.DecayConstant);
            Assert.Equal(new[] { 0, 100, -20, 40.0 }, new[] { read.LastZoomExtends.XMin, read.LastZoomExtends.XMax, read.LastZoomExtends.YMin, read.LastZoomExtends.YMax });
            BATCH_ANALYSIS_OPTIONS b = read.AnalysisOption.BatchRunOptions;
            Assert.True(b.IsBatchRun);
            Assert.Equal(8, b.OutputTimeSeriesHandle);
            // Each storm option is flattened to its handle, description, output file and enabled
            // flag, so one string compares all four.
            Assert.Equal(new[] { "8 two year run2.out True" }, b.RaingageMultipleStormOptions.Select(o => o.StormOptions.TimeSeriesHandle + " " + o.StormOptions.Description + " " + o.OutputFileName + " " + o.IsEnabled));

            // Reading a file that this test never wrote returns FILE_NOT_PRESENT as a code instead
            // of throwing.
            Assert.Equal(READ_ERROR_CODES.FILE_NOT_PRESENT, new AINPAccess().Read(Skeleton(), Path.Combine(TempDir(), "none.ainp")));
        }

        [Fact]
        public void AinpOfUKModelGivesBackItsOptionsAndBatchRun()
        {
            // The skeleton starts without UK options or loss data, so the values asserted below
            // can only come from the file.
            SSADocument read = Skeleton();
            // [CLARK_HEC1] is left out of the comparison; every other written section must come
            // back identical.
            RoundTrip(UKModel(), read, "[CLARK_HEC1]"); // Clark is read under HEC-1 only
            UKOptions o = read.ProjectOptions.UKOptions;
            Assert.Equal(650, o.SAAR);
            Assert.True(o.IsSAAR && o.IsPickFromMap && o.IsARF);
            Assert.False(o.IsWRAP || o.IsTownCity);
            HEC1LOSS loss = ((Subbasin)read.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1")).LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod;
            // The exponential loss values 1.5 and 40 that UKModel set on S1 must come back
            // unchanged.
            Assert.Equal(new[] { 1.5, 40 }, new[] { loss.ExponentialLoss.RainLossRate, loss.PercentImperviousArea });
            BATCH_ANALYSIS_OPTIONS b = read.AnalysisOption.BatchRunOptions;
            Assert.True(b.IsBatchRun);
            Assert.Equal(30, b.OutputReturnPeriod);
            Assert.Equal(new[] { "30 thirty uk30.out True" }, b.UKMultipleStormOptions.Select(s => s.StormOptions.ReturnPeriod + " " + s.StormOptions.Description + " " + s.OutputFileName + " " + s.IsEnabled));
        }

        [Fact]
        public void SpfWrittenAndReadIntoNewDocumentGivesTheModel()
        {
            // The package and its temporary working folder sit under one temp directory; the
            // working folder is passed as the third WriteSpfFile argument.
            string dir = TempDir(), spf = Path.Combine(dir, "project.spf");
            SSADocument model = Model();
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new SpfAccess().WriteSpfFile(model, spf, Path.Combine(dir, "tmp")));

            // Unlike the .ainp tests, the package is read into an empty document, so the nodes,
            // the link and the curves must all come from the package itself.
            SSADocument doc = new SSADocument();
            Assert.Equal(SPF_READ_ERROR_CODES.SUCCESS, new SpfAccess().ReadSpfFile(doc, spf));
            // Labels are sorted before comparing, because the order of the read nodes is not
            // asserted.
            Assert.Equal(new[] { "IN1", "J1", "ST1" }, doc.Nodes.Select(n => n.Label).OrderBy(l => l));
            Assert.Equal("P1", doc.Links.Single().Label);
            Subbasin s2 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2");
            Assert.Equal(-0.007, s2.PapadakisKazan.M);
            // The Manning value 0.07 only survives if the CCS curve from the .ainp replaces the
            // .inp's plain copy of X1.
            Assert.Equal(0.07, ((CCSCurve)doc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "X1")).RightManningRougness); // the .inp's plain copy of X1 is replaced
            Assert.Equal(HYDROLOGY_METHOD.HEC_1, doc.ProjectOptions.HydrologyMethod);
            Assert.Equal(AREA_UNIT.SQ_M, doc.ProjectOptions.SubbasinDefaults.AreaUnit);
            Assert.Equal(GRATE_TYPE.PARALLEL_BAR_P_1_7_BY_8, ((FHWAGenericInlet)((Inlet)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).InletSpecification).GrateProps.GrateType);

            // not a zip: INVALID_FILE; a zip without the .ainp: the failed read is reported
            string notSpf = Path.Combine(dir, "model.inp");
            // A text file holding only a [TITLE] line is not a zip archive, so ReadSpfFile must
            // return INVALID_FILE for it.
            File.WriteAllText(notSpf, "[TITLE]\n");
            Assert.Equal(SPF_READ_ERROR_CODES.INVALID_FILE, new SpfAccess().ReadSpfFile(new SSADocument(), notSpf));
            string broken = Path.Combine(dir, "broken.spf");
            // A real zip built with SharpZipLib holds a valid .INP and an .AINP with no section
            // header; the reader must report the failed .ainp read as INVALID_FILE.
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(broken)))
            {
                byte[] inp = System.Text.Encoding.ASCII.GetBytes("[TITLE]\nbroken\n"), ainp = System.Text.Encoding.ASCII.GetBytes("no section here\n");
                zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("broken.INP"));
                zip.Write(inp, 0, inp.Length);
                zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("broken.AINP"));
                zip.Write(ainp, 0, ainp.Length);
            }
            Assert.Equal(SPF_READ_ERROR_CODES.INVALID_FILE, new SpfAccess().ReadSpfFile(new SSADocument(), broken));
        }
    }
}
