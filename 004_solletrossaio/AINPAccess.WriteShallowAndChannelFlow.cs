/*
 * Writes seven sections of the ainp text file: shallow concentrated flow and channel flow
 * parameters for sub-areas A, B and C of each subbasin, and the document's dimensionless unit
 * hydrograph. Every method follows the same order. It writes the section tag straight to the
 * StreamWriter. It then buffers the column headers, a dashed divider and the data rows in a
 * StringBuilder, and writes that buffer followed by an empty WriteLine. In the six flowpath
 * sections a numeric field that IsEqual reports as zero is written as an asterisk instead of a
 * number. The methods share no state beyond the writer passed in, so the order they are called in
 * decides only the order of sections in the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>

    /// This class holds the logic to read and write the ainp files.

    /// </summary>
    public partial class AINPAccess
    {
        /// <summary>

        /// write the shallowconcflowsubaread block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteShallowConcflowSubareaA(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the section for ShallowFlowpathA of every subbasin that passes the test in
            // the loop, as fixed-width columns under a two-row heading.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            string SurfaceType = string.Empty;
            StringBuilder outputStringBuilder = null;
            // Column 0 is 18 wide, the same as the two-space indent plus the 16-wide label in each
            // data row. The 23-wide Flow column spans the 13-wide Length column, a space and the
            // 9-wide Slope column, so Surface starts above Type.
            string headerFormat = "{0, -18} {1,-23} {2,-11} {3,-11}";
            string headerParameterFormat = "{0, -18} {1,-13} {2,-9} {3,-11} {4,-11}";
            // The first header row sits over the second to form two-word headings; Runnoff sits
            // over Coefficient, whose 11 characters exactly fill their column.
            string[] headers = new string[] { ";;", "Flow", "Surface", "Runnoff" };
            string[] headerParameters = new string[] { ";;Name", "Length", "Slope", "Type", "Coefficient" };
            try
            {
                outputStringBuilder = new StringBuilder();
                // The tag goes to the stream at once, before anything is buffered. If a later step
                // throws, the file already holds the tag but none of the section body.
                WriteSectionTag(AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerParameterFormat, headerParameters);
                outputStringBuilder.AppendLine();
                // The divider is half the length of the buffered header text, newlines included.
                // Each header line formats to 66 characters, so with a two-character newline the
                // buffer is 136 long and the divider is ;; plus 66 dashes, 68 characters in all;
                // with a one-character newline it is 67.
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                // An empty Areas collection still produces the tag, both header rows and the
                // divider, with no data rows.
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // A row is written only when neither GetHashCode call returns -1. A subbasin
                    // that fails either test adds nothing to the section.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ShallowFlowpathA.GetHashCode() != -1)
                    {
                        // Two spaces plus a 16-wide label fill the 18-wide Name column. A longer
                        // label is not cut, so it pushes every later column of that row to the
                        // right.
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        // Length and slope follow the same rule: zero by IsEqual gives an
                        // asterisk, and any other value gives its Convert.ToString text, padded to
                        // the column width.
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathA.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathA.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathA.Slope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathA.Slope));
                        }
                        // The enum name is lowercased, then every occurrence of its first
                        // character is replaced by its uppercase form, because string.Replace
                        // swaps all matches and not just the first one.
                        SurfaceType = SubbasinObj.SCSTR55toc.ShallowFlowpathA.SurfaceType.ToString().ToLower();
                        SurfaceType = SurfaceType.Replace(SurfaceType.Substring(0, 1), SurfaceType.Substring(0, 1).ToUpper());

                        outputStringBuilder.AppendFormat(" {0,-11}", SurfaceType);
                        // Velocity fills the last column, the one headed Runnoff Coefficient. It
                        // has no zero test, so a zero velocity is written as its number.
                        outputStringBuilder.AppendFormat(" {0,-11}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathA.Velocity));
                        outputStringBuilder.AppendLine();
                    }
                }
                // The buffer already ends with a newline, so this WriteLine leaves one empty line
                // and the next WriteLine a second, giving two blank lines before the following
                // section.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                // The bare rethrow keeps the original stack trace. Nothing is undone, and the
                // writer stays open for the caller to handle.
                throw;
            }
        }
        /// <summary>

        /// write the shallowconcflowsubareab block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteShallowConcflowSubareaB(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Same layout, widths and zero rule as WriteShallowConcflowSubareaA, but every value
            // is read from ShallowFlowpathB. A change to the columns here would have to be
            // repeated in the A and C writers for the three sections to keep one shape.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            string SurfaceType = string.Empty;
            StringBuilder outputStringBuilder = null;
            string headerFormat = "{0, -18} {1,-23} {2,-11} {3,-11}";
            string headerParameterFormat = "{0, -18} {1,-13} {2,-9} {3,-11} {4,-11}";
            string[] headers = new string[] { ";;", "Flow", "Surface", "Runnoff" };
            string[] headerParameters = new string[] { ";;Name", "Length", "Slope", "Type", "Coefficient" };
            try
            {
                outputStringBuilder = new StringBuilder();
                // The SHALLOWCONCFLOWSUBAREAB tag is the only difference in the section's opening
                // lines from the A section.
                WriteSectionTag(AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerParameterFormat, headerParameters);
                outputStringBuilder.AppendLine();
                // Same header text as the A section, so the divider again comes to 68 characters
                // with two-character newlines.
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // The test checks ShallowFlowpathB rather than ShallowFlowpathA, so a subbasin
                    // can have a row in one of the three shallow sections and not in another.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ShallowFlowpathB.GetHashCode() != -1)
                    {
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathB.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathB.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathB.Slope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathB.Slope));
                        }
                        SurfaceType = SubbasinObj.SCSTR55toc.ShallowFlowpathB.SurfaceType.ToString().ToLower();
                        // Same first-letter capitalization as the A section; every occurrence of
                        // the lowercased first character becomes uppercase.
                        SurfaceType = SurfaceType.Replace(SurfaceType.Substring(0, 1), SurfaceType.Substring(0, 1).ToUpper());

                        outputStringBuilder.AppendFormat(" {0,-11}", SurfaceType);
                        outputStringBuilder.AppendFormat(" {0,-11}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathB.Velocity));
                        outputStringBuilder.AppendLine();
                    }
                }
                // Writes the buffered headers and rows in one call. Together with the empty line
                // that follows, this leaves two blank lines after the section.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>

        /// write the shallowconcflowsubareac block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteShallowConcflowSubareaC(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Third copy of the shallow flow writer, reading ShallowFlowpathC under the
            // SHALLOWCONCFLOWSUBAREAC tag. Columns, zero handling and row selection match the A
            // and B sections.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            string SurfaceType = string.Empty;
            StringBuilder outputStringBuilder = null;
            string headerFormat = "{0, -18} {1,-23} {2,-11} {3,-11}";
            string headerParameterFormat = "{0, -18} {1,-13} {2,-9} {3,-11} {4,-11}";
            string[] headers = new string[] { ";;", "Flow", "Surface", "Runnoff" };
            string[] headerParameters = new string[] { ";;Name", "Length", "Slope", "Type", "Coefficient" };
            try
            {
                outputStringBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerParameterFormat, headerParameters);
                outputStringBuilder.AppendLine();
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // Rows depend on ShallowFlowpathC alone among the three sub-areas, along with
                    // SCSTR55toc itself.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ShallowFlowpathC.GetHashCode() != -1)
                    {
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathC.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathC.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ShallowFlowpathC.Slope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathC.Slope));
                        }
                        SurfaceType = SubbasinObj.SCSTR55toc.ShallowFlowpathC.SurfaceType.ToString().ToLower();
                        // The surface type text is built the same way as in the A section.
                        SurfaceType = SurfaceType.Replace(SurfaceType.Substring(0, 1), SurfaceType.Substring(0, 1).ToUpper());

                        outputStringBuilder.AppendFormat(" {0,-11}", SurfaceType);
                        outputStringBuilder.AppendFormat(" {0,-11}", Convert.ToString(SubbasinObj.SCSTR55toc.ShallowFlowpathC.Velocity));
                        outputStringBuilder.AppendLine();
                    }
                }
                // The trailing blank lines from this write and the next keep this section apart
                // from the one written after it.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>

        /// write the channelflowsubareaa block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteChannelFlowSubareaA(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Writes one row of five ChannelFlowpathA values for each subbasin that passes the
            // loop test. Unlike the shallow sections, both header rows use the same format string,
            // so the heading and the parameter names share identical column widths.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            StringBuilder outputStringBuilder = null;
            // Widths 18, 17, 13, 9, 13 and 9 match the data rows below: two spaces plus a 16-wide
            // label, then a space before each value padded to these widths.
            string headerFormat = "{0, -18} {1,-17} {2,-13} {3,-9} {4, -13} {5, -9}";
            string[] headers = new string[] { ";;", "Mannings", "Flow", "Channel", "X-Section", "Wetted" };
            string[] headerParameters = new string[] { ";;Name", "Roughness", "Length", "Slope", "Area", "Perimeter" };
            try
            {
                outputStringBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerFormat, headerParameters);
                outputStringBuilder.AppendLine();
                // Each header line formats to 84 characters. With two-character newlines the
                // buffer is 172 long, giving an 86-character divider: ;; followed by 84 dashes.
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // Same row test as the shallow sections, applied to ChannelFlowpathA. A
                    // subbasin that fails it gets no row.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ChannelFlowpathA.GetHashCode() != -1)
                    {
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        // Roughness, length, slope, area and perimeter each follow one rule: zero
                        // by IsEqual gives an asterisk, and any other value gives its text padded
                        // to the column width.
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathA.ManningsRoughness.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathA.ManningsRoughness));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathA.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathA.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathA.ChannelSlope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathA.ChannelSlope));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathA.XSectionArea.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            // XSectionArea goes to AppendFormat directly rather than through
                            // Convert.ToString, so its text comes from AppendFormat's own
                            // formatting of the value.
                            outputStringBuilder.AppendFormat(" {0,-13}", SubbasinObj.SCSTR55toc.ChannelFlowpathA.XSectionArea);
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathA.WettedPerimeter.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathA.WettedPerimeter));
                        }
                        // Ends the row. A label longer than 16 characters shifts that row's values
                        // right but does not affect the other rows.
                        outputStringBuilder.AppendLine();
                    }
                }

                // As in the shallow sections, the buffer ends in a newline, so the section is
                // followed by two blank lines.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                // Rethrows unchanged. The section tag may already be in the stream even though the
                // section body was never written.
                throw;
            }
        }
        /// <summary>

        /// write the channelflowsubareaB block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteChannelFlowSubareaB(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Same as WriteChannelFlowSubareaA, with ChannelFlowpathB as the source of all five
            // values and CHANNELFLOWSUBAREAB as the tag.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            StringBuilder outputStringBuilder = null;
            string headerFormat = "{0, -18} {1,-17} {2,-13} {3,-9} {4, -13} {5, -9}";
            string[] headers = new string[] { ";;", "Mannings", "Flow", "Channel", "X-Section", "Wetted" };
            string[] headerParameters = new string[] { ";;Name", "Roughness", "Length", "Slope", "Area", "Perimeter" };
            try
            {
                outputStringBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerFormat, headerParameters);
                outputStringBuilder.AppendLine();
                // Same 84-character header lines as the A section, so the divider is again 86
                // characters long with two-character newlines.
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // A subbasin appears here only if its ChannelFlowpathB passes the GetHashCode
                    // test, regardless of how the A and C flowpaths fare.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ChannelFlowpathB.GetHashCode() != -1)
                    {
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathB.ManningsRoughness.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathB.ManningsRoughness));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathB.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathB.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathB.ChannelSlope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathB.ChannelSlope));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathB.XSectionArea.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            // Like the A section, the area value is passed without
                            // Convert.ToString.
                            outputStringBuilder.AppendFormat(" {0,-13}", SubbasinObj.SCSTR55toc.ChannelFlowpathB.XSectionArea);
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathB.WettedPerimeter.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathB.WettedPerimeter));
                        }
                        outputStringBuilder.AppendLine();
                    }
                }
                // One write for the whole buffer, then an empty line.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>

        /// write the channelflowsubareac block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteChannelFlowSubareaC(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Third copy of the channel flow writer, taking all five values from ChannelFlowpathC
            // and writing them under the CHANNELFLOWSUBAREAC tag.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            StringBuilder outputStringBuilder = null;
            string headerFormat = "{0, -18} {1,-17} {2,-13} {3,-9} {4, -13} {5, -9}";
            string[] headers = new string[] { ";;", "Mannings", "Flow", "Channel", "X-Section", "Wetted" };
            string[] headerParameters = new string[] { ";;Name", "Roughness", "Length", "Slope", "Area", "Perimeter" };
            try
            {
                outputStringBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                outputStringBuilder.AppendFormat(headerFormat, headerParameters);
                outputStringBuilder.AppendLine();
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                foreach (Subbasin SubbasinObj in CurrDoc.Areas)
                {
                    // A row needs both SCSTR55toc and ChannelFlowpathC to pass the GetHashCode
                    // test.
                    if (SubbasinObj.SCSTR55toc.GetHashCode() != -1 && SubbasinObj.SCSTR55toc.ChannelFlowpathC.GetHashCode() != -1)
                    {
                        outputStringBuilder.AppendFormat("  {0,-16}", SubbasinObj.Label);
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathC.ManningsRoughness.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-17}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathC.ManningsRoughness));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathC.FlowLength.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathC.FlowLength));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathC.ChannelSlope.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathC.ChannelSlope));
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathC.XSectionArea.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            // The area value is again formatted by AppendFormat directly.
                            outputStringBuilder.AppendFormat(" {0,-13}", SubbasinObj.SCSTR55toc.ChannelFlowpathC.XSectionArea);
                        }
                        if (SubbasinObj.SCSTR55toc.ChannelFlowpathC.WettedPerimeter.IsEqual(0))
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            outputStringBuilder.AppendFormat(" {0,-9}", Convert.ToString(SubbasinObj.SCSTR55toc.ChannelFlowpathC.WettedPerimeter));
                        }
                        outputStringBuilder.AppendLine();
                    }
                }
                // Leaves the same two blank lines as the other flowpath sections.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>

        /// write the dimensionlessuh block

        /// </summary>

        /// <param name="CurrDoc"></param>

        /// <param name="AInpStreamWriter"></param>

        private void WriteDimensionLessUH(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Writes the document's single DUHydroGraph as one row per entry in DHPoints. Each row
            // repeats the hydrograph's Label, Type and PeakRateFactor before that point's four
            // values.
            string LabelWithoutQuotes = string.Empty;
            string SurfaceTypeEnum = string.Empty;
            string BlankWithSemiColons = ";;";
            StringBuilder outputStringBuilder = null;
            int i = 0;
            // Only one header row is built here. ID, STD and PEAK head the repeated hydrograph
            // fields, and A to D head the point values.
            string headerFormat = "{0, -4} {1, -7} {2, -6} {3, -8} {4, -9} {5, -10} {6, -11} {7, -7}";
            string[] headers = new string[] { ";;", "ID", "STD", "PEAK", "A", "B", "C", "D" };
            try
            {
                outputStringBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.DIMENSIONLESSUH.ToString(), AInpStreamWriter);
                outputStringBuilder.AppendFormat(headerFormat, headers);
                outputStringBuilder.AppendLine();
                // The single header line formats to 69 characters. With a two-character newline
                // the buffer is 71 long, and integer division gives a 35-character divider; a
                // one-character newline gives 70 / 2, which is also 35.
                BlankWithSemiColons = BlankWithSemiColons.PadRight((outputStringBuilder.Length / 2), '-');
                outputStringBuilder.Append(BlankWithSemiColons);
                outputStringBuilder.AppendLine();
                // A non-empty description is written as comment lines. It gets a leading ; and a ;
                // after every \n inside it, so the text a\nb becomes the two lines ;a and ;b.
                if (CurrDoc.DUHydroGraph.Description.Length > 0)
                {
                    outputStringBuilder.AppendFormat(";{0}", CurrDoc.DUHydroGraph.Description.Replace("\n", "\n;"));
                }
                // This newline is written whether or not there is a description, so an empty one
                // leaves a blank line between the divider and the first point row.
                outputStringBuilder.AppendLine();

                // Count() is the LINQ extension. With no points the section holds only the tag,
                // header, divider and description line.
                for (i = 0; i < CurrDoc.DUHydroGraph.DHPoints.Count(); i++)
                {
					// Each field is preceded by two spaces and padded to the width of its header
					// column: 7 for ID, 6 for STD and 8 for PEAK.
					outputStringBuilder.AppendFormat("  {0, -7}", CurrDoc.DUHydroGraph.Label);
					outputStringBuilder.AppendFormat("  {0, -6}", CurrDoc.DUHydroGraph.Type.ToString());
					outputStringBuilder.AppendFormat("  {0, -8}", Convert.ToString(CurrDoc.DUHydroGraph.PeakRateFactor));

					// The A to D values come from the point at index i, and they are the only
					// fields that change from row to row.
					outputStringBuilder.AppendFormat("  {0, -9}", CurrDoc.DUHydroGraph.DHPoints[i].APoint);
					outputStringBuilder.AppendFormat("  {0, -10}", CurrDoc.DUHydroGraph.DHPoints[i].BPoint);
					outputStringBuilder.AppendFormat("  {0, -11}", CurrDoc.DUHydroGraph.DHPoints[i].CPoint);
					outputStringBuilder.AppendFormat("  {0, -7}", CurrDoc.DUHydroGraph.DHPoints[i].DPoint);
					outputStringBuilder.AppendLine();
                }
                // The buffer ends with the last row's newline, so this write and the next leave
                // two blank lines after the section.
                AInpStreamWriter.WriteLine(outputStringBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                // Rethrows unchanged, with any partial section left in the stream as written so
                // far.
                throw;
            }
        }
    }
}
