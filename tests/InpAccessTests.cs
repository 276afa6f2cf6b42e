using System;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.IO;
using Xunit;
using INP = Autodesk.SOLLETRO.SSA.IO.INP;
using AINP = Autodesk.SOLLETRO.SSA.IO.AINP;

namespace Autodesk.SOLLETRO.Tests
{
    public class InpAccessTests
    {
        private const string Model = @"[TITLE]
Test model
[OPTIONS]
FLOW_UNITS CFS
INFILTRATION horton
FLOW_ROUTING DYNWAVE
START_DATE 01/01/2020
IGNORE_SNOWMELT YES
[RAINGAGES]
RG1 INTENSITY 0:15 1.0 TIMESERIES TS1
[SUBCATCHMENTS]
;roof
S1 RG1 J1 5 50 500 0.5 0
S2 RG1 J2 3 25 300 1.0 0
[SUBAREAS]
S1 0.01 0.1 0.05 0.05 25 OUTLET
S2 0.01 0.1 0.05 0.05 25 OUTLET
[INFILTRATION]
S1 3.0 0.5 4 7 0
S2 3.0 0.5 4 7 0
[JUNCTIONS]
;upstream manhole
J1 100 10 0 0 0
J2 98 10 0 0 0
J3 96 10 0 0 0
J4 94 10 0 0 0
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
            var nodes = doc.Nodes.Cast<Node>().Select(n => $"{n.Label}:{n.NodeType}:{n.InvertElevation}:{(n as SSANode)?.RimElevation}");
            var links = doc.Links.Cast<Link>().Select(l => $"{l.Label}:{l.GetType().Name}:{l.FromNode.Label}>{l.ToNode.Label}:{(l as Pipe)?.ShapeType}{(l as OpenChannel)?.ShapeType}");
            var cnodes = doc.ControlNodes.Cast<ControlNode>().Select(c => $"{c.Label}:{c.ControlNodeType}:{c.FromNode.Label}>{c.ToNode.Label}");
            var curves = doc.Curves.Select(c => $"{c.Label}:{c.CurveType}:{c.CurveData.Count()}");
            var of = (Outfall)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "OUT1");
            var fd = (FlowDiversion)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "D1");
            var or = (Orifice)doc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, "OR1");
            return string.Join(" ", nodes.Concat(links).Concat(cnodes).Concat(curves)) +
                $" areas={doc.Areas.Count} rg={doc.RainGages.Count()} ts={doc.TimeSeriesList.Count()} pat={doc.Patterns.Count()}" +
                $" pol={doc.Pollutants.Count()} lu={doc.PollutantLandTypes.Count()} snow={doc.AnalysisOption.IsComputeSnowMelt}" +
                $" gate={of.IsFlapGate} wsel={fd.IntialWSEL} close={or.OpenCloseTime.TotalSeconds} inf={doc.ProjectOptions.InfiltrationMethod}";
        }

        [Fact]
        public void ReadImportsEveryElementKind()
        {
            SSADocument doc = Read(Model, out READ_ERROR_CODES code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            Assert.Equal(4, doc.GetJunctions().Count);
            Assert.Equal(98, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J2").InvertElevation);
            Assert.Equal("upstream manhole", doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "J1").Description);
            Assert.Equal(NODE_TYPE.STORAGE, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "ST1").NodeType);
            Assert.Equal(NODE_TYPE.FLOW_DIVERSION, doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "D1").NodeType);
            Assert.Equal(PIPE_SHAPE_TYPE.RECTANGULAR, ((Pipe)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C2")).ShapeType);
            Assert.Equal(PIPE_SHAPE_TYPE.HORSE_SHOE, ((Pipe)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C6")).ShapeType);
            Assert.Equal(OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL, ((OpenChannel)doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C3")).ShapeType);
            Link c3 = doc.GetLink(LINK_SEARCH_ON.ON_LABEL, "C3");
            Assert.Equal("J3", c3.FromNode.Label);
            Assert.Equal("D1", c3.ToNode.Label);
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
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new InpAccess().Write(doc, path, mode, AINP.SECTION_WRITING_MODE.INP));
            string written = File.ReadAllText(path);
            File.Delete(path);
            Assert.DoesNotContain("[]", written);
            Assert.Contains("IGNORE_SNOWMELT", written);
            SSADocument back = Read(written, out code);
            Assert.Equal(READ_ERROR_CODES.SUCCESS, code);
            Assert.Equal(Signature(doc), Signature(back));
        }

        [Theory]
        [InlineData("[JUNCTIONS]\nJ1 100\n")]
        [InlineData("[OPTIONS]\nNO_SUCH_OPTION 1\n")]
        public void BadLinesGiveAnErrorCode(string text)
        {
            Read(text, out READ_ERROR_CODES code);
            Assert.Equal(READ_ERROR_CODES.INVALID_FILE, code);
            Assert.Equal(READ_ERROR_CODES.FILE_NOT_PRESENT, new InpAccess().Read(new SSADocument(), "/no/such/file.inp"));
        }
    }
}
