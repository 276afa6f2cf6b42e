/*
 * Writes a project document out as a text file made of sections. Each section starts with a
 * bracketed name line. WriteSSAEntities drives the output. It inspects the document's contents,
 * the m_SectionWritingMode field, the hydrology and time-of-concentration methods, and the
 * batch-run flag. For each section that applies, it calls one writer, always in the same fixed
 * order. Every writer appends to the same StreamWriter, so the order of the calls is the order of
 * the sections in the file. WriteVersion shows the pattern a section follows: a tag from
 * WriteSectionTag, then fixed-width key and value lines, then a blank line.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// This class contains the methods to retrive data from spf and write to .ain file and conversly.
    /// </summary>
    public partial class AINPAccess
    {
        #region Set Methods

        #region WriteSSAEntities

        /// <summary>
        /// Runs the section writers in sequence against one stream. Moving a call moves its section
        /// in the output. Many sections are guarded by m_SectionWritingMode != SIMULATION, so
        /// simulation mode writes only a subset of the sections. The method returns true once every
        /// applicable writer has finished. Any exception from a writer reaches the caller
        /// unchanged.
        /// </summary>
        bool WriteSSAEntities(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            try
            {
                //To write the SPF version and the Computational Engine version to the ain file
                if (m_SPFVersion != null && m_SPFVersion != "" && (m_BuildVersion != null && m_BuildVersion != ""))
                    WriteVersion(CurrDoc, InpStreamWriter);

                // Additional options are written whenever ProjectOptions exists, whatever the
                // writing mode.
                if (CurrDoc.ProjectOptions != null)
                    WriteAddtionalOption(CurrDoc, InpStreamWriter);

                // Three consecutive sections come from the IDF curve data, and each is guarded by
                // the same null check. Whenever the data is present, all three are written in this
                // order.
                if (CurrDoc.IDFCurveData != null) 
                    WriteIDEDATA(CurrDoc, InpStreamWriter);
                if (CurrDoc.IDFCurveData != null)
                    WriteIDFDATA(CurrDoc, InpStreamWriter);
                if (CurrDoc.IDFCurveData != null)
                    WriteIDEQUA2(CurrDoc, InpStreamWriter);

                // Nine subarea writers follow: sheet flow, shallow concentrated flow and channel
                // flow, each in A, B, C order. Each one needs at least one area in the document.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSheetflowSubareaA(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSheetflowSubareaB(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSheetflowSubareaC(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteShallowConcflowSubareaA(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteShallowConcflowSubareaB(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0) 
                    WriteShallowConcflowSubareaC(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteChannelFlowSubareaA(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteChannelFlowSubareaB(CurrDoc, InpStreamWriter);
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteChannelFlowSubareaC(CurrDoc, InpStreamWriter);

               // UH
                if (CurrDoc.DUHydroGraph.DHPoints != null && CurrDoc.DUHydroGraph.DHPoints.Count() > 0)
                    WriteDimensionLessUH(CurrDoc, InpStreamWriter);

                //CURVE "pipestorage"
                if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE) != null && CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE).Count() > 0)
                    WritePipeStorage(CurrDoc, InpStreamWriter);

                // Exfiltration is written when the node search by type finds at least one storage
                // node.
                if (CurrDoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.STORAGE).Count > 0)
                    WriteExfiltration(CurrDoc, InpStreamWriter);

                //COORDINATE
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Coordinates are written only outside simulation mode, and only when
                    // LastZoomExtends has a value.
                    if (CurrDoc.LastZoomExtends != null)
                        WriteCoordinate(CurrDoc, InpStreamWriter);
                }
                //RAINFALLDESIGNER
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // The rainfall designer section needs non-simulation mode and at least one
                    // time series.
                    if (CurrDoc.TimeSeriesList != null && CurrDoc.TimeSeriesList.Count() > 0)
                        WriteRainFallDesigner(CurrDoc, InpStreamWriter);
                }
                //PIPESTORAGE
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // This uses the same storage-curve test as the pipe storage section above. As
                    // a result, outside simulation mode the storage curves feed two sections: the
                    // pipe storage section and this depth-versus-volume section.
                    if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE) != null && CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE).Count() > 0)   
                        WriteDepthVsVolume(CurrDoc, InpStreamWriter);
                }
                //CURVENUMBER
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteACurveNumber(CurrDoc, InpStreamWriter);

                //RUNOFFCOEFFICIENT
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteARunoffCoefficient(CurrDoc, InpStreamWriter);

                //CN and TOC
                if (CurrDoc.Nodes != null && CurrDoc.Nodes.Count() > 0)
                    WriteTOCandCN(CurrDoc, InpStreamWriter);

                //INLET
                if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                {
                    // Several inlet-related writers follow, and each requires at least one node of
                    // type INLET. Some of them are also skipped in simulation mode.
                    WriteInlet(CurrDoc, InpStreamWriter);
                }

                //CALTRANSINLET
                if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                    WriteCaltrans(CurrDoc, InpStreamWriter);

                // FDOT data needs the writing mode to equal AINP exactly. Any other mode leaves it
                // out, including non-simulation modes that do write the grate and cutoff sections.
                if (m_SectionWritingMode == AINP.SECTION_WRITING_MODE.AINP)
                {
                    if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                        WriteFDOTData(CurrDoc, InpStreamWriter);
                }
                //GRATEINLET
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                        WriteGrate(CurrDoc, InpStreamWriter);
                }
                //GUTTERINLET
                if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                    WriteGutter(CurrDoc, InpStreamWriter);
                //MEDIANINLET
                if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count > 0)
                    WriteMedianInlet(CurrDoc, InpStreamWriter);
                //DIVIDER
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // The divider coefficients need non-simulation mode and at least one
                    // flow-diversion node.
                    if (CurrDoc.GetNodes(NODE_TYPE.FLOW_DIVERSION) != null && CurrDoc.GetNodes(NODE_TYPE.FLOW_DIVERSION).Count > 0)
                        WriteCoefficientDivider(CurrDoc, InpStreamWriter);
                }

                
                //CLARKHEC1
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteClarkHec1(CurrDoc, InpStreamWriter);
                //PRIMARLOSSCLARKHEC1
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WritePrimaryLossClarkHec1(CurrDoc, InpStreamWriter);
                //PHYSICALHEC
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WritePhysicalHec1(CurrDoc, InpStreamWriter);
                //HEC1RUNOFFA
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteMainChannelRunoff(CurrDoc, InpStreamWriter);
                //HEC1RUNOFFA
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteSecondChannelRunoff(CurrDoc, InpStreamWriter);
                ///HEC1RUNOFFA
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WriteThirdChannelRunoff(CurrDoc, InpStreamWriter);
                // Cutoff Curve
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // The cutoff curve needs non-simulation mode and at least one inlet node.
                    if (CurrDoc.GetNodes(NODE_TYPE.INLET) != null && CurrDoc.GetNodes(NODE_TYPE.INLET).Count() > 0)
                        WriteCutoffCurve(CurrDoc, InpStreamWriter);
                }
                
                //INLETCURVE
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Any curve at all in the document, of any type, is enough to trigger the
                    // inlet curve section outside simulation mode.
                    if (CurrDoc.Curves != null && CurrDoc.Curves.Count() > 0)
                        WriteINLCurve(CurrDoc, InpStreamWriter);
                }
                

                // The three single-storm blocks are selected by HydrologyMethod, so at most one of
                // them runs. RATIONAL and UK_MOD_RATIONAL both go through WriteSingleStormData,
                // each with its own STORM_TYPE. EPA_SWMM goes through WriteEPASingleStormData. Any
                // other method writes no single-storm section. All three blocks are skipped in
                // batch runs.
                if(m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    //if it is not batchrun
                    if (!CurrDoc.AnalysisOption.BatchRunOptions.IsBatchRun)
                    {
                        if (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.RATIONAL)
                            WriteSingleStormData(CurrDoc, AINP.STORM_TYPE.RATIONAL, InpStreamWriter);
                    }
                }
                if(m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    //if it is not batchrun
                    if (!CurrDoc.AnalysisOption.BatchRunOptions.IsBatchRun)
                    {
                        if (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                            WriteSingleStormData(CurrDoc, AINP.STORM_TYPE.UK, InpStreamWriter);

                    }
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    //if it is not batchrun
                    if (!CurrDoc.AnalysisOption.BatchRunOptions.IsBatchRun)
                    {
                        if (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.EPA_SWMM)
                            WriteEPASingleStormData(CurrDoc, InpStreamWriter);
                        
                    }
                }
                // A batch run writes multiple-storm data whatever the hydrology method. Because
                // the single-storm blocks require a non-batch run, single-storm and multiple-storm
                // sections never both appear in one file.
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    //if it is batchrun
                    if (CurrDoc.AnalysisOption.BatchRunOptions.IsBatchRun)
                    {
                        WriteMultipleStormData(CurrDoc, InpStreamWriter);
                    }
                }
                //KINEMATICWAVE
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteKinematicSubareaA(CurrDoc, InpStreamWriter);
                // Both kinematic wave subarea sections require areas and the HEC_1 hydrology
                // method.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteKinematicSubareaB(CurrDoc, InpStreamWriter);
                //PRIMARYLOSS
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteHec1PrimaryLoss(CurrDoc, HEC1_SUBAREA_KEY.PRIMARY, InpStreamWriter);
                // The same loss writer is called a second time with the SECONDARY key. This gives
                // a primary section followed by a secondary section.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteHec1PrimaryLoss(CurrDoc, HEC1_SUBAREA_KEY.SECONDARY, InpStreamWriter);
                // This section is chosen by the time-of-concentration method rather than the
                // hydrology method, so it can appear under any hydrology method.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.PAPADAKIS_KAZAN)
                    WritePapadakisKazan(CurrDoc, InpStreamWriter);
                //HEC1CURVE
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Needs non-simulation mode, at least one HEC1-type curve, and the HEC_1
                    // method.
                    if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1) != null && CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1).Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                        WriteHec1Curve(CurrDoc, InpStreamWriter);
                }
                // The percentage area section depends only on areas existing, not on the hydrology
                // method.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                    WritePercentageArea(CurrDoc, InpStreamWriter);
                //DIMENSIONLESSHEC1
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteDimensionlessHec1(CurrDoc, InpStreamWriter);
                //SNYDERHEC1
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteSnyderHec1(CurrDoc, InpStreamWriter);
                // Like Papadakis-Kazan above, this section is keyed to TimeofConc being
                // HARRIS_COUNTY.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.HARRIS_COUNTY)
                    WriteHarrisCounty(CurrDoc, InpStreamWriter);
                //HEC1CURVE
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // Under HEC_1 outside simulation mode, this writer runs here whether or not
                    // any HEC1 curves exist.
                    if (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                        WriteHec1Curve(CurrDoc, InpStreamWriter);
                }

                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    // The cross-section curve needs non-simulation mode, at least one
                    // HEC1_XSECTION curve, and HEC_1.
                    if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION) != null && CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION).Count() > 0
                        && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                        WriteCCSCurve(CurrDoc, InpStreamWriter);
                }
                //PROPS
                if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION) != null && CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION).Count > 0
                        && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteCCSPropsHec1(CurrDoc, InpStreamWriter);

                // User-defined HEC1 data needs areas and the HEC_1 method.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0 && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                    WriteUserDefinedHec1(CurrDoc, InpStreamWriter);

                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                { 
                    // This is the first of several UK sections: flow control devices, available
                    // pipe sizes, sizing and surcharging, and UK hydrology options. Each needs
                    // non-simulation mode, UK_MOD_RATIONAL, and a non-null result from the
                    // conveyance-link search.
                    if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LINK_TYPE, LINK_TYPE.CONVEYANCE_LINK) != null && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                    {
                        WriteFlowControlDeviceData(CurrDoc, InpStreamWriter);
                    }
                
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                { 
                    // The computed-diameter section depends only on the UK available pipe size
                    // list being non-empty, not on the hydrology method.
                    if (CurrDoc.ProjectOptions.UKOptions.AvailablePipeSizeOptions != null && CurrDoc.ProjectOptions.UKOptions.AvailablePipeSizeOptions.Count > 0)
                        WriteApplyComputedDiameter(CurrDoc, InpStreamWriter);
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                { 
                    if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LINK_TYPE, LINK_TYPE.CONVEYANCE_LINK) != null  && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                    {
                        WriteAvailablePipeSizesOptions(CurrDoc, InpStreamWriter);
                    }
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                { 
                    if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LINK_TYPE, LINK_TYPE.CONVEYANCE_LINK) != null  && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                    {
                        WriteSizingSurchargingOptions(CurrDoc, InpStreamWriter);
                    }
                }
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                { 
                    if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LINK_TYPE, LINK_TYPE.CONVEYANCE_LINK) != null  && CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                    {
                        WriteUKHydrologyOptions(CurrDoc, InpStreamWriter);
                    }
                }
            }
            catch
            {
                // A bare rethrow keeps the original stack trace of the writer that failed.
                throw;
            }
            // This line is reached only when every writer called above returned normally.
            return true;
        }

        #endregion WriteSSAEntities

        #region WriteSectionTag

        /// <summary>
        /// Turns a section name into a header line. For example, "VERSION" becomes "[VERSION]". A
        /// null name skips the brackets, and WriteLine writes just a line terminator.
        /// </summary>
        void WriteSectionTag(string DefaultValue, StreamWriter InpStreamWriter)
        {
            try
            {
                if (DefaultValue != null)
                {
                    DefaultValue = DefaultValue.Insert(0, "[");
                    // Inserting at the current Length appends to the end. Length already includes
                    // the "[" added on the previous line, so the "]" lands after the last
                    // character.
                    DefaultValue = DefaultValue.Insert(DefaultValue.Length, "]");
                }
                InpStreamWriter.WriteLine(DefaultValue);
            }
            catch
            {
                throw;
            }
        }

        #endregion WriteSectionTag

        #region WriteVersion

        /// <summary>
        /// Writes two key and value lines under a VERSION header. Each line starts with a space.
        /// The enum tag name is left-aligned in 27 characters and the value is left-aligned in 12.
        /// For example, SPF_VERSION (11 characters) gets 16 trailing spaces before its value.
        /// </summary>
        void WriteVersion(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strHeading = string.Empty;
            try
            {
                StringBuilder stbNewLine = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.VERSION.ToString(), AInpStreamWriter);
                stbNewLine.AppendFormat(" {0, -27}", AINP.AINP_SPF_VERSION_TAGS.SPF_VERSION.ToString());
                stbNewLine.AppendFormat(" {0, -12}", m_SPFVersion);
                // This line break separates the two pairs inside the builder. The second pair has
                // no break inside the builder because WriteLine ends the line.
                stbNewLine.AppendLine();
                stbNewLine.AppendFormat(" {0, -27}", AINP.AINP_SPF_VERSION_TAGS.PRODUCT_VERSION.ToString());
                stbNewLine.AppendFormat(" {0, -12}", m_BuildVersion);
                // Writes the builder's text and then a line terminator, so both version lines go
                // out in one call.
                AInpStreamWriter.WriteLine(stbNewLine);
                // The empty line ends the section, leaving a blank line before the next section
                // tag.
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        #endregion WriteVersion
        #endregion 
    }
}
