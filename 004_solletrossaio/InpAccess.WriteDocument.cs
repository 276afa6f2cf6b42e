/*
 * Writes an SSADocument to an INP text stream, one bracketed section at a time, in a fixed order.
 * WriteSSAEntities is the driver: it calls each section writer only when the document holds data
 * for that section. It also reads m_SectionWritingMode, which decides whether display sections
 * (map, coordinates, vertices, polygons, backdrop) or simulation-only sections (report, temp path)
 * are written. Section writers such as WriteTitle emit their header through WriteSectionTag, whose
 * output depends on m_WritingMode. Exceptions pass back to the caller unchanged, so a failure can
 * leave earlier sections already in the stream.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;


namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {

        #region Private Methods
        // write ssa entities to last specified files
        private bool WriteSSAEntities(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            // A freshly initialized default object is the reference value: the evaporation section
            // is written only when the document's data differs from it, as judged by the Equals of
            // the EVAPORATION type.
            Data.Climate.EVAPORATION evap_defaults;
            evap_defaults = new Data.Climate.EVAPORATION();
            evap_defaults.InitDefaults();

            // Same approach as evaporation: the temperature section is skipped while the
            // document's data equals a default-initialized TEMPRATURE.
            Data.Climate.TEMPRATURE temp_defaults;
            temp_defaults = new Data.Climate.TEMPRATURE();
            temp_defaults.InitDefaults();

            try
            {
                // An empty title produces no TITLE section.
                if (CurrDoc.Title != string.Empty)
                    WriteTitle(CurrDoc, InpStreamWriter);
                // Both option objects must be present before the options section is written.
                if (CurrDoc.ProjectOptions != null && CurrDoc.AnalysisOption != null)
                    WriteOptions(CurrDoc, InpStreamWriter);
                if (!CurrDoc.Climatology.EvaporationData.Equals(evap_defaults))
                    WriteEvaporation(CurrDoc, InpStreamWriter);
                if (!CurrDoc.Climatology.TempratureData.Equals(temp_defaults))
                    WriteTemprature(CurrDoc, InpStreamWriter);
                // The order of these calls is the order of sections in the output. Most guards
                // test for null and for at least one item, so an empty collection writes no
                // section header.
                if (CurrDoc.RainGages != null && CurrDoc.RainGages.Count() > 0)
                    WriteRaingage(CurrDoc, InpStreamWriter);
                // The document's Areas drive three consecutive sections (subbasin, subarea,
                // infiltration); aquifers come next, followed by groundwater, which is again
                // driven by Areas.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSubbasin(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSubarea(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteInfiltration(CurrDoc, InpStreamWriter);
                if (CurrDoc.Aquifers != null && CurrDoc.Aquifers.Count() > 0)
                    WriteAquifers(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteGroundwater(CurrDoc, InpStreamWriter);
                if (CurrDoc.SnowPacks != null && CurrDoc.SnowPacks.Count() > 0)
                    WriteSnowpacks(CurrDoc, InpStreamWriter);
                // Each node section is written only if SearchNodes finds at least one node of that
                // type.
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.JUNCTION).Count > 0)
                    WriteJunctions(CurrDoc, InpStreamWriter);
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.OUTFALL).Count > 0)
                    WriteOutfalls(CurrDoc, InpStreamWriter);
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.FLOW_DIVERSION).Count > 0)
                    WriteDividers(CurrDoc, InpStreamWriter);
                // INLET nodes drive two sections: this one, and the road link section further
                // down.
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.INLET).Count > 0)
                    WriteDivInletProp(CurrDoc, InpStreamWriter);
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.STORAGE).Count > 0)
                    WriteStorageNode(CurrDoc, InpStreamWriter);
                // Conduits are written only for links whose type is CONVEYANCE_LINK.
                if (CurrDoc.Links.SearchLinks(SOLLETRO.Data.LINK_SEARCH_ON.ON_LINK_TYPE,
                    SOLLETRO.Data.LINK_TYPE.CONVEYANCE_LINK).Count > 0)
                    WriteConduits(CurrDoc, InpStreamWriter);
                // Pumps, orifices, weirs and outlets are looked up among the control nodes, not
                // among Nodes or Links.
                if (CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.PUMP).Count > 0)
                    WritePumps(CurrDoc, InpStreamWriter);
                if (CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.ORIFICE).Count > 0)
                    WriteOrifices(CurrDoc, InpStreamWriter);
                if (CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.WEIR).Count > 0)
                    WriteWeirs(CurrDoc, InpStreamWriter);
                if (CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.OUTLET).Count > 0)
                    WriteOutlets(CurrDoc, InpStreamWriter);
                if (CurrDoc.Nodes.SearchNodes(SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE,
                    SOLLETRO.Data.NODE_TYPE.INLET).Count > 0)
                    WriteRoadlink(CurrDoc, InpStreamWriter);
                // Any one of three conditions triggers the cross-section section. For example, a
                // document with one weir and no conduits still gets it.
                if (CurrDoc.Links.SearchLinks(SOLLETRO.Data.LINK_SEARCH_ON.ON_LINK_TYPE,
                    SOLLETRO.Data.LINK_TYPE.CONVEYANCE_LINK).Count > 0 ||
                    CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.WEIR).Count > 0 ||
                    CurrDoc.ControlNodes.SearchNodes(SOLLETRO.Data.CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE,
                    SOLLETRO.Data.CONTROL_NODE_TYPE.ORIFICE).Count > 0)
                    WriteXSection(CurrDoc, InpStreamWriter);
                // Transects are driven by the irregular cross-section list and are written after
                // the cross sections.
                if (CurrDoc.IrregularXSectList != null && CurrDoc.IrregularXSectList.Count() > 0)
                    WriteTransects(CurrDoc, InpStreamWriter);
                // Losses use the same conveyance-link test as conduits.
                if (CurrDoc.Links.SearchLinks(SOLLETRO.Data.LINK_SEARCH_ON.ON_LINK_TYPE,
                    SOLLETRO.Data.LINK_TYPE.CONVEYANCE_LINK).Count > 0)
                    WriteLosses(CurrDoc, InpStreamWriter);
                if (CurrDoc.ControlRules != null && CurrDoc.ControlRules.Count() > 0)
                    WriteControls(CurrDoc, InpStreamWriter);
                // Only a null check applies here, so a non-null but empty Pollutants collection
                // still reaches WritePollutant.
                if (CurrDoc.Pollutants != null)
                    WritePollutant(CurrDoc, InpStreamWriter);
                if (CurrDoc.PollutantLandTypes != null && CurrDoc.PollutantLandTypes.Count() > 0)
                    WriteLanduses(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteCoverages(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteLoadings(CurrDoc, InpStreamWriter);
                // PollutantLandTypes drives three sections: landuses above, plus buildup and
                // washoff here.
                if (CurrDoc.PollutantLandTypes != null && CurrDoc.PollutantLandTypes.Count() > 0)
                    WriteBuildup(CurrDoc, InpStreamWriter);
                if (CurrDoc.PollutantLandTypes != null && CurrDoc.PollutantLandTypes.Count() > 0)
                    WriteWashoff(CurrDoc, InpStreamWriter);
                if (CurrDoc.Treatments != null && CurrDoc.Treatments.Count() > 0)
                    WriteTreatment(CurrDoc, InpStreamWriter);
                // Inflows drive both the inflow section and the dry-weather flow section.
                if (CurrDoc.Inflows != null && CurrDoc.Inflows.Count() > 0)
                    WriteInflows(CurrDoc, InpStreamWriter);
                if (CurrDoc.Inflows != null && CurrDoc.Inflows.Count() > 0)
                    WriteDWF(CurrDoc, InpStreamWriter);                    
                // RDIIHydrographs drive both the hydrograph section and the RDII section.
                if (CurrDoc.RDIIHydrographs != null && CurrDoc.RDIIHydrographs.Count() > 0)
                    WriteHydrograph(CurrDoc, InpStreamWriter);
                if (CurrDoc.RDIIHydrographs != null && CurrDoc.RDIIHydrographs.Count() > 0)
                    WriteRDII(CurrDoc, InpStreamWriter);
                if (CurrDoc.Curves != null && CurrDoc.Curves.Count() > 0)
                    WriteCurves(CurrDoc, InpStreamWriter);
                if (CurrDoc.TimeSeriesList != null && CurrDoc.TimeSeriesList.Count() > 0)
                    WriteTimeseries(CurrDoc, InpStreamWriter);
                if (CurrDoc.Patterns != null && CurrDoc.Patterns.Count() > 0)
                    WritePatterns(CurrDoc, InpStreamWriter);
                // In SIMULATION mode the map and the other display sections below are skipped. In
                // every other mode they are written when their data exists.
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    if (CurrDoc.DocExtents != null)
                        WriteMap(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    if (CurrDoc.Nodes != null && CurrDoc.Nodes.Count > 0)
                        WriteCoordinates(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Only a null check applies here, so WriteVertices is called even when the
                    // link collection is empty.
                    if (CurrDoc.Links != null)
                        WriteVertices(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    if (CurrDoc.Areas != null && CurrDoc.Areas.Count > 0)
                        WritePolygons(CurrDoc, InpStreamWriter);
                }
                // The report section is written only for simulation output, and only when at least
                // one of the two report flags is set.
                if (m_SectionWritingMode == AINP.SECTION_WRITING_MODE.SIMULATION)					// for Simulation INP
                {
                    if (CurrDoc.ProjectOptions.IsIncInputInOutputInOutRep ||
                    CurrDoc.ProjectOptions.IsIncControlActionInOutRep)
                        WriteReport(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Both null and empty backdrop paths skip the section.
                    if (CurrDoc.BackDropFile != string.Empty && CurrDoc.BackDropFile != null)
                        WriteBackDrop(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode == AINP.SECTION_WRITING_MODE.SIMULATION)					// for Simulation INP
                {
                    // The temp path section exists only in simulation output and needs a non-empty
                    // path.
                    if (CurrDoc.DocTempPath != null && CurrDoc.DocTempPath != "")
                        WriteTempPath(CurrDoc, InpStreamWriter);
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace. Sections written before the failure
                // remain in the stream.
                throw;
            }
            // True is returned only on success; failure is signalled by an exception, not by
            // false.
            return true;
        }

        /// <summary>
        /// Writes one section header line. The default name is used unless m_WritingMode is
        /// INPUT_DETAIL and the caller supplied a non-empty detail.
        /// </summary>
        private void WriteSectionTag(string DefaultValue, StreamWriter InpStreamWriter, string InputDetail)
        {
            try
            {
                // A null default name stays null, so WriteLine outputs an empty line.
                if (DefaultValue != null)
                {
                    // Wraps the name in brackets: "TITLE" becomes "[TITLE]".
                    DefaultValue = DefaultValue.Insert(0, "[");
                    DefaultValue = DefaultValue.Insert(DefaultValue.Length, "]");
                }

                // An empty or null detail falls back to the already bracketed default name, so
                // INPUT_DETAIL mode then writes the same tag as DEFAULT mode.
                if (string.IsNullOrEmpty(InputDetail))
                {
                    InputDetail = DefaultValue;
                }
                else
                {
                    InputDetail = InputDetail.Insert(0, "[");
                    InputDetail = InputDetail.Insert(InputDetail.Length, "]");
                }

                // Any writing mode other than INPUT_DETAIL falls through to the default tag.
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        InpStreamWriter.WriteLine(DefaultValue);
                        break;

                    case INP.WRITING_MODE.INPUT_DETAIL:
                        InpStreamWriter.WriteLine(InputDetail);
                        break;

                    default:
                        InpStreamWriter.WriteLine(DefaultValue);
                        break;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the tag, the title text and a trailing blank line. Because InputDetail is always
        /// empty here, the tag is "[TITLE]" in every writing mode.
        /// </summary>
        private void WriteTitle(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string InputDetail = string.Empty;
            try
            {
                WriteSectionTag(INP.INP_SECTIONS.TITLE.ToString(), InpStreamWriter, InputDetail);
                InpStreamWriter.WriteLine(CurrDoc.Title);
                // The blank line separates this section from the next section's header.
                InpStreamWriter.WriteLine(string.Empty);
            }
            catch
            {
                throw;
            }
        }

        #endregion

    }
}
