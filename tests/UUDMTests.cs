/*
 * Builds wastewater databases in memory from a class dictionary, feature classes, type domains and
 * features, registers each one under a unique name, and imports it with UUDMInterop after pointing
 * the registry at the "IPRM" mapping file. The tests check the nodes, control nodes, links and
 * subbasins that result, the units a foot document gets, the types chosen when mapping entries
 * name unknown SSA types, and that an unknown database type is refused. Schema builds the tables
 * and domains, Network adds the features and registers the database, and Import runs one interop
 * call on it.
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
using Autodesk.SOLLETRO.SSA.UUDMInterop;
using Topobase.Data;
using Topobase.Data.UnitSupport;
using Topobase.Graphic;
using Microsoft.Win32;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class UUDMTests
    {
        /// <summary>
        /// NameValues alternates attribute name and value, so "NAME_NUMBER", "MH 11" sets one
        /// attribute. An odd count throws on the missing value. The feature class is looked up by
        /// name.
        /// </summary>
        internal static Feature Add(Database Db, string ClassName, long FID, Geometry Geom, params object[] NameValues)
        {
            Feature NewFeature = new Feature(FID, Geom);
            for (int i = 0; i < NameValues.Length; i += 2)
                NewFeature.Attributes.Add((string)NameValues[i], NameValues[i + 1]);
            Db.FeatureClasses[ClassName].Add(NewFeature);
            return NewFeature;
        }

        /// <summary>
        /// XY holds x,y pairs and every point gets the same Z, so Line(0, 0, 0, 20, 5) is the piece
        /// from (0,0) to (20,5).
        /// </summary>
        private static LineString Line(double Z, params double[] XY)
        {
            LineString NewLine = new LineString();
            for (int i = 0; i < XY.Length; i += 2)
                NewLine.Add(new LinePoint(XY[i], XY[i + 1], Z));
            return NewLine;
        }

        /// <summary>
        /// The corners go (X0,Y0), (X1,Y0), (X1,Y1), (X0,Y1) with no repeated first point.
        /// Rect(0,0,100,100) therefore has four vertices and covers 10000 square units, which the
        /// metre test reads back as 1.0.
        /// </summary>
        private static Polygon Rect(double X0, double Y0, double X1, double Y1)
        {
            Polygon NewArea = new Polygon();
            foreach (double[] p in new[] { new[] { X0, Y0 }, new[] { X1, Y0 }, new[] { X1, Y1 }, new[] { X0, Y1 } })
                NewArea.Add(new Topobase.Graphic.Point(p[0], p[1]));
            return NewArea;
        }

        /// <summary>A wastewater database in the Topobase stand-in: its class dictionary, feature classes and type domains</summary>
        internal static Database Schema()
        {
            Database Db = new Database();
            string[] Names = { "WW_MANHOLE", "WW_PUMP", "WW_DISCHARGE", "WW_OUTFALL", "WW_SUB_DRAIN_AREA", "WW_SECTION", "WW_INTERMEDIATE_POINT", "WW_FITTING" };
            // Class ids are list positions counted from 1: manhole 1, pump 2, discharge 3, outfall
            // 4, sub-drain area 5, section 6, intermediate point 7. Network uses these ids as
            // F_CLASS_ID_ATTR.
            Db.Tables["TB_DICTIONARY"] = Names.Select((n, i) => { Row r = new Row(); r.Attributes.Add("F_CLASS_ID", i + 1); r.Attributes.Add("F_CLASS_NAME", n); return r; }).ToList();
            foreach (string n in new[] { "WW_POINT", "WW_LINE", "WW_SECTION", "WW_SUB_DRAIN_AREA", "WW_HYD_FREE_OUTFALL", "WW_HYD_OUTFALL", "WW_HYD_PUMP", "WW_HYD_DISCHARGE" })
                Db.FeatureClasses.Add(new FeatureClass(n, n == "WW_SECTION" ? 6 : n == "WW_SUB_DRAIN_AREA" ? 5 : 100 + Db.FeatureClasses.Count()));
            foreach (string[] d in new[] { new[] { "WW_BOUNDARY_CONDITION_TBD", "Free outfall" }, new[] { "WW_OUTFALL_TYPE_TBD", "Weir" }, new[] { "WW_DISCHARGE_TYPE_TBD", "Throttle" }, new[] { "WW_PROFILE_TBD", "Circular", "Egg" } })
            {
                Domain NewDomain = new Domain(d[0]);
                // Entries are keyed from 1 in list order, so id 1 means "Free outfall", "Weir",
                // "Throttle" or "Circular", and profile id 2 means "Egg".
                for (int i = 1; i < d.Length; i++) NewDomain.Entries.Add(i, d[i]);
                Db.Domains.Add(NewDomain);
            }
            return Db;
        }

        /// <summary>
        /// A wastewater document in the Topobase stand-in: manholes 11-14 (13 a free outfall), intermediate
        /// point 15, pump 16 (12 to 14), discharge 17 (14 to 13), outfall 18 (14 to 13), sections 21-23 with
        /// line pieces, sub-drain areas 31 and 32
        /// </summary>
        private static string Network(MeasuringUnit LengthUnit)
        {
            Database Db = Schema();
            // This length unit is the only setting the foot test changes.
            Db.DefaultDocumentSettings.UnitSettings.LengthUnit = LengthUnit;

            // Each row holds FID, x, y and bottom elevation.
            double[][] Manholes = { new double[] { 11, 0, 0, 100 }, new double[] { 12, 100, 0, 99 }, new double[] { 13, 200, 0, 98 }, new double[] { 14, 100, 50, 99.5 } };
            foreach (double[] m in Manholes)
                Add(Db, "WW_POINT", (long)m[0], new Topobase.Graphic.Point(m[1], m[2]), "F_CLASS_ID_ATTR", 1, "NAME_NUMBER", "MH " + m[0], "BOTTOM_ELEVATION", m[3], "DEPTH", 3.0);
            // Record 41 points at manhole 13 through FID_PARENT. Its boundary condition 1 ("Free
            // outfall") is what makes 13 import as an outfall.
            Add(Db, "WW_HYD_FREE_OUTFALL", 41, null, "FID_PARENT", 13, "ID_BOUNDARY_CONDITION", 1);
            // The Z of 102.5 is read back as the point's rim elevation.
            Add(Db, "WW_POINT", 15, new Topobase.Graphic.Point(50, 0), "F_CLASS_ID_ATTR", 7, "NAME_NUMBER", "IP", "BOTTOM_ELEVATION", 99.5, "Z", 102.5);
            Add(Db, "WW_POINT", 16, new Topobase.Graphic.Point(100, 25), "F_CLASS_ID_ATTR", 2, "NAME_NUMBER", "P1");
            Add(Db, "WW_HYD_PUMP", 42, null, "FID_PARENT", 16, "FID_INPUT_MANHOLE", 12, "FID_OUTPUT_MANHOLE", 14);
            // Discharge type 1 ("Throttle") imports as an orifice with crest 99.2 and the 0.6
            // coefficient from record 43.
            Add(Db, "WW_POINT", 17, new Topobase.Graphic.Point(150, 25), "F_CLASS_ID_ATTR", 3, "NAME_NUMBER", "D1", "ID_DISCHARGE_TYPE", 1, "MIN_THRESHOLD_ELEVATION", 99.2);
            Add(Db, "WW_HYD_DISCHARGE", 43, null, "FID_PARENT", 17, "FID_INPUT_MANHOLE", 14, "FID_OUTPUT_MANHOLE", 13, "OVERALL_COEFFICIENT", 0.6);
            Add(Db, "WW_POINT", 18, new Topobase.Graphic.Point(150, 40), "F_CLASS_ID_ATTR", 4, "NAME_NUMBER", "O1", "ID_OUTFALL_TYPE", 1);
            Add(Db, "WW_HYD_OUTFALL", 44, null, "FID_PARENT", 18, "FID_INPUT_MANHOLE", 14, "FID_OUTPUT_MANHOLE", 13, "DISCHARGE_COEFFICIENT", 3.1);

            // Profile 1 is circular. Section 22 uses profile 2 ("Egg") and is the only section
            // with friction and a maximum flow. Section 23 has no profile.
            Add(Db, "WW_SECTION", 21, null, "NAME_NUMBER", "S1", "FID_START_MANHOLE", 11, "FID_END_MANHOLE", 15, "ID_PROFILE", 1, "DIMENSION_1", 0.3);
            Add(Db, "WW_SECTION", 22, null, "NAME_NUMBER", "S2", "FID_START_MANHOLE", 15, "FID_END_MANHOLE", 12, "ID_PROFILE", 2, "DIMENSION_1", 0.5, "HYDRAULIC_FRICTION", 0.013, "MAX_FLOW", 0.1);
            Add(Db, "WW_SECTION", 23, null, "NAME_NUMBER", "S3", "FID_START_MANHOLE", 12, "FID_END_MANHOLE", 13);
            // section 21 in two pieces, the far one first; section 23's line has a Z (its ends on the nodes were kept)
            Add(Db, "WW_LINE", 51, Line(0, 20, 5, 40, 5, 50, 0), "F_CLASS_ID_ATTR", 6, "FID_ATTR", 21);
            // Line pieces join their section through FID_ATTR and class id 6. Taking 52 before 51
            // gives (0,0),(20,5),(40,5),(50,0), whose inner points the test expects.
            Add(Db, "WW_LINE", 52, Line(0, 0, 0, 20, 5), "F_CLASS_ID_ATTR", 6, "FID_ATTR", 21);
            Add(Db, "WW_LINE", 53, Line(98.5, 100, 0, 200, 0), "F_CLASS_ID_ATTR", 6, "FID_ATTR", 23);

            Add(Db, "WW_SUB_DRAIN_AREA", 31, Rect(0, 0, 100, 100), "NAME_NUMBER", "A1", "FID_MANHOLE", 11);
            Add(Db, "WW_SUB_DRAIN_AREA", 32, Rect(100, 0, 200, 50), "NAME_NUMBER", "A2", "FID_MANHOLE", 12);

            // A new Guid on each call keeps each test's registered database apart.
            string Name = "uudm-" + Guid.NewGuid() + ".sqlite";
            Database.Register(Name, Db);
            return Name;
        }

        private static SSADocument Import(MeasuringUnit LengthUnit, string MappingFile = null)
        {
            // The shipped mapping is set first. A given MappingFile then overwrites the
            // MappingDefinitionLocation value under the LocalMachine key, so the import reads that
            // file instead.
            XMLMappingTests.ShippedMappingFile("IPRM");
            if (MappingFile != null)
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"Software\Autodesk\SSA\R6.0\IPRM")) k.SetValue("MappingDefinitionLocation", MappingFile);
            UUDMInterop Interop = new UUDMInterop();
            // A false return fails the test before CurrentDocument is read.
            Assert.True(Interop.ImportTopobaseDB("SQLite", Network(LengthUnit), "", "", -1, ""));
            return Interop.CurrentDocument;
        }

        [Fact]
        public void ImportsWastewaterNetwork()
        {
            SSADocument Doc = Import(MeasuringUnit.Meter);

            // Manhole 13 is absent here because it imports as an outfall, while point 15 counts as
            // a junction.
            Assert.Equal(new long[] { 11, 12, 14, 15 }, Doc.GetJunctions().Select(j => j.EntityHandle).OrderBy(h => h));
            Assert.Equal(NODE_TYPE.OUTFALL, Doc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, 13).NodeType);
            Assert.Equal(102.5, ((SSANode)Doc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, 15)).RimElevation);

            ControlNode[] Ctrl = Doc.ControlNodes.OrderBy(c => c.EntityHandle).ToArray();
            Assert.Equal(new long[] { 16, 17, 18 }, Ctrl.Select(c => c.EntityHandle));
            Assert.IsType<Pump>(Ctrl[0]);
            // The pump's ToNode comes from record 42's FID_OUTPUT_MANHOLE.
            Assert.Equal(14, Ctrl[0].ToNode.EntityHandle);
            Assert.Equal(0.6, Assert.IsType<Orifice>(Ctrl[1]).Cofficent);
            Assert.Equal(99.2, ((Orifice)Ctrl[1]).CrestElevation);
            Assert.Equal(3.1, Assert.IsType<Weir>(Ctrl[2]).DischargeCofficent);

            SSALink[] Links = Doc.Links.Cast<SSALink>().OrderBy(l => l.EntityHandle).ToArray();
            Assert.Equal(new long[] { 21, 22, 23 }, Links.Select(l => l.EntityHandle));
            Assert.Equal(15, Links[0].ToNode.EntityHandle);
            // pieces joined in order, the ends on the nodes dropped
            Assert.Equal(new[] { 20.0, 5, 40, 5 }, Links[0].Vertices.SelectMany(v => new[] { v.XCoor, v.YCoor }));
            // Section 23's line holds only its two node positions, so nothing is left once the
            // ends are dropped.
            Assert.Empty(Links[2].Vertices);
            Assert.Equal(PIPE_SHAPE_TYPE.EGG, ((Pipe)Links[1]).ShapeType);
            Assert.Equal(0.013, Links[1].PhysicalProps.ManningRoughness);
            Assert.Equal(0.1, Links[1].FlowProps.MaxFlow);
            // no HYDRAULIC_FRICTION: the model defaults stay
            Assert.Equal(0.015, Links[0].PhysicalProps.ManningRoughness);
            Assert.Equal(0.5, Links[0].FlowProps.EntranceLosses);
            // Section 21 starts at manhole 11, whose bottom elevation of 100 becomes its inlet
            // invert.
            Assert.Equal(100.0, Links[0].PhysicalProps.InletInvertElevation);

            Subbasin[] Areas = Doc.Areas.Cast<Subbasin>().OrderBy(a => a.EntityHandle).ToArray();
            // Outlet handles come from each area's FID_MANHOLE.
            Assert.Equal(new long[] { 11, 12 }, Areas.Select(a => a.OutletHandle));
            Assert.Equal(new[] { 1.0, 0.5 }, Areas.Select(a => a.AreaMeasured));
            Assert.Equal(4, Areas[0].ListVertices.Count());
        }

        [Fact]
        public void FootDocumentGivesUSUnitsAndAcres()
        {
            SSADocument Doc = Import(MeasuringUnit.Foot);

            Assert.Equal(UNIT_SYSTEM.US, Doc.ProjectOptions.UnitSystem);
            Assert.Equal(AREA_UNIT.AC, Doc.ProjectOptions.SubbasinDefaults.AreaUnit);
            // The expected values divide the metre test's figures: 10000 / 4046.8564224 is about
            // 2.4711, and 100 / 0.3048 is about 328.084.
            Assert.Equal(10000 / 4046.8564224, Doc.Areas.Cast<Subbasin>().Single(a => a.EntityHandle == 31).AreaMeasured, 9);
            Assert.Equal(100 / 0.3048, ((SSANode)Doc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, 11)).InvertElevation, 9);
            // m3/s to cfs (was the l/s factor, 1000 times too small)
            Assert.Equal(0.1 * 35.314667, Doc.Links.Cast<SSALink>().Single(l => l.EntityHandle == 22).FlowProps.MaxFlow, 9);
        }

        [Fact]
        public void TypeTheMappingCantBuildGetsTheDefault()
        {
            // the profile, outfall and discharge types map to SSA types that don't exist: the section was dropped (and the outfall and discharge)
            string Shipped = File.ReadAllText(XMLMappingTests.ShippedMappingFile("IPRM"));
            string Mapping = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Each Replace must match the shipped text exactly. If one doesn't, that entry stays
            // as shipped and the asserts below see the shipped types.
            File.WriteAllText(Mapping, Shipped.Replace("SSAType=\"Pipe\" SHAPE=\"EGG\"", "SSAType=\"Sewer\"").Replace("<Outfall Name=\"Weir\" SSAType=\"Weir\"", "<Outfall Name=\"Weir\" SSAType=\"Gate\"").Replace("<Discharge Name=\"Throttle\" SSAType=\"Orifice\"", "<Discharge Name=\"Throttle\" SSAType=\"Valve\""));
            SSADocument Doc = Import(MeasuringUnit.Meter, Mapping);
            // The import has already read the temporary mapping by the time Import returns, so it
            // can be deleted here.
            File.Delete(Mapping);

            // Expected types for the unbuildable entries: a circular pipe for section 22, a weir
            // for discharge 17 and an outlet for outfall 18.
            Assert.Equal(PIPE_SHAPE_TYPE.CIRCULAR, Assert.IsType<Pipe>(Doc.Links.Cast<SSALink>().Single(l => l.EntityHandle == 22)).ShapeType);
            Assert.IsType<Weir>(Doc.ControlNodes.Single(c => c.EntityHandle == 17));
            Assert.IsType<Outlet>(Doc.ControlNodes.Single(c => c.EntityHandle == 18));
        }

        [Fact]
        public void UnknownDatabaseTypeIsRefused()
        {
            // An unknown type name gives false rather than an exception.
            Assert.False(new UUDMInterop().ImportTopobaseDB("Access", "x", "", "", -1, ""));
        }
    }
}
