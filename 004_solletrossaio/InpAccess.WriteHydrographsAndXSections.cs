/*
 * Writes the HYDROGRAPHS, RDII and XSECTIONS sections of a SWMM5 .inp file from the data held in
 * an SSADocument. Each method builds its whole section in a StringBuilder before sending it to the
 * writer. That text starts with the section tag from WriteSectionTag, then header rows chosen by
 * m_WritingMode, then a dashed comment line, then one fixed-width row per item. The block ends
 * with a blank line. All three methods read the shared m_WritingMode field, so it must be set
 * before any of them runs, and each rethrows any failure to its caller unchanged.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.Data;

using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// Provides tools for Input/Output to .inp file.  Used for importing or
    /// exporting a SWMM5 .inp file.
    /// </summary>
    public partial class InpAccess
    {
        /// <summary>
        /// Selects which header labels the writers emit. DEFAULT gives plain column names and
        /// INPUT_DETAIL gives the "Res_" names. Any other value matches neither switch case, so no
        /// header rows are written, but the dashed line and the data rows still are.
        /// </summary>
        INP.WRITING_MODE m_WritingMode;
        /// <summary>
        /// Writes the HYDROGRAPHS section, and writes its tag even when the document has no
        /// hydrographs. For each hydrograph, every enabled entry in Data produces three rows:
        /// Short, Medium and Long. Each row repeats the hydrograph name and month and carries that
        /// term's R, T and K values plus its three initial-abstraction values.
        /// </summary>
        private void WriteHydrograph(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            String sectionString = String.Empty;
            String commentline = ";;";
            System.Text.StringBuilder contentString = null;
            string month = string.Empty;
            int i = 0;
            int j = 0;
              string tcwHeader = ";;";
              string bcwHeader = ";;";

            // The two-column format puts a ";;" prefix in a 16-wide field ahead of the "Rain
            // Gage/" text, so the header spans two lines.
            string ralabel = "{0, -16} {1, 1}";
            // Column widths match the data rows: name and month 16 characters, response 16, R 9,
            // and the remaining five columns 8 each, each after a single space.
            string label = "{0, -16} {1, -16} {2, -9} {3, -8} {4, -8} {5, -8} {6, -8} {7, -8} {8, -8}";
              string[] headerlabel = new string[2] {tcwHeader, "Rain Gage/"};
              string[] headerline = new string[9] {
                            tcwHeader+"Name", "Month",
                            "Response", "R", "T", "K",
                            "IA_max", "IA_rec", "IA_ini"};
                string[] headerral = new string[2] {bcwHeader, "Res_Rain Gage/"};
                string[] headerreal = new string[9] {
                            bcwHeader+"Res_Name", "Res_Month",
                            "Res_Response", "Res_R", "Res_T", "Res_K",
                            "Res_IA_max", "Res_IA_rec", "Res_IA_ini"};
            try
            {
                contentString = new System.Text.StringBuilder();
                
                WriteSectionTag(INP.INP_SECTIONS.HYDROGRAPHS.ToString(), InpStreamWriter, sectionString);
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        contentString.AppendFormat(ralabel, headerlabel);
                        contentString.AppendLine();
                        contentString.AppendFormat(label, headerline);
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        contentString.AppendFormat(ralabel, headerral);
                        contentString.AppendLine();
                        contentString.AppendFormat(label, headerreal);
                        break;
                }
                contentString.AppendLine();

                // The dash line is half the length of the header text built so far, because
                // PadRight sets the total width. For example, 180 characters of header text give
                // ";;" followed by 88 dashes, for 90 characters in all.
                commentline = commentline.PadRight((contentString.Length / 2), '-');
                contentString.Append(commentline);
                contentString.AppendLine();

                foreach (RDIIUnitHydroGraph CurrHydrographitem in CurrDoc.RDIIHydrographs)
                {
                    // Count<> enumerates Data on every pass through the loop. Index i also decides
                    // the month label further down.
                    for (i = 0; i < CurrHydrographitem.Data.Count<UNIT_HYDRO_GRAPH_DATA>(); i++)
                    {
                        // The description is written once, before the first entry, even when entry
                        // 0 is disabled, because this check comes before the IsEnabled skip. Each
                        // embedded newline is followed by ";" so every line of a multi-line
                        // description stays a comment.
                        if (i == 0 && CurrHydrographitem.Description.Length > 0)
                        {
                            contentString.Append(";" + CurrHydrographitem.Description.Replace("\n", "\n;"));
                            contentString.AppendLine();
                        }
                        // Disabled entries produce no rows at all, so the IsEnabled tests below
                        // only ever see enabled entries.
                        if (!CurrHydrographitem.Data[i].IsEnabled) continue;
                        // Show RTK as three separate lines.
                        for (j = 0; j < 3; j++)
                        {
                            // Write Name
                            contentString.AppendFormat("{0, -16}", CurrHydrographitem.Label.Replace("ï¿½", " "));
                            // The rain gage line appears only on the first row of entry 0, and
                            // only when the handle is positive and the gage is found. It writes
                            // the name and gage label as a separate line, then writes the name
                            // again so the Short row still begins with it. If entry 0 is disabled,
                            // no gage line is written.
                            if (CurrHydrographitem.RainGageHandle > 0 && i == 0 && j == 0)
                            {
                                RainGage rgResult = CurrDoc.RainGages.GetRaingages(RAINGAGE_SEARCH_ON.ON_ENTITY_HANDLE,
                                    CurrHydrographitem.RainGageHandle);
                                if (rgResult != null)
                                {
                                    contentString.AppendFormat("{0, -16}", rgResult.Label);
                                    contentString.AppendLine();
                                    contentString.AppendFormat("{0, -16}", CurrHydrographitem.Label.Replace("ï¿½", " "));
                                }
                            }

                            // Write Month.
                            if (CurrHydrographitem.Data[i].IsEnabled)
                            {
                                // Index 0 is the all-months entry and indexes 1 to 12 map to
                                // January through December. For example, i = 3 gives "Mar".
                                switch (i)
                                {
                                    case 0: month = "All";
                                        break;
                                    case 1: month = "Jan";
                                        break;
                                    case 2: month = "Feb";
                                        break;
                                    case 3: month = "Mar";
                                        break;
                                    case 4: month = "Apr";
                                        break;
                                    case 5: month = "May";
                                        break;
                                    case 6: month = "Jun";
                                        break;
                                    case 7: month = "Jul";
                                        break;
                                    case 8: month = "Aug";
                                        break;
                                    case 9: month = "Sep";
                                        break;
                                    case 10: month = "Oct";
                                        break;
                                    case 11: month = "Nov";
                                        break;
                                    case 12: month = "Dec";
                                        break;
                                }
                                contentString.AppendFormat("{0, -16}", month);
                            }
                            // Write ShortTermSeries if it exist.
                            if (
                                j == 0 && CurrHydrographitem.Data[i].IsEnabled)
                            {
                                // Row j = 0 holds the short-term values: response ratio, time to
                                // peak and recession limb ratio, followed by max depth, recovery
                                // rate and initial depth. Each value is turned to text with
                                // Convert.ToString, which uses the current culture.
                                contentString.AppendFormat(" {0, -16}", "Short");
                                contentString.AppendFormat(" {0, -9}", Convert.ToString(CurrHydrographitem.Data[i].RTKShortTermsParams.ResponseRatio));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKShortTermsParams.TimeToPeak));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKShortTermsParams.RecessionLimbRatio));

                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialShortTermParams.MaxDepth));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialShortTermParams.RecoveryRate));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialShortTermParams.IntialDepth));
                            }
                            // Write MediumTermSeries if it exist.
                            else
                                if (
                                j == 1 && CurrHydrographitem.Data[i].IsEnabled)
                                {
                                    // Row j = 1 writes the same six columns from the medium-term
                                    // parameter sets.
                                    contentString.AppendFormat(" {0, -16}", "Medium");
                                    contentString.AppendFormat(" {0, -9}", Convert.ToString(CurrHydrographitem.Data[i].RTKMediumTermsParams.ResponseRatio));
                                    contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKMediumTermsParams.TimeToPeak));
                                    contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKMediumTermsParams.RecessionLimbRatio));

                                    contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialMediumTermParams.MaxDepth));
                                    contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialMediumTermParams.RecoveryRate));
                                    contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialMediumTermParams.IntialDepth));
                            }
                            // Write LongTermSeries if it exist.
                            else
                                if (
                                j == 2 && CurrHydrographitem.Data[i].IsEnabled)
                            {
                                // Row j = 2 writes the same six columns from the long-term
                                // parameter sets.
                                contentString.AppendFormat(" {0, -16}", "Long");
                                contentString.AppendFormat(" {0, -9}", Convert.ToString(CurrHydrographitem.Data[i].RTKLongTermsParams.ResponseRatio));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKLongTermsParams.TimeToPeak));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].RTKLongTermsParams.RecessionLimbRatio));

                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialLongTermParams.MaxDepth));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialLongTermParams.RecoveryRate));
                                contentString.AppendFormat(" {0, -8}", Convert.ToString(CurrHydrographitem.Data[i].IntialLongTermParams.IntialDepth));
                            }
                            // Each of the three term rows ends its own line, so one enabled month
                            // yields exactly three lines, plus one more when the rain gage line is
                            // added.
                            contentString.AppendLine();
                        }
                    }
                }
                // The whole section is written in one call, and the empty line after it separates
                // it from the next section.
                InpStreamWriter.WriteLine(contentString);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                // A bare throw keeps the original stack trace. By this point the section tag may
                // already be in the stream, but the body will not be.
                throw;
            }
        }
        /// <summary>
        /// Writes the RDII section only when Inflows is non-null and holds at least one item. The
        /// tag and header are still written even if no inflow links to a unit hydrograph. Each row
        /// gives the node label, the hydrograph label and the sewershed area.
        /// </summary>
        private void WriteRDII(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            String sectionString = String.Empty;
            String commentline = ";;";
            System.Text.StringBuilder contentString = null;
            string format = "{0, -16} {1, -16} {2, -10}";
            string[] headerTCW = new string[3]{";;Node", "Unit Hydrograph", 
                "Sewer Area"};
            string[] headerBCW = new string[3]{";;Res_Node", "Res_Unit Hydrograph", 
                "Res_Sewer Area"};
            try
            {
                if (CurrDoc.Inflows != null)
                {
                    if (CurrDoc.Inflows.Count<Inflow>() > 0)
                    {
                        contentString = new System.Text.StringBuilder();
                        WriteSectionTag(INP.INP_SECTIONS.RDII.ToString(), InpStreamWriter, sectionString);
                        switch (m_WritingMode)
                        {
                            case INP.WRITING_MODE.DEFAULT:
                                contentString.AppendFormat(format, headerTCW);
                                contentString.AppendLine();
                                break;
                            case INP.WRITING_MODE.INPUT_DETAIL:
                                contentString.AppendFormat(format, headerBCW);
                                contentString.AppendLine();
                                break;
                        }
                        // Because the header already ended its line, this second line break leaves
                        // a blank line between the header and the dashes.
                        contentString.AppendLine();

                        // Unlike the hydrograph section, the dash line here is padded to the full
                        // length of the text so far, and that length includes the newline
                        // characters.
                        commentline = commentline.PadRight(contentString.Length, '-');
                        contentString.Append(commentline);
                        contentString.AppendLine();

                        foreach (Inflow curInflowItem in CurrDoc.Inflows)
                        {
                            // Inflows with no positive hydrograph handle are skipped, so the
                            // handle check further down always passes for the rows that are
                            // written.
                            if (curInflowItem.RDIIHydroHandle <= 0L) continue;
                            // If the node handle is not positive, the node column is left out
                            // entirely. The row then starts with the next column's leading space
                            // and its columns shift left.
                            if (curInflowItem.NodeHandle > 0)
                            {
                                // Labels are looked up by handle across the node collection, with
                                // string.Empty passed as the fallback text.
                                contentString.AppendFormat("{0, -16}", CurrDoc.Nodes.Cast<SOLLETROObject>().
                                    GetLabelDef(curInflowItem.NodeHandle, string.Empty));
                            }
                            if (curInflowItem.RDIIHydroHandle > 0L)
                            {
                                contentString.AppendFormat(" {0, -16}", CurrDoc.RDIIHydrographs.Cast<SOLLETROObject>().
                                    GetLabelDef(curInflowItem.RDIIHydroHandle, string.Empty));
                            }
                            contentString.AppendFormat(" {0, -10}",
                                Convert.ToString(curInflowItem.SewershedArea));
                            contentString.AppendLine();
                        }
                        InpStreamWriter.WriteLine(contentString);
                        InpStreamWriter.WriteLine("");
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the XSECTIONS section whenever Links or ControlNodes is non-null. Rows come first
        /// from links that have both end nodes, then from control nodes of type orifice or weir.
        /// The same eight-column format is used for header and rows.
        /// </summary>
        private void WriteXSection(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            String sectionString = String.Empty;
            String commentline = ";;";
            System.Text.StringBuilder contentString = null;
            Links curChildLinks = null;
            ControlNodes curControlNodes = null;
            String nodeLabel = string.Empty;                      // Label holder. 
            String factSectionStyle = string.Empty;         // Section Style Holder.

            // define default values.
            string geom1 = "1";
            string geom2 = "1";
            string geom3 = "1";
            string geom4 = "1";
            string barrels = string.Empty;
            string culvert = string.Empty;

            // The row format holds eight columns, link name through culvert code, with widths that
            // line up with the header arrays below.
            string links = "{0, -16} {1, -12} {2, -10} {3, -10} {4, -10} {5, -10} {6, -12} {7, -11}";
            string[] headerTCW = new string[8]{";;Link", "Type", 
                    "Geom1", "Geom2", "Geom3", "Geom4", "Barrels", "CulvertCode"};
            string[] headerBCW = new string[8]{";;ResLink", "ResType", 
                    "ResGeom1", "ResGeom2", "ResGeom3", "ResGeom4", "ResBarrels", "ResCulvertCode"};
            try
            {
                curChildLinks = CurrDoc.Links;
                curControlNodes = CurrDoc.ControlNodes;

                if (curChildLinks != null || curControlNodes != null)
                {
                    contentString = new System.Text.StringBuilder();
                    WriteSectionTag(INP.INP_SECTIONS.XSECTIONS.ToString(), InpStreamWriter, sectionString);
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            contentString.AppendFormat(links, headerTCW);
                            contentString.AppendLine();
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            contentString.AppendFormat(links, headerBCW);
                            contentString.AppendLine();
                            break;
                    }
                    contentString.AppendLine();
                    // As in the RDII writer, the dashes pad ";;" out to the full length of the
                    // header text, newlines included.
                    commentline = commentline.PadRight(contentString.Length, '-');
                    contentString.Append(commentline);
                    contentString.AppendLine();
                    if (curChildLinks != null)
                    foreach (Link xLink in curChildLinks)
                    {
                        // All holders are reset for each link, so no row carries values over from
                        // the previous link.
                        nodeLabel = string.Empty;
                        factSectionStyle = string.Empty;
                        geom1 = "1";
                        geom2 = "1";
                        geom3 = "1";
                        geom4 = "1";
                        barrels = string.Empty;
                        culvert = string.Empty;

                        // Links missing either end node produce no row.
                        if (xLink.ToNode != null && xLink.FromNode != null)
                        {
                            nodeLabel = xLink.Label;

                            // GetLinkShapeProps returns the shape name, four geometry values, the
                            // barrel count and the culvert code for this link through out
                            // parameters.
                            GetLinkShapeProps(CurrDoc, xLink, out factSectionStyle, out geom1, out geom2,
                                out geom3, out geom4, out barrels, out culvert);

                            contentString.AppendFormat(links, nodeLabel, factSectionStyle, geom1, geom2,
                                geom3, geom4, barrels, culvert);

                            contentString.AppendLine();
                        }
                    }

                    if (curControlNodes != null)
                    foreach (ControlNode curControlNode in curControlNodes)
                    {
                        // Only orifice and weir control nodes get a cross-section row. Every other
                        // control node type is skipped.
                        if (curControlNode.ControlNodeType == CONTROL_NODE_TYPE.ORIFICE ||
                            curControlNode.ControlNodeType == CONTROL_NODE_TYPE.WEIR)
                        {
                            nodeLabel = string.Empty;
                            nodeLabel = curControlNode.Label;
                            // GetControlNodeProps returns only the shape and four geometry values,
                            // so barrels and culvert are emptied here to leave those columns blank
                            // instead of reusing a link's values.
                            barrels = string.Empty;
                            culvert = string.Empty;
                            GetControlNodeProps(CurrDoc, curControlNode, out factSectionStyle, 
                                out geom1, out geom2, out geom3, out geom4);
                            contentString.AppendFormat(links, nodeLabel, factSectionStyle, geom1, geom2,
                               geom3, geom4, barrels, culvert);

                            contentString.AppendLine();
                        }
                    }
                    // Link rows and control-node rows share one block, which is written to the
                    // stream once, followed by a blank separator line.
                    InpStreamWriter.WriteLine(contentString);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                // Any exception goes back to the caller with its stack trace intact. Text already
                // written, such as the section tag, stays in the stream.
                throw;
            }
        }
    }
}
