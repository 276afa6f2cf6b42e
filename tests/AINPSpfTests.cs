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

namespace Autodesk.SOLLETRO.Tests
{
    public class AINPSpfTests
    {
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ainp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // inlet IN1 - pipe - junction J1; subbasins S1, S2 (no hydrology data)
        private static SSADocument Skeleton()
        {
            SSADocument doc = new SSADocument();
            Inlet in1 = new Inlet { Label = "IN1", EntityHandle = 1, NodeType = NODE_TYPE.INLET, InsertPoint = new Point3d(0, 0, 0) };
            Junction j1 = new Junction { Label = "J1", EntityHandle = 2, NodeType = NODE_TYPE.JUNCTION, InvertElevation = 90, InsertPoint = new Point3d(10, 0, 0) };
            doc.Nodes.Add(in1);
            doc.Nodes.Add(j1);
            Pipe p = new Pipe { Label = "P1", EntityHandle = 5, FromNode = in1, ToNode = j1, Vertices = new VertexIterator() };
            p.SetShape(PIPE_SHAPE_TYPE.CIRCULAR, 1.5);
            doc.Links.Add(p);
            doc.Areas.Add(new Subbasin { Label = "S1", EntityHandle = 3 });
            doc.Areas.Add(new Subbasin { Label = "S2", EntityHandle = 4 });
            return doc;
        }

        // the skeleton with HEC-1 / Papadakis-Kazan hydrology, subbasin data, an inlet with a part number and an inlet curve
        private static SSADocument Model()
        {
            SSADocument doc = Skeleton();
            doc.ProjectOptions.HydrologyMethod = HYDROLOGY_METHOD.HEC_1;
            doc.ProjectOptions.TimeofConc = TOC_METHOD.PAPADAKIS_KAZAN;
            doc.ProjectOptions.MinAllowableTOC = 7.5;
            Subbasin s1 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S1");
            Subbasin s2 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2");
            PAPADAKIS_KAZAN pk = s1.PapadakisKazan; pk.IsDirectKb = true; pk.Kb = 0.25; pk.B = 0.05; s1.PapadakisKazan = pk;
            pk = s2.PapadakisKazan; pk.IsDirectKb = false; pk.M = -0.007; pk.B = 0.03; s2.PapadakisKazan = pk;
            foreach (Subbasin sb in new[] { s1, s2 })
            {
                HEC1 h = sb.HEC1; h.Clark.StorageCoefficient = 0.4; h.Clark.TimeAreaCurveHandle = -1; h.Clark.IsTimeAreaCurve = sb == s1;
                h.SCSDimensionless.LagTime = 12; sb.HEC1 = h;
                SUBAREA sa = sb.SubArea; sa.FlowLength = 250; sb.SubArea = sa;
            }
            Inlet in1 = (Inlet)doc.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1");
            in1.PartNumber = "P-12\"A";
            in1.NumberOfInlets = 2;
            Curve c = new Curve { Label = "FC1", EntityHandle = 10, CurveType = CURVE_TYPE.INLET_FLOW, CurveData = new VertexIterator() };
            c.CurveData.Add(new Point3d(0, 0, 0));
            c.CurveData.Add(new Point3d(1.5, 2, 0));
            doc.Curves.Add(c);
            return doc;
        }

        // the data lines of each [SECTION] of an .ainp file
        private static Dictionary<string, string> Sections(string file)
        {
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
            string dir = TempDir(), first = Path.Combine(dir, "a.ainp"), second = Path.Combine(dir, "b.ainp");
            SSADocument model = Model();
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new AINPAccess().Write(model, first, dir + "/", Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.AINP));

            SSADocument read = Skeleton();
            Assert.Equal(READ_ERROR_CODES.SUCCESS, new AINPAccess().Read(read, first));
            Assert.Equal("P-12\"A", ((Inlet)read.GetNode(NODE_SEARCH_ON.ON_LABEL, "IN1")).PartNumber); // the writer escapes it in the model itself
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new AINPAccess().Write(read, second, dir + "/", Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.AINP));

            var written = Sections(first);
            var reread = Sections(second);
            // sections with a writer and a reader come back the same; these have a writer only
            string[] writeOnly = { "[PHYSICAL_HEC1]", "[SNYDER_HEC1]", "[USER_DEFINED_HEC1]", "[CO-ORDINATES]" };
            foreach (string section in written.Keys.Except(writeOnly))
                Assert.True(reread.ContainsKey(section) && written[section] == reread[section], section + "\n" + written[section] + "---\n" + (reread.ContainsKey(section) ? reread[section] : "<none>"));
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

            Assert.Equal(READ_ERROR_CODES.FILE_NOT_PRESENT, new AINPAccess().Read(Skeleton(), Path.Combine(dir, "none.ainp")));
        }

        [Fact]
        public void SpfWrittenAndReadIntoNewDocumentGivesTheModel()
        {
            string dir = TempDir(), spf = Path.Combine(dir, "project.spf");
            SSADocument model = Model();
            Assert.Equal(WRITE_ERROR_CODES.SUCCESS, new SpfAccess().WriteSpfFile(model, spf, Path.Combine(dir, "tmp")));

            SSADocument doc = new SSADocument();
            Assert.Equal(SPF_READ_ERROR_CODES.SUCCESS, new SpfAccess().ReadSpfFile(doc, spf));
            Assert.Equal(new[] { "IN1", "J1" }, doc.Nodes.Select(n => n.Label).OrderBy(l => l));
            Assert.Equal("P1", doc.Links.Single().Label);
            Subbasin s2 = (Subbasin)doc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, "S2");
            Assert.Equal(-0.007, s2.PapadakisKazan.M);
            Assert.Equal(HYDROLOGY_METHOD.HEC_1, doc.ProjectOptions.HydrologyMethod);

            // not a zip: INVALID_FILE; a zip without the .ainp: the failed read is reported
            string notSpf = Path.Combine(dir, "model.inp");
            File.WriteAllText(notSpf, "[TITLE]\n");
            Assert.Equal(SPF_READ_ERROR_CODES.INVALID_FILE, new SpfAccess().ReadSpfFile(new SSADocument(), notSpf));
            string broken = Path.Combine(dir, "broken.spf");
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
