/*
 * Tests the loading of mapping definitions from a file whose path is written to the local-machine
 * registry and read back. The tests then check how Civil part names and IPRM manhole types are
 * looked up. Each test must call ShippedMappingFile before LoadMappingDefinitions, because the
 * path comes from that registry round trip. That means the run needs write access to the
 * local-machine hive.
 */
using System;
using System.Collections;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Microsoft.Win32;
using Xunit;

namespace Autodesk.SOLLETRO.Tests
{
    public class XMLMappingTests
    {
        /// <summary>Points the Civil and IPRM registry values at the shipped file, as a run must, and reads it back as the callers do.</summary>
        internal static string ShippedMappingFile(string Product)
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MappingDefinitions.xml");
            // Both product keys get the same path on every call, so either product name reads back
            // the shipped file.
            foreach (string key in new[] { @"Software\Autodesk\SSA\R6.0\Civil", @"Software\Autodesk\SSA\R6.0\IPRM" })
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue("MappingDefinitionLocation", shipped);
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"Software\Autodesk\SSA\R6.0\" + Product))
                return k.GetValue("MappingDefinitionLocation").ToString();
        }

        [Fact]
        public void ShippedFileMapsCivilPartsAndIPRMTypes()
        {
            XMLMapping civil = new XMLMapping();
            Assert.True(civil.LoadMappingDefinitions(ShippedMappingFile("Civil")));

            Hashtable pipe;
            Assert.True(civil.MapCivilToSSAPipe.TryGetValue("Concrete Circular Pipe", out pipe));
            Assert.Equal("CIRCULAR", pipe[XML_SSA_PIPE_ATTRIBUTE.ss_name]);
            Assert.Equal("Circular concrete pipe", civil.GetPartDescription("Concrete Circular Pipe"));
            Assert.Equal(PIPE_SHAPE_TYPE.CIRCULAR, ((Pipe)civil.m_MapCivilToSSAType["Concrete Circular Pipe"]).ShapeType);
            // A part name found in the pipe map is expected to be absent from the culvert map.
            Assert.False(civil.MapCivilToSSACulvert.ContainsKey("Concrete Circular Pipe"));

            // A name missing from the file must be absent from every lookup, and its description
            // falls back to an empty string.
            Assert.False(civil.m_MapCivilToSSAType.Contains("Plastic Pipe"));
            Assert.False(civil.MapCivilToSSAPipe.TryGetValue("Plastic Pipe", out pipe));
            Assert.Equal(string.Empty, civil.GetPartDescription("Plastic Pipe"));

            XMLMapping iprm = new XMLMapping();
            Assert.True(iprm.LoadMappingDefinitions(ShippedMappingFile("IPRM")));
            Assert.True(iprm.m_MapIPRMManholeToSSAType.Contains("FREE OUTFALL"));
            // The template entry goes through Duplicate before its outfall type is checked.
            Outfall outfall = (Outfall)SSADocument.Duplicate(iprm.m_MapIPRMManholeToSSAType["FREE OUTFALL"] as Data.Entity);
            Assert.Equal(OUTFALL_TYPE.FREE, outfall.OutfallType);
        }

        [Fact]
        public void MissingFileIsNotLoadedAndUnmatchedElementKeepsItsPart()
        {
            XMLMapping map = new XMLMapping();
            // A fresh GUID file name ensures the path does not exist, so loading must report false
            // and add no entries.
            Assert.False(map.LoadMappingDefinitions(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
            Assert.Empty(map.m_MapCivilToSSAType);

            // This load's result is not asserted, because the first test already covers it.
            map.LoadMappingDefinitions(ShippedMappingFile("Civil"));
            Pipe ellipse = new Pipe();
            ellipse.SetShape(PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE);
            // A horizontal-ellipse pipe is expected to switch to the elliptical part, while a
            // default pipe keeps the part it was given.
            Assert.Equal("Concrete Elliptical Pipe", map.GetMatchingGUID(ellipse, "Concrete Circular Pipe", new SSADocument()));
            Assert.Equal("Concrete Circular Pipe", map.GetMatchingGUID(new Pipe(), "Concrete Circular Pipe", new SSADocument()));
        }
    }
}
