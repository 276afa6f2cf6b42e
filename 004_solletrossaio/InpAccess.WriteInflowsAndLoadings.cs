/*
 * Writes seven sections of a SWMM-style input file from an SSADocument: road links for inlets,
 * irregular transects, link losses, control rules, land-use coverages, pollutant loadings and
 * direct inflows. Most methods follow one pattern: write the section tag through WriteSectionTag,
 * put column headings chosen by m_WritingMode into a StringBuilder, add a ";;" dashed separator,
 * then add one fixed-width row per qualifying element. The buffer is then written to the stream,
 * followed by a blank line. Handles stored on elements are turned into labels with GetLabelDef on
 * the matching document collection, with a fallback text passed for unresolved handles. The
 * methods share only the stream and m_WritingMode, so the order in which they are called sets the
 * order of sections in the file.
 */
namespace Autodesk.SOLLETRO.SSA.IO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;

    using Autodesk.SOLLETRO.Data;
    using Autodesk.SOLLETRO.ElementUtils;
    using Autodesk.SOLLETRO.SSA.Data;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
    using Autodesk.SOLLETRO.SSA.Data.Hydrology;
    using Autodesk.SOLLETRO.SSA.IO.INP;
    using Autodesk.SOLLETRO.Utils;

    public partial class InpAccess
    {
        /// <summary>
        /// Writes one ROADLINKS row for each upstream roadway link handle of each inlet, pairing
        /// the inlet label with the link label. An inlet with several handles gets several rows,
        /// and one with none gets no row.
        /// </summary>
        private void WriteRoadlink(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Nodes lstNodes = null;
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;
            int iCounter = 0;

            string strFrmtDefault = "{0, -11} {1,-4}";
            string[] strColumnHeadings = new string[] { ";;", "Link" };
            string[] strColumnHeadings2 = new string[] { ";;Name", "ID" };

            string[] strRColumnHeadings = new string[] { ";;", "Res_Link" };
            string[] strRColumnHeadings2 = new string[] { ";;Res_Name", "Res_ID" };
            
            SSADocument currSSADoc = null;
            Inlet oInlet = null;
            currSSADoc = CurrDoc;

            try
            {
                // Only nodes of type INLET are returned, which the cast to Inlet in the loop below
                // relies on.
                lstNodes = currSSADoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.INLET);
                sbDataLine = new StringBuilder();
                // The echo text passed to the section tag is empty here and in every other method
                // of this class.
                WriteSectionTag(INP_SECTIONS.ROADLINKS.ToString(), InpStreamWriter, strEchoData);
                // DEFAULT writes the plain headings and INPUT_DETAIL writes the "Res_" headings.
                // Any other mode writes no headings, leaving only the separator line.
                switch (m_WritingMode)
                {
                    case WRITING_MODE.DEFAULT:
                        sbDataLine.AppendFormat(strFrmtDefault, strColumnHeadings);
                        sbDataLine.AppendLine();
                        sbDataLine.AppendFormat(strFrmtDefault, strColumnHeadings2);
                        break;
                    case WRITING_MODE.INPUT_DETAIL:
                        sbDataLine.AppendFormat(strFrmtDefault, strRColumnHeadings);
                        sbDataLine.AppendLine();
                        sbDataLine.AppendFormat(strFrmtDefault, strRColumnHeadings2);
                        break;
                    default:
                        break;
                }

                sbDataLine.AppendLine();
                // The buffer holds two heading lines, so half its length is roughly one line's
                // width. Each heading is 11+1+4 = 16 characters; with a two-character newline the
                // buffer is 36 long, giving ";;" plus 16 dashes. When no headings were written,
                // the target length is below 2, and PadRight leaves ";;" unchanged.
                strEchoDataLine = strEchoDataLine.PadRight(sbDataLine.Length / 2, '-');
                sbDataLine.Append(strEchoDataLine);
                sbDataLine.AppendLine();
                foreach (var currNode in lstNodes)
                {
                    oInlet = (Inlet)currNode;

                    // A null or empty handle list skips the inlet entirely.
                    if (oInlet.UpStreamRoadwayLinkHandle != null && oInlet.UpStreamRoadwayLinkHandle.Count() > 0)
                    {
                        for (iCounter = 0; iCounter < oInlet.UpStreamRoadwayLinkHandle.Count(); iCounter++)
                        {
                            // Two leading spaces plus a width of 9 line the label up under the
                            // 11-wide heading column.
                            sbDataLine.AppendFormat("  {0, -9}", oInlet.Label);


                            // A handle of zero or less means no link is assigned, so "*" is
                            // written without a lookup.
                            if (oInlet.UpStreamRoadwayLinkHandle.ElementAt(iCounter) > 0)
                            {
                                // The link's label is looked up by handle among all document
                                // links, with "*" passed as the fallback.
                                sbDataLine.AppendFormat(" {0, -4}", currSSADoc.Links.Cast<SOLLETROObject>().GetLabelDef(oInlet.UpStreamRoadwayLinkHandle.ElementAt(iCounter), "*"));
                            }
                            else
                            {
                                sbDataLine.AppendFormat(" {0, -4}", "*");
                            }

                            sbDataLine.AppendLine();
                        }
                    }
                }

                // The buffer already ends with a newline, so this and the next WriteLine leave
                // blank lines before the next section.
                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes each irregular cross-section as one NC card, one X1 card and one or more GR
        /// cards, then a blank line. No column headings are written in any writing mode.
        /// </summary>
        private void WriteTransects(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<IrregularXSect> lstXsectItems = null;
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;
            int iCounter = 0;

            try
            {
                sbDataLine = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.TRANSECTS.ToString(), InpStreamWriter, strEchoData);

                sbDataLine.Append(";;--------------------------------------------------------------------------------------------");
                sbDataLine.AppendLine();
                foreach (var oXSect in CurrDoc.IrregularXSectList)
                {
                    // Comments that describe the irregular channel begin with a semicolon, and appear above the NC card
                    if (oXSect.Description.Length > 0)
                    {
                        // Every newline in the description is followed by ";" so each line of a
                        // multi-line description stays a comment line.
                        sbDataLine.Append(";" + oXSect.Description.Replace("\n", "\n;"));
                        sbDataLine.AppendLine();
                    }

                    // The NC card carries the left overbank, right overbank and channel roughness,
                    // in that order.
                    sbDataLine.AppendFormat(" {0, -2}", "NC");
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.LeftRoughness));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.RightRoughness));
                    sbDataLine.AppendFormat(" {0, 1}", Convert.ToString(oXSect.ChannelRoughness));
                    sbDataLine.AppendLine();

                    // The X1 card carries the label, an empty padded field, the station count,
                    // left and right bank stations, two zero fields, the elevation and station
                    // modifiers, and a trailing zero.
                    sbDataLine.AppendFormat(" {0, -2}", "X1");
                    sbDataLine.AppendFormat(" {0, -8}", oXSect.Label);
                    // The empty field is still padded to 8 characters so the later columns keep
                    // their positions.
                    sbDataLine.AppendFormat(" {0, -8}", string.Empty);
                    sbDataLine.AppendFormat(" {0, -8}", oXSect.Data.Count());
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.LeftStation));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.RightStation));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(0.0));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(0.0));

                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.ElevationsModifier));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.StationsModifier));
                    sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(0.0));
                    sbDataLine.AppendLine();

                    sbDataLine.AppendFormat(" {0, -2}", "GR");
                    // Each point is written as elevation (YCoor) then station (XCoor). With 12
                    // points, iCounter 5 and 10 start new GR lines, giving lines of 5, 5 and 2
                    // pairs. With no points, a bare "GR" line is written.
                    for (iCounter = 0; iCounter < oXSect.Data.Count(); iCounter++)
                    {
                        // maximum five stations per line
                        if (iCounter % 5 == 0 && iCounter != 0)
                        {
                            sbDataLine.AppendLine();
                            sbDataLine.AppendFormat(" {0, -2}", "GR");
                        }

                        sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.Data[iCounter].YCoor));
                        sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oXSect.Data[iCounter].XCoor));
                    }

                    sbDataLine.AppendLine();
                    // Appending an empty string adds nothing; together with the following
                    // AppendLine it produces the blank line that ends each transect.
                    sbDataLine.Append(string.Empty); // xsect terminator
                    sbDataLine.AppendLine();
                }

                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a LOSSES row for each link with a positive entrance, exit or additional loss, or
        /// with a flap gate. Links with none of these are left out.
        /// </summary>
        private void WriteLosses(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Links lstLinks = null;
            SSALink oLink = null;
            SSANode oFromNode = null;
            SSANode oToNode = null;
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;
            string strFormat = "{0, -18} {1,-10} {2,-10} {3,-10} {4,-10}";
            string[] strColumnHeadings = new string[] { ";;Link", "Inlet", "Outlet", "Average", "Flap Gate" };

            string[] strRColumnHeadings = new string[] { ";;Res_Link", "Res_Inlet", "Res_Outlet", "Res_Average", "Res_Flap Gate" };
            CONVEYANCE_FLOW_PROPERTIES flowProperties = new CONVEYANCE_FLOW_PROPERTIES();

            lstLinks = CurrDoc.Links;
            sbDataLine = new StringBuilder();

            try
            {
                WriteSectionTag(INP_SECTIONS.LOSSES.ToString(), InpStreamWriter, strEchoData);
                switch (m_WritingMode)
                {
                    case WRITING_MODE.DEFAULT:
                        sbDataLine.AppendFormat(strFormat, strColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    case WRITING_MODE.INPUT_DETAIL:
                        sbDataLine.AppendFormat(strFormat, strRColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    default:
                        break;
                }
                // Only one heading line is in the buffer, so the full buffer length is used. That
                // is 18 + 4 × 11 = 62 characters plus the newline, giving a separator of about 64
                // characters.
                strEchoDataLine = strEchoDataLine.PadRight(sbDataLine.Length, '-');
                sbDataLine.Append(strEchoDataLine);
                sbDataLine.AppendLine();
                foreach (var currLink in lstLinks)
                {
                    oLink = currLink as SSALink;
                    oFromNode = oLink.FromNode as SSANode;
                    oToNode = oLink.ToNode as SSANode;

                    // Only links whose from and to nodes are both SSANode instances are
                    // considered.
                    if (oLink != null && oFromNode != null && oToNode != null)
                    {
                        // A link is written when any of its three loss values passes IsGTZero or
                        // when it has a flap gate.
                        if (oLink.FlowProps.EntranceLosses.IsGTZero() || oLink.FlowProps.ExitLosses.IsGTZero() || oLink.FlowProps.AdditionalLosses.IsGTZero() || oLink.IsFlapGate)
                        {
                            // Two spaces plus width 16 align the label with the 18-wide ";;Link"
                            // heading.
                            sbDataLine.AppendFormat("  {0, -16}", oLink.Label);
                            sbDataLine.AppendFormat(" {0, -10}", Convert.ToString(oLink.FlowProps.EntranceLosses));
                            sbDataLine.AppendFormat(" {0, -10}", Convert.ToString(oLink.FlowProps.ExitLosses));
                            sbDataLine.AppendFormat(" {0, -10}", Convert.ToString(oLink.FlowProps.AdditionalLosses));
                            // The flap gate flag is written as the text YES or NO.
                            sbDataLine.AppendFormat(" {0, -10}", oLink.IsFlapGate ? "YES" : "NO");
                            sbDataLine.AppendLine();
                        }
                    }
                }
                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the CONTROLS section as the document's control rule text, passed through
        /// unchanged. Unlike the other sections, the tag is written only when rules exist, so an
        /// empty or null rule set leaves the section out of the file.
        /// </summary>
        private void WriteControls(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string strEchoData = string.Empty;
            StringBuilder sbDataLine = null;
            int iCounter = 0;

            try
            {
                if (CurrDoc.ControlRules != null && CurrDoc.ControlRules.Count() > 0)
                {
                    WriteSectionTag(INP_SECTIONS.CONTROLS.ToString(), InpStreamWriter, strEchoData);
                    InpStreamWriter.WriteLine(CurrDoc.ControlRules);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a COVERAGES row for each land-use entry of each subcatchment: the subcatchment
        /// label, the land-use label and the percentage of area. Subcatchments without land types
        /// add no rows.
        /// </summary>
        private void WriteCoverages(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<Area> lstSubbasins = null;
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;
            int iCounter = 0;

            string strFormat = "{0, -18} {1,-16} {2,7}";
            string[] strColumnHeadings = new string[] { ";;Subcatchment", "Landuse", "Percent" };
            string[] strRColumnHeadings = new string[] { ";;Res_Subcatchment", "Res_Landuse", "Res_Percent" };
            Subbasin oSub = null;

            try
            {
                sbDataLine = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.COVERAGES.ToString(), InpStreamWriter, strEchoData);
                switch (m_WritingMode)
                {
                    case WRITING_MODE.DEFAULT:
                        sbDataLine.AppendFormat(strFormat, strColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    case WRITING_MODE.INPUT_DETAIL:
                        sbDataLine.AppendFormat(strFormat, strRColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    default:
                        break;
                }
                // The separator matches the single heading line: 18+1+16+1+7 = 43 characters plus
                // the newline.
                strEchoDataLine = strEchoDataLine.PadRight(sbDataLine.Length, '-');
                sbDataLine.Append(strEchoDataLine);
                sbDataLine.AppendLine();

                foreach (var currSub in CurrDoc.Areas)
                {
                    // Every entry in Areas must be a Subbasin; the explicit cast throws for any
                    // other type.
                    oSub = (Subbasin)currSub;
                    if (oSub.Epaswmm.LandTypes != null && oSub.Epaswmm.LandTypes.Count() > 0)
                    {
                        for (iCounter = 0; iCounter < oSub.Epaswmm.LandTypes.Count(); iCounter++)
                        {
                            // The subcatchment label is looked up by its own handle in Areas on
                            // every row. A non-positive handle writes "*" instead.
                            if (oSub.EntityHandle > 0)
                            {
                                sbDataLine.AppendFormat("  {0, -16}", CurrDoc.Areas.Cast<SOLLETROObject>().GetLabelDef(oSub.EntityHandle, "*"));
                            }
                            else
                            {
                                sbDataLine.AppendFormat("  {0, -16}", "*");
                            }

                            // Land-use names come from PollutantLandTypes by handle, with "*" for
                            // a non-positive or unresolved handle.
                            if (oSub.Epaswmm.LandTypes[iCounter].LandUseHandle > 0)
                            {
                                sbDataLine.AppendFormat(" {0, -16}", CurrDoc.PollutantLandTypes.Cast<SOLLETROObject>().GetLabelDef(oSub.Epaswmm.LandTypes[iCounter].LandUseHandle, "*"));
                            }
                            else
                            {
                                sbDataLine.AppendFormat(" {0, -16}", "*");
                            }

                            // The percentage is written as its plain string form, left-aligned in
                            // 7 characters.
                            sbDataLine.AppendFormat(" {0, -7}", Convert.ToString(oSub.Epaswmm.LandTypes[iCounter].PercentageArea));

                            sbDataLine.AppendLine();
                        }
                    }
                }

                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a LOADINGS row for each initial pollutant entry of each subcatchment: the
        /// subcatchment label, the pollutant label and the initial buildup. The layout and label
        /// lookups match WriteCoverages.
        /// </summary>
        private void WriteLoadings(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<Area> lstSubbasins = null;
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;
            int iCounter = 0;

            string strFormat = "{0, -18} {1,-16} {2,7}";
            string[] strColumnHeadings = new string[] { ";;Subcatchment", "Pollutant", "Loading" };
            string[] strRColumnHeadings = new string[] { ";;Res_Subcatchment", "Res_Pollutant", "Res_Loading" };
            Subbasin oSub = null;

            try
            {
                sbDataLine = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.LOADINGS.ToString(), InpStreamWriter, strEchoData);
                switch (m_WritingMode)
                {
                    case WRITING_MODE.DEFAULT:
                        sbDataLine.AppendFormat(strFormat, strColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    case WRITING_MODE.INPUT_DETAIL:
                        sbDataLine.AppendFormat(strFormat, strRColumnHeadings);
                        sbDataLine.AppendLine();
                        break;
                    default:
                        break;
                }
                // As in the other single-heading sections, the separator is padded to the heading
                // line's length including its newline.
                strEchoDataLine = strEchoDataLine.PadRight(sbDataLine.Length, '-');
                sbDataLine.Append(strEchoDataLine);
                sbDataLine.AppendLine();

                foreach (var currSub in CurrDoc.Areas)
                {
                    // Each area is cast to Subbasin, so Areas must hold only Subbasin objects here
                    // too.
                    oSub = (Subbasin)currSub;
                    if (oSub.Epaswmm.InitialPollutant != null && oSub.Epaswmm.InitialPollutant.Count() > 0)
                    {
                        for (iCounter = 0; iCounter < oSub.Epaswmm.InitialPollutant.Count(); iCounter++)
                        {
                            if (oSub.EntityHandle > 0)
                            {
                                sbDataLine.AppendFormat("  {0, -16}", CurrDoc.Areas.Cast<SOLLETROObject>().GetLabelDef(oSub.EntityHandle, "*"));
                            }
                            else
                            {
                                sbDataLine.AppendFormat("  {0, -16}", "*");
                            }

                            // Pollutant labels are resolved against the document's Pollutants,
                            // with "*" when the handle is not positive.
                            if (oSub.Epaswmm.InitialPollutant[iCounter].PollutantHandle > 0)
                            {
                                sbDataLine.AppendFormat(" {0, -16}", CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(oSub.Epaswmm.InitialPollutant[iCounter].PollutantHandle, "*"));
                            }
                            else
                            {
                                sbDataLine.AppendFormat(" {0, -16}", "*");
                            }

                            // The loading column is filled from InitialBuildup of the matching
                            // pollutant entry.
                            sbDataLine.AppendFormat(" {0, -7}", Convert.ToString(oSub.Epaswmm.InitialPollutant[iCounter].InitialBuildup));

                            sbDataLine.AppendLine();
                        }
                    }
                }
                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the INFLOWS section. Each inflow record can give one FLOW row and one row per
        /// pollutant direct inflow, all keyed to the same node. double.MinValue marks a baseline
        /// that is not set.
        /// </summary>
        private void WriteInflows(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string strEchoData = string.Empty;
            string strEchoDataLine = ";;";
            StringBuilder sbDataLine = null;

            string strFormat = "{0, -50} {1,-8} {2,-8} {3,-8} {4,-8} {5,-8}";
            string strFormat2 = "{0, -16} {1,-16} {2,-16} {3,-8} {4,-8} {5,-8} {6,-8} {7, -8}";
            string[] strColumnHeadings = new string[] { ";;", "Param", "Units", "Scale", "Baseline", "Baseline" };
            string[] strColumnHeadings2 = new string[] { ";;Node", "Parameter", "Time Series", "Type", "Factor", "Factor", "Value", "Pattern" };
            string[] strRColumnHeadings = new string[] { ";;", "Res_Param", "Res_Units", "Res_Scale", "Res_Baseline", "Res_Baseline" };
            string[] strRColumnHeadings2 = new string[] { ";;Res_Node", "Res_Parameter", "Res_Time Series", "Res_Type", "Res_Factor", "Res_Factor", "Res_Value", "Res_Pattern" };

            DIRECT_INFLOW oDInflow = new DIRECT_INFLOW();
            List<DIRECT_INFLOW> lstDInflow = null;

            try
            {
                sbDataLine = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.INFLOWS.ToString(), InpStreamWriter, strEchoData);
                switch (m_WritingMode)
                {
                    case WRITING_MODE.DEFAULT:
                        sbDataLine.AppendFormat(strFormat, strColumnHeadings);
                        sbDataLine.AppendLine();
                        sbDataLine.AppendFormat(strFormat2, strColumnHeadings2);
                        break;
                    case WRITING_MODE.INPUT_DETAIL:
                        sbDataLine.AppendFormat(strFormat, strRColumnHeadings);
                        sbDataLine.AppendLine();
                        sbDataLine.AppendFormat(strFormat2, strRColumnHeadings2);
                        break;
                    default:
                        break;
                }
                sbDataLine.AppendLine();
                // Both heading formats are 95 characters wide (50 + 5 × 9, and 16 + 17 + 17 + 5 ×
                // 9). With two-character newlines the buffer is 194 long, so the separator is
                // padded to 97.
                strEchoDataLine = strEchoDataLine.PadRight(sbDataLine.Length / 2, '-');
                sbDataLine.Append(strEchoDataLine);
                sbDataLine.AppendLine();

                foreach (var inflow in CurrDoc.Inflows)
                {
                    // A record with no baseline, no time series and no pollutant entries produces
                    // nothing, so it is skipped before any output.
                    if (inflow.DirectFlowData.BaselineInflow.IsEqual(double.MinValue) && inflow.DirectFlowData.TimeSeriesHandle <= 0 && !inflow.LstDirectInflows.Any())
                    {
                        continue;
                    }

                    // The FLOW row needs a positive node handle and either a baseline or a time
                    // series. A record with only pollutant entries goes straight to the loop
                    // below.
                    if (inflow.NodeHandle > 0 && (inflow.DirectFlowData.BaselineInflow.IsNE(double.MinValue) || inflow.DirectFlowData.TimeSeriesHandle > 0))
                    {
                        // Node labels fall back to an empty string when they cannot be resolved,
                        // leaving the first column blank.
                        sbDataLine.AppendFormat("{0, -16}", CurrDoc.Nodes.Cast<SOLLETROObject>().GetLabelDef(inflow.NodeHandle, string.Empty));
                        sbDataLine.AppendFormat(" {0, -16}", "FLOW");

                        if (inflow.DirectFlowData.TimeSeriesHandle > 0)
                        {
                            // A pair of double quotes stands for "no time series", so the column
                            // count stays fixed.
                            sbDataLine.AppendFormat(" {0, -16}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(inflow.DirectFlowData.TimeSeriesHandle, "\"\""));
                        }
                        else
                        {
                            sbDataLine.AppendFormat(" {0, -16}", "\"\"");
                        }

                        sbDataLine.AppendFormat(" {0, -8}", "FLOW");
                        // FLOW rows always use the type FLOW and a conversion factor of 1.0. Only
                        // the scale factor, baseline and pattern come from the data.
                        sbDataLine.AppendFormat(" {0, -8}", "1.0");
                        sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(inflow.DirectFlowData.ScaleFactor));

                        if (inflow.DirectFlowData.BaselineInflow.IsNE(double.MinValue))
                        {
                            sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(inflow.DirectFlowData.BaselineInflow));
                        }
                        else
                        {
                            // When no baseline is set, the column is written as 8 blanks rather
                            // than a value.
                            sbDataLine.AppendFormat(" {0, -8}", string.Empty);
                        }

                        // The pattern column is added only for a positive pattern handle;
                        // otherwise the row ends after the baseline.
                        if (inflow.DirectFlowData.BaseLinePatternHandle > 0)
                        {
                            sbDataLine.AppendFormat(" {0, -8}", CurrDoc.Patterns.Cast<SOLLETROObject>().GetLabelDef(inflow.DirectFlowData.BaseLinePatternHandle, string.Empty));
                        }

                        sbDataLine.AppendLine();
                    }


                    lstDInflow = inflow.LstDirectInflows;
                    foreach (var currDI in lstDInflow)
                    {
                        oDInflow = currDI;
                        // Pollutant entries without a baseline are skipped, even when they have a
                        // time series.
                        if (oDInflow.FlowData.BaselineInflow.IsEqual(double.MinValue))
                        {
                            continue;
                        }
                        else if (inflow.NodeHandle > 0)
                        {
                            sbDataLine.AppendFormat("{0, -16}", CurrDoc.Nodes.Cast<SOLLETROObject>().GetLabelDef(inflow.NodeHandle, string.Empty));

                            if (oDInflow.PollutantHandle > 0)
                            {
                                sbDataLine.AppendFormat(" {0, -16}", CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(oDInflow.PollutantHandle, "\"\""));
                            }
                            else
                            {
                                sbDataLine.AppendFormat(" {0, -16}", "\"\"");
                            }

                            // Both branches write the same time series field, so the output
                            // depends only on the pollutant entry's own handle.
                            if (inflow.DirectFlowData.TimeSeriesHandle > 0)
                            {
                                if (oDInflow.FlowData.TimeSeriesHandle > 0)
                                {
                                    sbDataLine.AppendFormat(" {0, -16}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(oDInflow.FlowData.TimeSeriesHandle, "\"\""));
                                }
                                else
                                {
                                    sbDataLine.AppendFormat(" {0, -16}", "\"\"");
                                }
                            }
                            else
                            {
                                if (oDInflow.FlowData.TimeSeriesHandle > 0)
                                {
                                    sbDataLine.AppendFormat(" {0, -16}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(oDInflow.FlowData.TimeSeriesHandle, "\"\""));
                                }
                                else
                                {
                                    sbDataLine.AppendFormat(" {0, -16}", "\"\"");
                                }
                            }

                            // The inflow type is written only when its string form is non-null;
                            // otherwise the row has one column fewer.
                            if (Convert.ToString(oDInflow.InflowType) != null)
                            {
                                sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oDInflow.InflowType));
                            }

                            // The entry's own conversion and scale factors are written, unlike the
                            // fixed 1.0 used on the FLOW row.
                            sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oDInflow.ConversionFactor));
                            sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oDInflow.FlowData.ScaleFactor));

                            if (oDInflow.FlowData.BaselineInflow.IsNE(double.MinValue))
                            {
                                sbDataLine.AppendFormat(" {0, -8}", Convert.ToString(oDInflow.FlowData.BaselineInflow));
                            }
                            else
                            {
                                sbDataLine.AppendFormat(" {0, -8}", string.Empty);
                            }

                            // As on the FLOW row, the pattern column is written only for a
                            // positive pattern handle.
                            if (oDInflow.FlowData.BaseLinePatternHandle > 0)
                            {
                                sbDataLine.AppendFormat(" {0, -8}", CurrDoc.Patterns.Cast<SOLLETROObject>().GetLabelDef(oDInflow.FlowData.BaseLinePatternHandle, string.Empty));
                            }

                            sbDataLine.AppendLine();
                        }
                    }
                }
                InpStreamWriter.WriteLine(sbDataLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
    }
}
