/*
 * Reads .inp text into documents through InpAccess and checks the imported elements and options,
 * plus the error codes returned for bad input. Read writes the text to a temporary file, reads it
 * and deletes it. Signature and Values flatten what a round trip must keep into one string each,
 * so one equality check compares a document written in each mode and read back with the original.
 * Model covers nodes, links, control nodes, curves and basic options, and More is appended to it
 * to cover the remaining sections.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO;
using Xunit;
using INP = Autodesk.SOLLETRO.SSA.IO.INP;
using AINP = Autodesk.SOLLETRO.SSA.IO.AINP;

namespace Autodesk.SOLLETRO.Tests
{
    public class InpAccessTests
    {
        /// <summary>
        /// A ";" line before an element is read as its description, as asserted for J1. J4 gives
        /// only its invert. PUMPS, ORIFICES, WEIRS and OUTLETS hold one entry each, which become
        /// the four control nodes, and RECT_CLOSED, TRAPEZOIDAL and HORSESHOE map to the shape
        /// types the test asserts.
        /// </summary>
        private const string Model = @"[TITLE]
Test model
[OPTIONS]
FLOW_UNITS CFS
INFILTRATION horton
FLOW_ROUTING DYNWAVE
START_DATE 01/01/2020
ROUTING_STEP 30
IGNORE_SNOWMELT YES
[RAINGAGES]
RG1 INTENSITY 0:15 1.0 TIMESERIES TS1
[SUBCATCHMENTS]
;roof
S1 RG1 J1 5 50 500 0.5 0
S2 RG1 J2 3 25 300 1.0 0
[SUBAREAS]
S1 0.01 0.1 0.05 0.05 25 OUTLET
S2 0.01 0.1 0.05 0.05 25 PERVIOUS 40
[INFILTRATION]
S1 3.0 0.5 4 7 0
S2 3.0 0.5 4 7 0
[JUNCTIONS]
;upstream manhole
J1 100 10 0 0 0
J2 98 10 0 0 0
J3 96 10 0 0 0
J4 94
[OUTFALLS]
OUT1 90 FREE YES
[DIVIDERS]
D1 95 C5 CUTOFF 2.0 8 1 0 0
[STORAGE]
ST1 92 8 0 TABULAR SC1 0 0
[CONDUITS]
C1 J1 J2 400 0.013 0 0 0 0
C2 J2 J3 400 0.013 0 0 0 0
C3 J3 D1 300 0.015 0 0 0 0
C4 D1 J4 300 0.013 0 0 0 0
C5 D1 ST1 200 0.030 0 0 0 0
C6 J4 OUT1 200 0.013 0 0 0 0
[PUMPS]
P1 ST1 J4 PC1 ON 0 0
[ORIFICES]
OR1 ST1 OUT1 SIDE 1 0.65 NO 30
[WEIRS]
W1 J4 OUT1 TRANSVERSE 4 3.33 NO 0 0
[OUTLETS]
OL1 ST1 OUT1 2 TABULAR/DEPTH RC1 NO
[XSECTIONS]
C1 CIRCULAR 1.5 0 0 0 1
C2 RECT_CLOSED 2 3 0 0 1
C3 TRAPEZOIDAL 3 5 1 1 1
C4 EGG 2 0 0 0 1
C5 CIRCULAR 1 0 0 0 1
C6 HORSESHOE 2.5 0 0 0 1
OR1 CIRCULAR 0.5 0 0 0
W1 RECT_OPEN 2 6 0 0
[POLLUTANTS]
TSS MG/L 0 0 0 0 NO
[LANDUSES]
Residential 0 0 0
[COVERAGES]
S1 Residential 100
[CURVES]
PC1 Pump1 0 1
PC1 5 2
SC1 Storage 0 1000
SC1 8 1000
RC1 Rating 0 0
RC1 8 10
[TIMESERIES]
TS1 0:00 0
TS1 1:00 1.5
[PATTERNS]
DP1 DAILY 1.0 1.0 1.0 1.0 1.0 0.8 0.8
[COORDINATES]
J1 0 100
OUT1 500 100
";

        /// <summary>
        /// Each call writes to a new GUID-named file in the temp directory and deletes it after
        /// reading. The document is returned and the read code is passed out, so callers can check
        /// the code whatever it is.
        /// </summary>
        private static SSADocument Read(string text, out READ_ERROR_CODES code)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(path, text);
            SSADocument doc = new SSADocument();
            code = new InpAccess().Read(doc, path);
            File.Delete(path);
            return doc;
        }

        /// <summary>What a round trip must keep: every element with its kind, place, shape and connections.</summary>
        private static string Signature(SSADocument doc)
        {
            // Each node becomes label, type, invert and rim, and the rim is empty when the node is
            // not an SSANode.
            var nodes = doc.Nodes.Cast<Node>().Select(n => $"{n.Label}:{n.NodeType}:{n.InvertElevation}:{(n as SSANode)?.RimElevation}");
            // Only one of the two shape interpolations is non-empty, so C3 gives
            // "C3:OpenChannel:J3>D1:TRAPEZOIDAL" and C1 gives a Pipe entry with CIRCULAR.
            var links = doc.Links.Cast<Link>().Select(l => $"{l.Label}:{l.GetType().Name}:{l.FromNode.Label}>{l.ToNode.Label}:{(l as Pipe)?.ShapeType}{(l as OpenChannel)?.ShapeType}");
            var cnodes = doc.ControlNodes.Cast<ControlNode>().Select(c => $"{c.Label}:{c.ControlNodeType}:{c.FromNode.Label}>{c.ToNode.Label}");
            // Curves are compared by label, type and point count, not by point values.
            var curves = doc.Curves.Select(c => $"{c.Label}:{c.CurveType}:{c.CurveData.Count()}");
            // These casts expect OUT1 to be an Outfall, D1 a FlowDiversion and OR1 an Orifice, so
            // Signature only applies to documents read from Model.
            var of = (Outfall)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "OUT1");
            var fd = (FlowDiversion)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "D1");
            var or = (Orifice)doc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, "OR1");
            // The element strings are joined with spaces, followed by counts of areas, rain gages,
            // time series, patterns, pollutants and land uses and a few option and element values.
            return string.Join(" ", nodes.Concat(links).Concat(cnodes).Concat(curves)) +
                $" areas={doc.Areas.Count} rg={doc.RainGages.Count()} ts={doc.TimeSeriesList.Count()} pat={doc.Patterns.Count()}" +
                $" pol={doc.Pollutants.Count()} lu={doc.PollutantLandTypes.Count()} snow={doc.AnalysisOption.IsComputeSnowMelt}" +
                $" gate={of.IsFlapGate} wsel={fd.IntialWSEL} close={or.OpenCloseTime.TotalSeconds} inf={doc.ProjectOptions.InfiltrationMethod}" +
                $" route={((Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2")).Epaswmm.InternalRouting}";
        }

        [Fact]
        public void ReadImportsEveryElementKind()
        {
            SSADocument doc = Read(Model, out READ_ERROR_CODES code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            // J1 to J4 are the four junctions; D1, ST1 and OUT1 are imported as other node kinds.
            Assert.Equal(4, doc.GetJunctions().Count);
            Assert.Equal(98, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J2").InvertElevation);
            Assert.Equal(94 + 6, ((SSANode)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J4")).RimElevation); // optional depths left out
            Assert.Equal(30, doc.AnalysisOption.RoutingStep.TotalSeconds); // a plain number is seconds
            Assert.Equal("upstream manhole", doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1").Description);
            Assert.Equal(NODE_TYPE.STORAGE, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "ST1").NodeType);
            Assert.Equal(NODE_TYPE.FLOW_DIVERSION, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "D1").NodeType);
            Assert.Equal(PIPE_SHAPE_TYPE.RECTANGULAR, ((Pipe)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C2")).ShapeType);
            Assert.Equal(PIPE_SHAPE_TYPE.HORSE_SHOE, ((Pipe)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C6")).ShapeType);
            Assert.Equal(OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL, ((OpenChannel)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C3")).ShapeType);
            Link c3 = doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C3");
            Assert.Equal("J3", c3.FromNode.Label);
            Assert.Equal("D1", c3.ToNode.Label);
            // The four control nodes are P1, OR1, W1 and OL1, one from each of PUMPS, ORIFICES,
            // WEIRS and OUTLETS.
            Assert.Equal(4, doc.ControlNodes.Count);
            Assert.Equal(2, doc.Areas.Count);
            Assert.Equal(CURVE_TYPE.STORAGE, doc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, "SC1").CurveType);
            Assert.Equal(2, doc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, "TS1").Data.Count);
            Assert.Single(doc.Pollutants);
            Assert.Single(doc.PollutantLandTypes);
            Assert.Single(doc.Patterns);
            Assert.False(doc.AnalysisOption.IsComputeSnowMelt);   // IGNORE_SNOWMELT YES
            Assert.Equal(EPA_INFILTRATION_METHODS.HORTON, doc.ProjectOptions.InfiltrationMethod);   // lower case keyword
            Assert.True(((Outfall)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "OUT1")).IsFlapGate);
        }

        [Theory]
        [InlineData(INP.WRITING_MODE.DEFAULT)]
        [InlineData(INP.WRITING_MODE.EPASWMM)]
        [InlineData(INP.WRITING_MODE.LANDXML)]
        [InlineData(INP.WRITING_MODE.INPUT_DETAIL)]
        public void WriteThenReadGivesTheSameModel(INP.WRITING_MODE mode)
        {
            SSADocument doc = Read(Model, out READ_ERROR_CODES code);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // Every case writes with the INP section mode, so only the writing mode varies between
            // the four cases.
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new InpAccess().Write(doc, path, mode, AINP.SECTION_WRITING_MODE.INP));
            string written = File.ReadAllText(path);
            File.Delete(path);
            // An empty "[]" header would mean a section was written without a name.
            Assert.DoesNotContain("[]", written);
            Assert.Contains("IGNORE_SNOWMELT", written);
            SSADocument back = Read(written, out code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            // Equal signatures mean each element kept its type, elevations, end nodes and shape,
            // and each count and checked option matched.
            Assert.Equal(Signature(doc), Signature(back));
        }

        /// <summary>The sections the first model leaves out: climate, snow, transects, quality, inflows, RDII, controls.</summary>
        private const string More = @"[EVAPORATION]
MONTHLY 1 2 3 4 5 6 7 8 9 10 11 12
[TEMPERATURE]
WINDSPEED MONTHLY 1 1 1 1 1 1 1 1 1 1 1 2
SNOWMELT 34 0.5 0.6 10 50 0
ADC IMPERVIOUS 1 1 1 1 1 1 1 1 1 0.5
TIMESERIES TS1
[SNOWPACKS]
SP1 PLOWABLE 0.001 0.002 32 0.1 0 0 0.1 0.5
SP1 IMPERVIOUS 0.001 0.002 32 0.1 0 0 10
SP1 PERVIOUS 0.003 0.004 31 0.2 0 0 12
SP1 REMOVAL 1 0.1 0.2 0.3 0.1 0.3 S2
[TRANSECTS]
NC 0.05 0.06 0.03
X1 TR1 4 10 30 0 0 1.5 2
GR 10 0 5 10 5 30 10 40
[DIV_INL_PROPS]
IN1 97 103 0 0 NO * IN1-BYPASS ON_GRADE
[PUMPS]
P2 J3 J4 * OFF 2.5 0.5
[LANDUSES]
Commercial 7 0.5 3
[BUILDUP]
Residential TSS POW 50 0.5 2 CURB
Commercial TSS EXP 40 0.3 0 AREA
[WASHOFF]
Commercial TSS EMC 5 0 0 0
Residential TSS EXP 0.1 1.5 20 10
[LOADINGS]
S1 TSS 2.5
[INFLOWS]
J1 FLOW TS1 FLOW 1.0 2 0.5 DP1
J1 TSS TS1 CONCEN 1.0 1 10
IN1 FLOW TS1 FLOW 1.0 1 0.3
[POLLUTANTS]
FC #/L 0 0 0 0 NO
[DWF]
J2 FLOW 0.4 ""DP1""
J2 TSS 12 ""DP1""
[HYDROGRAPHS]
UH1 RG1
UH1 All Short 0.1 1 2 0.5 0.1 0
UH1 All Medium 0.2 3 4 0 0 0
UH1 All Long 0.3 5 6 0 0 0
[RDII]
J3 UH1 40
[CONTROLS]
RULE R1
IF NODE ST1 DEPTH > 5
THEN PUMP P1 STATUS = ON
[REPORT]
INPUT NO
CONTROLS YES
";

        /// <summary>What a round trip must keep of the sections in More.</summary>
        private static string Values(SSADocument doc, bool report)
        {
            // L returns the label of the first object with the given handle, or null; a null
            // interpolates as empty text, so a missing time series or pattern shows as an empty
            // slot such as "//".
            string L(System.Collections.Generic.IEnumerable<SOLLETROObject> list, long handle) => list.FirstOrDefault(o => o.EntityHandle == handle)?.Label;
            var c = doc.Climatology;
            var sp = doc.SnowPacks.Single();
            var tr = doc.IrregularXSectList.Single();
            var inlet = (Inlet)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1");
            var p2 = (Pump)doc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, "P2");
            // Each land use gives sweeping interval and last swept in days, availability, and then
            // per pollutant its buildup function, constants and normalizer, followed by its
            // washoff function, coefficients and efficiencies.
            var lus = doc.PollutantLandTypes.Select(u => $"{u.Label}:{u.SweepingInterval.TotalDays}:{u.Availability}:{u.LastSwept.TotalDays}:" + string.Join(",", u.LstPollutantDefinations.Select(d =>
                $"{L(doc.Pollutants, d.PollutantHandle)}/{d.BuildUpData.FunctionType}/{d.BuildUpData.MaxBuildUp}/{d.BuildUpData.RateConstant}/{d.BuildUpData.PowerConstant}/{d.BuildUpData.NormalizerType}" +
                $"/{d.WashOffData.FunctionType}/{d.WashOffData.C1Cofficent}/{d.WashOffData.C2Cofficent}/{d.WashOffData.CleaningEfficency}/{d.WashOffData.BMPEfficency}")));
            // Loads list each subbasin's initial buildup per pollutant, such as "S1/TSS/2.5".
            var loads = doc.Areas.Cast<Subbasin>().SelectMany(a => a.Epaswmm.InitialPollutant.Select(i => $"{a.Label}/{L(doc.Pollutants, i.PollutantHandle)}/{i.InitialBuildup}"));
            // Each inflow record gives its node, whether it has a handle, the direct flow, the
            // pollutant inflows, the dry weather flow and its pollutants, then the RDII hydrograph
            // and sewershed area. Numbers never given in the file print as double.MinValue.
            var inflows = doc.Inflows.Select(f => $"{L(doc.Nodes.Cast<SOLLETROObject>(), f.NodeHandle)}:{f.EntityHandle > 0}:{f.DirectFlowData.BaselineInflow}/{f.DirectFlowData.ScaleFactor}/{L(doc.TimeSeriesList, f.DirectFlowData.TimeSeriesHandle)}/{L(doc.Patterns, f.DirectFlowData.BaseLinePatternHandle)}:" +
                string.Join(",", f.LstDirectInflows.Select(d => $"{L(doc.Pollutants, d.PollutantHandle)}/{d.InflowType}/{d.ConversionFactor}/{d.FlowData.BaselineInflow}/{d.FlowData.ScaleFactor}/{L(doc.TimeSeriesList, d.FlowData.TimeSeriesHandle)}")) +
                $":{f.DryWheatherFlowData.AverageInflow}/{L(doc.Patterns, f.DryWheatherFlowData.TimePattern1Handle)}:" +
                string.Join(",", f.LstDryWheatherInflows.Select(d => $"{L(doc.Pollutants, d.PollutantHandle)}/{d.AverageInflow}/{L(doc.Patterns, d.TimePatternHandle.FirstOrDefault())}")) +
                $":{L(doc.RDIIHydrographs, f.RDIIHydroHandle)}/{f.SewershedArea}");
            // Exactly one RDII hydrograph must exist; d0 is its first data row, and the count of
            // enabled rows is part of the string.
            var uh = doc.RDIIHydrographs.Single();
            var d0 = uh.Data[0];
            return $"evap={c.EvaporationData.Type}/{c.EvaporationData.MonthlyAverages.JanData}/{c.EvaporationData.MonthlyAverages.DecData}" +
                $" temp={c.TempratureData.Type}/{L(doc.TimeSeriesList, c.TempratureData.TimeSeriesHandle)} wind={c.WindSpeedData.WindSpeedType}/{c.WindSpeedData.MonthlyAverages.DecData}" +
                $" melt={c.SnowMeltData.RainSnowTemp}/{c.SnowMeltData.ElevAboveMSL} adc={c.ImperviousADCData[9]}" +
                $" snow={sp.Label}/{sp.PlowableParameters.Max_Melting_Coeff}/{sp.Impervious_Plowable_Area}/{sp.PerviousParameters.Base_Temp}/{sp.PerviousParameters.Full_Cover_Depth}/{sp.SnowRemovalDepth}/{sp.AnotherSubbasin}/{L(doc.Areas.Cast<SOLLETROObject>(), sp.SubbasinHandle)}" +
                $" tr={tr.Label}/{tr.LeftRoughness}/{tr.RightRoughness}/{tr.ChannelRoughness}/{tr.LeftStation}/{tr.RightStation}/{tr.ElevationsModifier}/{tr.StationsModifier}/{tr.Data.Count()}" +
                $" inlet={inlet.ExternalInflowHandle > 0}/{inlet.Location}/{inlet.RimElevation} pump={p2.StartupDepth}/{p2.ShutoffDepth}/{p2.IntialStatus}" +
                $" lu={string.Join(" ", lus)} load={string.Join(" ", loads)} in={string.Join(" ", inflows)}" +
                $" uh={uh.Label}/{L(doc.RainGages, uh.RainGageHandle)}/{d0.RTKShortTermsParams.ResponseRatio}/{d0.IntialShortTermParams.MaxDepth}/{d0.RTKMediumTermsParams.TimeToPeak}/{d0.RTKLongTermsParams.RecessionLimbRatio}/{uh.Data.Count(x => x.IsEnabled)}" +
                $" rules={doc.ControlRules.Replace("\n", "|")}" + (report ? $" rep={doc.ProjectOptions.IsIncInputInOutputInOutRep}/{doc.ProjectOptions.IsIncControlActionInOutRep}" : "");
        }

        [Theory]
        [InlineData(INP.WRITING_MODE.DEFAULT, AINP.SECTION_WRITING_MODE.INP)]
        [InlineData(INP.WRITING_MODE.EPASWMM, AINP.SECTION_WRITING_MODE.INP)]
        [InlineData(INP.WRITING_MODE.INPUT_DETAIL, AINP.SECTION_WRITING_MODE.INP)]
        [InlineData(INP.WRITING_MODE.DEFAULT, AINP.SECTION_WRITING_MODE.SIMULATION)]
        public void MoreSectionsSurviveTheRoundTrip(INP.WRITING_MODE mode, AINP.SECTION_WRITING_MODE sectionMode)
        {
            bool report = sectionMode == AINP.SECTION_WRITING_MODE.SIMULATION;   // [REPORT] is written for simulation only
            // More repeats the [PUMPS], [LANDUSES] and [POLLUTANTS] headers, so the reader must
            // add P2, Commercial and FC to the entries read from Model.
            SSADocument doc = Read(Model + More, out READ_ERROR_CODES code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            // none is double.MinValue as text, the value an unset number prints as. J3, which only
            // has RDII, gives "J3:True:none/1//::none/::UH1/40": no baseline, scale 1, no series
            // or pattern, no dry weather flow, then hydrograph UH1 with area 40.
            string values = Values(doc, report), none = double.MinValue.ToString();
            Assert.Equal("evap=MONTHLY_AVERAGES/1/12 temp=TIME_SERIES/TS1 wind=MONTHLY_AVERAGES/2 melt=34/10 adc=0.5 snow=SP1/0.002/0.5/31/12/1/0.3/S2" +
                " tr=TR1/0.05/0.06/0.03/10/30/1.5/2/4 inlet=True/ON_GRADE/103 pump=2.5/0.5/OFF" +
                " lu=Residential:0:0:0:TSS/POWER/50/0.5/2/CURB_LENGTH/EXPONENTIAL/0.1/1.5/20/10 Commercial:7:0.5:3:TSS/EXPONENTIAL/40/0.3/0/LAND_AREA/EVENT_MEAN/5/0/0/0" +
                $" load=S1/TSS/2.5 in=J1:True:0.5/2/TS1/DP1:TSS/CONCEN/1/10/1/TS1:{none}/::/0 IN1:True:0.3/1/TS1/::{none}/::/0 J2:True:{none}/1//::0.4/DP1:TSS/12/DP1:/0 J3:True:{none}/1//::{none}/::UH1/40" +
                " uh=UH1/RG1/0.1/0.5/3/6/1 rules=RULE R1|IF NODE ST1 DEPTH > 5|THEN PUMP P1 STATUS = ON|" + (report ? " rep=False/True" : ""), values);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new InpAccess().Write(doc, path, mode, sectionMode));
            string written = File.ReadAllText(path);
            File.Delete(path);
            // IN1 is read with NO in this column but must be written with YES.
            Assert.Matches(@"IN1 +97 +103 +0 +0 +YES ", written);   // IN1 has an inflow
            // The "#/L" unit of pollutant FC must be written unchanged after the name.
            Assert.Matches(@"FC +#/L ", written);
            SSADocument back = Read(written, out code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            // The document read back must flatten to exactly the string asserted for the first
            // read.
            Assert.Equal(values, Values(back, report));
        }

        [Theory]
        [InlineData("[JUNCTIONS]\nJ1\n")]
        [InlineData("[OPTIONS]\nNO_SUCH_OPTION 1\n")]
        [InlineData("[BUILDUP]\nR TSS POW 50 0.5 2 LENGTH\n")]   // no longer swallowed by ImportPollutantLandType
        public void BadLinesGiveAnErrorCode(string text)
        {
            // Each case must give INVALID_FILE: a junction with no invert, an unknown option, or a
            // buildup normalizer LENGTH where the reader accepts CURB and AREA. Every case also
            // checks that a missing path gives FILE_NOT_PRESENT.
            Read(text, out READ_ERROR_CODES code);
            Assert.Equal(READ_ERROR_CODES.INVALID_FILE, code);
            Assert.Equal(READ_ERROR_CODES.FILE_NOT_PRESENT, new InpAccess().Read(new SSADocument(), "/no/such/file.inp"));
        }
    }
}
