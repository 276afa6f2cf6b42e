/*
 * Writes several sections of an AINP text input file from an SSADocument: Harris County subbasin
 * settings, HEC1 cross-section curves and their properties, user-defined HEC1 unit hydrographs,
 * per-pipe computed-diameter flags, junction maximum outflows, UK pipe-size, sizing/surcharging
 * and hydrology options, and FDOT inlet data. The table sections follow one pattern: the section
 * tag goes straight to the stream through WriteSectionTag, then commented column headers starting
 * with ";;", a dashed separator and one fixed-width row per qualifying element are built in a
 * StringBuilder and written out in one call. The two option sections write keyword/value lines
 * instead of a table. The methods share no state besides the StreamWriter passed in, so sections
 * appear in the file in the order the methods are called.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using AINP_SECTIONS = Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS;
using AINP_PAPADAKIS_EQUATION = Autodesk.SOLLETRO.SSA.IO.AINP.AINP_PAPADAKIS_EQUATION;
using AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS = Autodesk.SOLLETRO.SSA.IO.AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS;
using AINP_UK_HYDROLOGY_OPTIONS_TAGS = Autodesk.SOLLETRO.SSA.IO.AINP.AINP_UK_HYDROLOGY_OPTIONS_TAGS;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {                                    
        public struct SECTION_PARAMETERS
        {
            public string Description;  
            public string Line;
        }      
        #region writing data in AINP file methods

        /// <summary>
        /// Writes the HARRISCOUNTY table with one row per subbasin whose Harris County settings
        /// differ from a default-constructed instance; a row carries either an impervious
        /// coefficient or a percent impervious area, never both.
        /// </summary>
        private void WriteHarrisCounty(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            // Negative alignments left-justify and pad: ";;ID" fills 17 columns, and a data row's
            // two leading spaces plus a 15-wide label also fill 17, so rows line up under the
            // header.
            string strFormatter = "{0, -17} {1, -15} {2, -15} {3, -12}";
            string[] strValues = new string[] { ";;ID", "EQU_OPTION", "EQU_KB_M", "EQU_B" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.HARRISCOUNTY.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                // The builder holds one header line and its newline here, so the dashes reach that
                // length; for this header that is 17+1+15+1+15+1+12 = 62 characters plus the
                // newline.
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // Fresh instance used only as the reference value for the Equals test below.
                Autodesk.SOLLETRO.SSA.Data.Hydrology.HARRIS_COUNTY hcCheck = new Autodesk.SOLLETRO.SSA.Data.Hydrology.HARRIS_COUNTY();
                foreach (Subbasin oSubBasin in CurrDoc.Areas)
                {
                    // Subbasins whose HarrisCounty compares equal to a newly constructed one are
                    // left out of the section entirely.
                    if (!oSubBasin.HarrisCounty.Equals(hcCheck))
                    {
                        sb.AppendFormat("  {0, -15}", oSubBasin.Label);
                        // Coefficient mode writes the KB tag with the stored coefficient and "-"
                        // under EQU_B; otherwise the MB tag, "-" under EQU_KB_M and the subbasin's
                        // percent impervious area under EQU_B.
                        if (oSubBasin.HarrisCounty.IsImperviousCoeff == true)
                        {
                            sb.AppendFormat(" {0, -15}", AINP_PAPADAKIS_EQUATION.KB.ToString());
                            sb.AppendFormat(" {0, -15}", oSubBasin.HarrisCounty.ImperviousCoeff.ToString());
                            sb.AppendFormat(" {0, -12}", "-");
                        }
                        else
                        {
                            sb.AppendFormat(" {0, -15}", AINP_PAPADAKIS_EQUATION.MB.ToString());
                            sb.AppendFormat(" {0, -15}", "-");
                            // The value comes from the subbasin's SubArea, not from its
                            // HarrisCounty settings.
                            sb.AppendFormat(" {0, -12}", oSubBasin.SubArea.ImperviousArea.PercentImpArea.ToString());
                        }
                        sb.AppendLine();
                    }
                }
                // The builder already ends with a newline, so this call and the empty WriteLine
                // leave two blank lines before whatever section is written next.
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the CCS_CURVES table for every curve of type HEC1_XSECTION, one row per data
        /// point, with the curve label repeated on each row.
        /// </summary>
        private void WriteCCSCurve(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            int i = 0;
            // The two header formats describe a two-line header: the second line adds a Type
            // caption under the first column set.
            string strFormatter = "{0, -9} {1, -13} {2, -10} {3, -12}";
            string strFormatter1 = "{0, -9} {1, 1}";
            string[] values = new string[] {";;Name", "CCSCurve", "X-Value", "Y-Value" };
            string[] values1 = new string[] { ";;Name", "Type" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.CCS_CURVES.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, values);
                sb.AppendLine();
                sb.AppendFormat(strFormatter1, values1);
                sb.AppendLine();
                // Both header lines and their newlines are in the builder, so the dashed line is
                // as long as the two lines together: 47 plus 14 characters plus two newlines,
                // wider than either header line.
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // The same curve set, selected by type, also feeds WriteCCSPropsHec1, so both
                // sections list the same curve labels.
                foreach (Autodesk.SOLLETRO.SSA.Data.Others.CCSCurve oCurve in CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION))
                {
                    // Two spaces plus a 7-wide label give 9 columns, matching the 9-wide ";;Name"
                    // header cell; the type takes the 14-column CCSCurve cell.
                    sb.AppendFormat("  {0, -7}", oCurve.Label);
                    // StringEnum.GetStringValue supplies the text written for the curve type
                    // rather than the enum member's name.
                    sb.AppendFormat(" {0, -13}", StringEnum.GetStringValue(oCurve.CurveType));
                    // Reset per curve so the first-row test below starts again for each curve.
                    i = 0;
                    for (;i< oCurve.CurveData.Count();i++)
                    {
                        // Only the first point's row carries the curve type; later rows repeat the
                        // label and write an empty, padded type cell. A curve with three points
                        // yields three rows, the type appearing on the first.
                        if (i != 0)
                        {
                            sb.AppendFormat("  {0, -7}", oCurve.Label);
                            sb.AppendFormat(" {0, -13}", "");
                        }
                        sb.AppendFormat(" {0, -10}", oCurve.CurveData[i].XCoor.ToString());
                        sb.AppendFormat(" {0, -12}", oCurve.CurveData[i].YCoor.ToString());
                        sb.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the CCS_PROPS_HEC1 table: one row per HEC1_XSECTION curve with its channel
        /// length, slope, maximum elevation and left, channel and right Manning roughness.
        /// </summary>
        private void WriteCCSPropsHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            // The same seven-column format serves both header lines, so the captions stack as
            // "Channel"/"Length", "Manning"/"Left" and so on.
            string strFormatter = "{0, -13} {1, -11} {2, -16} {3, -10} {4, -9} {5, -13} {6, -12}";
            string[] strValues = new string[] { ";;", "Channel", "Channel", "Max.", "Manning", "Manning", "Manning" };
            string[] strValues1 = new string[] { ";;Name", "Length", "Slope", "Elevation", "Left", "Channel", "Right"};
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.CCS_PROPS_HEC1.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter, strValues1);
                sb.AppendLine();
                // The dashed line spans both header lines, each 90 characters, plus their
                // newlines, so it is about twice as wide as one header line.
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                foreach (Autodesk.SOLLETRO.SSA.Data.Others.CCSCurve oCurve in CurrDoc.Curves.GetCurveByType(CURVE_TYPE.HEC1_XSECTION))
                {
                    // Every value, label included, is written as two spaces plus an 11-wide
                    // left-justified cell, 13 columns per value.
                    sb.AppendFormat("  {0, -11}", oCurve.Label);
                    sb.AppendFormat("  {0, -11}", oCurve.Length.ToString());
                    sb.AppendFormat("  {0, -11}", oCurve.Slope.ToString());
                    sb.AppendFormat("  {0, -11}", oCurve.MaxElevation.ToString());
                    sb.AppendFormat("  {0, -11}", oCurve.LeftManningRougness.ToString());
                    sb.AppendFormat("  {0, -11}", oCurve.ChannelManningRougness.ToString());
                    sb.AppendFormat("  {0, -11}", oCurve.RightManningRougness.ToString());
                    sb.AppendLine();
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine();
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the USER_DEFINED_HEC1 table for subbasins whose user-defined unit hydrograph
        /// differs from a default-constructed one, giving the hydrograph handle, a county flag, the
        /// S-graph type and the lag time.
        /// </summary>
        private void WriteUserDefinedHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            string strFormatter = "{0, -14} {1, -15} {2, -20} {3, -11} {4, -4}";
            string strFormatter1 = "{0, -14} {1, -36} {2, -11} {3, -4}";
            string[] strValues = new string[] { ";;", "Unit", "IsMaricopaCounty", "S Graph", "Lag" };
            string[] strValues1 = new string[] { ";;Name", "Hydrograph", "Type", "Time" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.USER_DEFINED_HEC1.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter1, strValues1);
                sb.AppendLine();
                // Both header lines are 68 characters wide; halving the builder length (two lines
                // plus two newlines) brings the dashed line to about the width of one line.
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length / 2, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // Reference value for the Equals test; subbasins equal to it produce no row.
                Autodesk.SOLLETRO.SSA.Data.Hydrology.USERDEFINED_UH uhCheck = new Autodesk.SOLLETRO.SSA.Data.Hydrology.USERDEFINED_UH();
                foreach (Subbasin oSubBasin in CurrDoc.Areas)
                {
                    if (!oSubBasin.HEC1.UserDefinedUH.Equals(uhCheck))
                    {
                        sb.AppendFormat("  {0, -14}", oSubBasin.Label);
                        sb.AppendFormat(" {0, -15}", oSubBasin.HEC1.UserDefinedUH.UnitHydrographHandle.ToString());
                        // This flag is written as "1" or "0", unlike the "-1"/"0" flags used by
                        // the option sections further down.
                        sb.AppendFormat(" {0, -20}", oSubBasin.HEC1.UserDefinedUH.IsMaricopaCounty == true ? "1" : "0");
                        sb.AppendFormat("  {0, -11}", oSubBasin.HEC1.UserDefinedUH.SGraphType.ToString());
                        sb.AppendFormat("  {0, -11}", oSubBasin.HEC1.UserDefinedUH.LagTime.ToString());
                        sb.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }
        
        /// <summary>
        /// Writes the APPLY_COMPUTED_DIAMETER table listing every pipe link with a YES/NO flag from
        /// IsComputedDiaApplied.
        /// </summary>
        private void WriteApplyComputedDiameter(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            string strFormatter = "{0, -13} {1, 1}";
            string[] strValues = new string[] { ";;", "Automatic" };
            string[] strValues1 = new string[] { ";;Name", "Resize" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.APPLY_COMPUTED_DIAMETER.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter, strValues1);
                sb.AppendLine();
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // Links of every conveyance type are enumerated; only those whose Type is PIPE
                // produce a row.
                foreach (Autodesk.SOLLETRO.Data.Link oSOLLETROLink in CurrDoc.Links)
                {
                    if (oSOLLETROLink != null)
                    {
                        // The cast to SSALink exposes the Type member that the test below reads.
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink oLink = oSOLLETROLink as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink;
                        if (oLink.Type == CONVEYANCE_TYPE.PIPE)
                        {
                            // The PIPE type test comes first, so the explicit cast to Pipe is
                            // taken only for links that report that type.
                            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe oPipe = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe)oLink;
                            // Two spaces plus an 11-wide label fill 13 columns, matching the
                            // 13-wide ";;Name" header cell.
                            sb.AppendFormat("  {0, -11}", oPipe.Label);
                            sb.AppendFormat(" {0, 1}", oPipe.IsComputedDiaApplied == true ? "YES" : "NO");
                            sb.AppendLine();
                        }
                    }
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        } 

        /// <summary>
        /// Writes the FLOW_CONTROL_DEVICE table: one row per non-null junction with its maximum
        /// outflow, whatever that value is.
        /// </summary>
        private void WriteFlowControlDeviceData(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            string strFormatter = "{0, -15} {1, 1}";
            string[] strValues = new string[] { ";;", "Max." };
            string[] strValues1 = new string[] { ";;Name", "Outflow" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.FLOW_CONTROL_DEVICE.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter, strValues1);
                sb.AppendLine();
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // GetNodes is asked for JUNCTION nodes, and each is read as a Junction for its
                // MaximumOutflow.
                foreach (Junction junction in CurrDoc.GetNodes(NODE_TYPE.JUNCTION))
                {
                    if (junction != null)
                    {
                        sb.AppendFormat("  {0, -11}", junction.Label);
                        // The value is right-aligned in a width of 1, so it is written at its
                        // natural length with no padding.
                        sb.AppendFormat(" {0, 1}", junction.MaximumOutflow.ToString());
                        sb.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the AVAILABLE_PIPE_SIZES_OPTIONS table from the UK options: index, diameter and a
        /// usage status per pipe-size entry.
        /// </summary>
        private void WriteAvailablePipeSizesOptions(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            string strSplitterDummy = ";;";
            StringBuilder sb = null;
            string strFormatter = "{0, -11} {1, -12}, {2, 1}";
            string[] strValues = new string[] { ";;Index", "Diameter", "Status" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.AVAILABLE_PIPE_SIZES_OPTIONS.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // Entries come from ProjectOptions.UKOptions rather than from any element of the
                // network.
                foreach (PIPE_SIZES_OPTIONS oPipeSizesOpts in CurrDoc.ProjectOptions.UKOptions.AvailablePipeSizeOptions)
                {
                    if (oPipeSizesOpts.GetHashCode() == 1)
                    {
                        continue;
                    }
                    // Each of the three values is written as two spaces plus a left-justified cell
                    // of the given width.
                    sb.AppendFormat("  {0, -9}", oPipeSizesOpts.Index.ToString());
                    sb.AppendFormat("  {0, -12}", oPipeSizesOpts.Diameter.ToString());
                    // A used size is written as "-1" and an unused one as "0", the same true/false
                    // convention as the option sections.
                    sb.AppendFormat("  {0, -9}", oPipeSizesOpts.IsUsed == true ? "-1" : "0");
                    sb.AppendLine();
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the SIZING_SURCHARGING_OPTIONS section as keyword/value lines: return periods,
        /// sizing limits, an optional top node and three "-1"/"0" switches.
        /// </summary>
        private void WriteSizingSurchargingOptions(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // A leading space, the keyword left-justified in 28 columns, then the value at its
            // natural length.
            string strFormatter = " {0,-28} {1,1}";
            StringBuilder sb = null;
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.SIZING_SURCHARGING_OPTIONS.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_RET_PERIOD.ToString(), CurrDoc.ProjectOptions.UKOptions.SizingReturnPeriod.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SURCHARGING_RET_PERIOD.ToString(), CurrDoc.ProjectOptions.UKOptions.SurchargingReturnPeriod.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_MAX_DEPTH.ToString(), CurrDoc.ProjectOptions.UKOptions.SizingMaxDepth.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_MIN_VELOCITY.ToString(), CurrDoc.ProjectOptions.UKOptions.SizingMinVelocity.ToString());
                sb.AppendLine();
                // The TOP_NODE_ID line appears only for a positive handle; the handle is resolved
                // to the node's label, so the file stores a label, not the handle.
                if (CurrDoc.ProjectOptions.UKOptions.TopNodeHandle > 0)
                {
                    sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.TOP_NODE_ID.ToString(), CurrDoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, CurrDoc.ProjectOptions.UKOptions.TopNodeHandle).Label);
                    sb.AppendLine();
                }
                // Boolean options become "-1" for true and "0" for false.
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_RISIZE_ALL_PIPES.ToString(), CurrDoc.ProjectOptions.UKOptions.IsResizeAllPipes == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SURCHARGING_ANALYSIS_STATUS.ToString(), CurrDoc.ProjectOptions.UKOptions.IsSurchargingAnalysis == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_OPTIONS.ToString(), CurrDoc.ProjectOptions.UKOptions.IsPipeSizing == true ? "-1" : "0");
                sb.AppendLine();
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the UK_HYDROLOGY_OPTIONS section as keyword/value lines: location, rainfall and
        /// runoff values followed by a set of "-1"/"0" check flags.
        /// </summary>
        private void WriteUKHydrologyOptions(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strFormatter = " {0,-27} {1,1}";
            StringBuilder sb = null;
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.UK_HYDROLOGY_OPTIONS.ToString(), AInpStreamWriter);
                // Each value is turned into text with its own ToString, so enums are written by
                // member name and numbers in the current culture's format.
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.GEOGRAPHICAL_LOCATION.ToString(), (CurrDoc.ProjectOptions.UKOptions.GeographicalLoction).ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.POSTAL_CODE.ToString(), CurrDoc.ProjectOptions.UKOptions.PostalCode.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.TOWNS.ToString(), CurrDoc.ProjectOptions.UKOptions.Town.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.SAAR.ToString(), CurrDoc.ProjectOptions.UKOptions.SAAR.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.WRAP.ToString(), CurrDoc.ProjectOptions.UKOptions.WRAP.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.HOUR_INTENSITY.ToString(), CurrDoc.ProjectOptions.UKOptions.HourIntensity.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.R_RATIO.ToString(), CurrDoc.ProjectOptions.UKOptions.RRatio.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.TIME_OF_ENTRY.ToString(), CurrDoc.ProjectOptions.UKOptions.TimeOfEntry.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.VOL_RUNOFF_COEFF.ToString(), CurrDoc.ProjectOptions.UKOptions.VolRunoffCoeff.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.MAX_RAINFALL_RATE.ToString(), CurrDoc.ProjectOptions.UKOptions.MaxRainfallRate.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.SAND_ROUGHNESS.ToString(), CurrDoc.ProjectOptions.UKOptions.SandRoughness.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.PERCENTAGE_IMPAREA.ToString(), CurrDoc.ProjectOptions.UKOptions.ImperviousArea.ToString());
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.RAINFALL_PROFILE.ToString(), CurrDoc.ProjectOptions.UKOptions.RainfallProfile.ToString());
                sb.AppendLine();
                // From here on every line is a boolean flag in the "-1" true, "0" false form.
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.ARF.ToString(), CurrDoc.ProjectOptions.UKOptions.IsARF == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_SAAR.ToString(), CurrDoc.ProjectOptions.UKOptions.IsSAAR == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_WRAP.ToString(), CurrDoc.ProjectOptions.UKOptions.IsWRAP == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_M5_60.ToString(), CurrDoc.ProjectOptions.UKOptions.IsM5_60 == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_RRATIO.ToString(), CurrDoc.ProjectOptions.UKOptions.IsRRatio == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_POSTAL.ToString(), CurrDoc.ProjectOptions.UKOptions.IsPostalCode == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_TOWN.ToString(), CurrDoc.ProjectOptions.UKOptions.IsTownCity == true ? "-1" : "0");
                sb.AppendLine();
                sb.AppendFormat(strFormatter, AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_LOCATION.ToString(), CurrDoc.ProjectOptions.UKOptions.IsPickFromMap == true ? "-1" : "0");
                sb.AppendLine();
                // As in the table sections, the builder ends with a newline, so the two WriteLine
                // calls leave two blank lines after the section.
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes the FDOT table: for inlets whose manufacturer is FDOT and whose specification is
        /// an FDOTInlet, the part name, grate type and structure length and width.
        /// </summary>
        private void WriteFDOTData(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            FDOTInlet fdotInlet = null;
            string strSplitterDummy = ";;";
            string strSplitter = string.Empty;
            string strSeperator = string.Empty;
            StringBuilder sb = null;
            string strFormatter = "{0, -15} {1, -10} {2, -9} {3, -13} {4, -13}";
            string strFormatter1 = "{0, -26} {1, -9} {2, -13} {3, -13}";
            string[] strValues = new string[] { ";;", "Partname", "Grate", "Structure", "Structure" };
            string[] strValues1 = new string[] { ";;Name", "Type", "Length", "Width" };
            try
            {
                sb = new StringBuilder();
                WriteSectionTag(AINP_SECTIONS.FDOT.ToString(), AInpStreamWriter);
                sb.AppendFormat(strFormatter, strValues);
                sb.AppendLine();
                sb.AppendFormat(strFormatter1, strValues1);
                sb.AppendLine();
                // Both header lines are 64 characters; halving the two-line length keeps the
                // dashed line close to one line's width.
                strSplitterDummy = strSplitterDummy.PadRight(sb.Length / 2, '-');
                sb.Append(strSplitterDummy);
                sb.AppendLine();
                // Each INLET node is read as an Inlet so its manufacturer and specification can be
                // checked.
                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet inlet in CurrDoc.GetNodes(NODE_TYPE.INLET))
                {
                    if (inlet.Manufacturer == INLET_MANUFACTURE.FDOT)
                    {
                        // The as-cast yields null when the specification is not an FDOTInlet, and
                        // such inlets are skipped even though their manufacturer is FDOT.
                        fdotInlet = inlet.InletSpecification as FDOTInlet;
                        if (fdotInlet != null)
                        {
                            sb.AppendFormat("  {0, -15}", inlet.Label);
                            // Spaces become underscores so a multi-word part name is written as
                            // one whitespace-free token; an empty name is written as "*".
                            if (fdotInlet.PartName != string.Empty)
                            {
                                sb.AppendFormat(" {0, -10}", fdotInlet.PartName.Replace(" ", "_"));
                            }
                            else
                            {
                                sb.AppendFormat(" {0, -10}", "*");
                            }
                            // The grate type's ToString text is checked against the member names
                            // of FDOT_GRATE_TYPE; a value with no named member, which ToString
                            // renders as digits, is written as "*".
                            if (Enum.IsDefined(typeof(FDOT_GRATE_TYPE), fdotInlet.GrateType.ToString()))
                            {
                                sb.AppendFormat(" {0, -9}", fdotInlet.GrateType.ToString());
                            }
                            else
                            {
                                sb.AppendFormat(" {0, -9}", "*");
                            }
                            // Length and width go to AppendFormat as they are, so they are
                            // formatted with the current culture like the ToString values
                            // elsewhere.
                            sb.AppendFormat(" {0, -13}", fdotInlet.StructureLength);
                            sb.AppendFormat(" {0, -13}", fdotInlet.StructureWidth);
                            sb.AppendLine();
                        }
                    }
                }
                AInpStreamWriter.WriteLine(sb);
                AInpStreamWriter.WriteLine("");
            }
            catch { throw; }
        }
        #endregion

    }
}
