/*
 * Writes four sections of a SWMM-style INP text file from an SSADocument into a caller-supplied
 * StreamWriter: aquifers, snow packs, flow dividers and inlet properties. Each method builds its
 * section in a StringBuilder and writes it in one call, followed by an empty line. The aquifer,
 * divider and inlet writers first write the section tag, then two heading lines picked by
 * m_WritingMode and a dashed separator, then one fixed-width row per element. Links, curves and
 * subbasins are referenced by label, looked up from stored handles through GetLabelDef. The
 * methods share only m_WritingMode and the stream, and rethrow any exception unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO.INP;



namespace Autodesk.SOLLETRO.SSA.IO
{
    [ComVisible(false)]
    public partial class InpAccess
    {

        /// <summary>
        /// Writes the AQUIFERS section only when the document has at least one aquifer, so an empty
        /// or null collection leaves nothing in the stream, not even the tag.
        /// </summary>
        private void WriteAquifers(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<Aquifer> lstAquifer = null;
            Aquifer oAquifer = null;
            string strKeyword = string.Empty;
            string strSeperator = ";;";
            StringBuilder sbToInp = null;
            int iCtr = 0;
            // Thirteen left-aligned columns: an 18-wide name, eleven 6-wide values and a 5-wide
            // last value, giving 101 characters when nothing overflows. Alignment only pads, so a
            // longer value widens its column and shifts the rest of the line.
            string strColumnFormat = "{0, -18} {1,-6} {2,-6} {3,-6} {4,-6} {5,-6} {6,-6} {7,-6} {8,-6} {9,-6} {10,-6} {11,-6} {12,-5}";
            string[] ColumnHeadings1 = new string[] { ";;", "Por-", "Wilt", "Field", "Hyd", "Cond", "Tens", "Upper", "Lower", "Lower", "Bottom", "Lower", "Upper" };
            string[] ColumnHeadings2 = new string[] { ";;Name", "osity", "Point", "Capac", "Cond", "Slope", "Slope", "Evap", "Evap", "Loss", "Elev.", "Depth", "Moist" };

            string[] ColumnHeadings1Detailed = new string[] { ";;", "Res_Por-", "Res_Wilt", "Res_Field", "Res_Hyd", "Res_Cond", "Res_Tens", "Res_Upper", "Res_Lower", "Res_Lower", "Res_Bottom", "Res_Lower", "Res_Upper" };
            string[] ColumnHeadings2Detailed = new string[] { ";;Res_Name", "Res_osity", "Res_Point", "Res_Capac", "Res_Cond", "Res_Slope", "Res_Slope", "Res_Evap", "Res_Evap", "Res_Loss", "Res_Elev.", "Res_Depth", "Res_Moist" };

            try
            {
                sbToInp = new StringBuilder();

                // Both a null collection and an empty one skip the whole section.
                if (CurrDoc.Aquifers != null && CurrDoc.Aquifers.Count() > 0)
                {
                    //1)Write Category tag
                    WriteSectionTag(INP_SECTIONS.AQUIFERS.ToString(), InpStreamWriter, strKeyword);
                    // The string[] is passed as the params object array, so each element fills one
                    // placeholder. The detailed headings are longer than the column widths, so
                    // those heading lines come out wider than the data rows.
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings2);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1Detailed);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings2Detailed);
                            break;
                    }

                    // Any writing mode other than these two appends no heading lines. The buffer
                    // then holds only this line break, so the PadRight below gets a width of at
                    // most 1 and the separator stays ";;".
                    sbToInp.AppendLine();
                    // Pads to half the buffer length, which holds two heading lines plus their
                    // line breaks, so the dashes run about one heading line wide. With default
                    // headings and a two-character newline: (101 + 2 + 101 + 2) / 2 = 103
                    // characters.
                    strSeperator = strSeperator.PadRight(sbToInp.Length / 2, '-');
                    sbToInp.Append(strSeperator);
                    sbToInp.AppendLine();


                    //2)Write parameters
                    for (iCtr = 0; iCtr < CurrDoc.Aquifers.Count(); iCtr++)
                    {
                        oAquifer = (Aquifer)CurrDoc.Aquifers[iCtr];
                        // Two spaces plus a 16-wide field make 18 characters, the same width as
                        // the ";;Name" heading column, so the name sits under its heading.
                        sbToInp.AppendFormat("  {0, -16}", oAquifer.Label);
                        // The order of these twelve values must match the twelve heading columns
                        // after the name. Convert.ToString formats numbers with the current
                        // culture.
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.Porosity));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.WiltingPoint));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.FieldCapacity));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.Conductivity));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.ConductivitySlope));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.TensionSlope));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.UpperEvaporationFraction));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.LowerEvapDepth));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.LowerGWLoss));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.BottomElevation));
                        sbToInp.AppendFormat(" {0, -6}", Convert.ToString(oAquifer.WaterTableElev));
                        sbToInp.AppendFormat(" {0, -5}", Convert.ToString(oAquifer.UnsaturatedMoisture));
                        sbToInp.AppendLine();
                    }

                    //3)Write to Streamwriter
                    InpStreamWriter.WriteLine(sbToInp);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                // A bare throw rethrows with the original stack trace, so the caller sees the
                // exception exactly as raised.
                throw;
            }
        }

        /// <summary>
        /// Writes the SNOWPACKS section with four lines per snow pack: PLOWABLE, IMPERVIOUS,
        /// PERVIOUS and REMOVAL. An optional description comment comes before them. The section tag
        /// is written before the loop without checking the count.
        /// </summary>
        private void WriteSnowpacks(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<SnowPack> lstSnowPackSchemes = null;
            SnowPack objSnowPackScheme = null;
            string strKeyword = string.Empty;
            string[] strSeperator = { "-" };
            StringBuilder sbToInp = null;
            int ctrSchemes = 0;

            try
            {
                sbToInp = new StringBuilder();

                WriteSectionTag(INP_SECTIONS.SNOWPACKS.ToString(), InpStreamWriter, strKeyword);

                // The loop reads CurrDoc.SnowPacks by index and casts each entry to SnowPack.
                for (ctrSchemes = 0; ctrSchemes < CurrDoc.SnowPacks.Count(); ctrSchemes++)
                {
                    objSnowPackScheme = (SnowPack)CurrDoc.SnowPacks[ctrSchemes];

                    //1) write description
                    if (objSnowPackScheme.Description.Length > 0)
                    {
                        // Prefixing ";" and inserting ";" after every newline turns each
                        // description line into a comment line. For example, "a\nb" becomes ";a"
                        // and ";b" on separate lines.
                        sbToInp.Append(";" + objSnowPackScheme.Description.Replace("\n", "\n;"));
                        sbToInp.AppendLine();
                    }

                    //2) write plowable properties
                    {
                        // Only this PLOWABLE line applies the replacement to the label. The other
                        // three lines write the label as stored.
                        sbToInp.AppendFormat("{0,-16}", objSnowPackScheme.Label.Replace("ï¿½", " "));
                        sbToInp.AppendFormat(" {0,-10}", "PLOWABLE");
                        // The three surface lines write the same seven melt parameters in the same
                        // order, each from its own parameter set.
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Max_Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Base_Temp));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Free_Water_Capacity));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Initial_Snow_Depth));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Initial_Free_Water));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PlowableParameters.Full_Cover_Depth));
                        // An alignment of 1 adds no padding to a non-empty value, so this value
                        // follows the previous column after a single space. It appears only on the
                        // PLOWABLE line.
                        sbToInp.AppendFormat(" {0, 1}", Convert.ToString(objSnowPackScheme.Impervious_Plowable_Area));
                        sbToInp.AppendLine();
                    }

                    //3) write Impervious properties
                    {
                        sbToInp.AppendFormat("{0,-16}", objSnowPackScheme.Label);
                        sbToInp.AppendFormat(" {0,-10}", "IMPERVIOUS");
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Max_Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Base_Temp));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Free_Water_Capacity));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Initial_Snow_Depth));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Initial_Free_Water));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ImperviousParameters.Full_Cover_Depth));
                        sbToInp.AppendLine();
                    }

                    //4) write previous properties
                    {
                        sbToInp.AppendFormat("{0,-16}", objSnowPackScheme.Label);
                        sbToInp.AppendFormat(" {0,-10}", "PERVIOUS");
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Max_Melting_Coeff));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Base_Temp));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Free_Water_Capacity));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Initial_Snow_Depth));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Initial_Free_Water));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.PerviousParameters.Full_Cover_Depth));
                        sbToInp.AppendLine();
                    }

                    //5) Remove properties
                    sbToInp.AppendFormat("{0,-16}", objSnowPackScheme.Label);
                    // The REMOVAL line writes six values. The subbasin label is added after them
                    // only when the handle is positive.
                    sbToInp.AppendFormat(" {0,-10}", "REMOVAL");
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.SnowRemovalDepth));
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.TransferWaterShed));
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.TransferImpervious));
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.TransferPervious));
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.ConvertedMelt));
                    sbToInp.AppendFormat(" {0,-10}", Convert.ToString(objSnowPackScheme.AnotherSubbasin));
                    // For a zero or negative handle the line ends after the six values. For a
                    // positive one, the label is looked up in CurrDoc.Areas, with string.Empty
                    // passed as the fallback.
                    if (objSnowPackScheme.SubbasinHandle > 0)
                    {
                        sbToInp.AppendFormat(" {0,-10}", CurrDoc.Areas.Cast<SOLLETROObject>().GetLabelDef(objSnowPackScheme.SubbasinHandle, string.Empty));
                    }
                    sbToInp.AppendLine();
                }

                // Everything for all snow packs is written in one call, followed by an empty line.
                InpStreamWriter.WriteLine(sbToInp);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the DIVIDERS section for every node of type FLOW_DIVERSION. Each row holds the
        /// name, the invert elevation, the diverted link, the divider type and a type-specific
        /// parameter list. The section is skipped entirely when no such node is found.
        /// </summary>
        private void WriteDividers(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Nodes NodeDividers = null;
            string strKeyword = string.Empty;
            string strSeperator = ";;";
            StringBuilder sbToInp = null;
            // The first heading line uses the four-column format (54 characters) and the second
            // uses the five-column format (68 characters). Each heading array supplies exactly as
            // many strings as its format has placeholders.
            string strColumnFormat = "{0, -18} {1,-10} {2,-16} {3,-7}";
            string strColumnFormat3 = "{0, -18} {1,-10} {2,-16} {3,-10} {4, -10}";
            string[] ColumnHeadings1 = new string[] { ";;", "Invert", "Diverted", "Divider" };
            string[] ColumnHeadings2 = new string[] { ";;Name", "Elev.", "Link", "Type", "Parameters" };

            string[] ColumnHeadings1Detailed = new string[] { ";;", "Res_Invert", "Res_Diverted", "Res_Divider" };
            string[] ColumnHeadings2Detailed = new string[] { ";;Res_Name", "Res_Elev.", "Res_Link", "Res_Type", "Res_Parameters" };
            FlowDiversion oFlowDivider = null;

            try
            {
                // Dividers are selected by node type from the full node collection, not from a
                // dedicated divider list.
                NodeDividers = CurrDoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.FLOW_DIVERSION);
                if (NodeDividers != null && NodeDividers.Count > 0)
                {
                    sbToInp = new StringBuilder();
                    WriteSectionTag(INP_SECTIONS.DIVIDERS.ToString(), InpStreamWriter, strKeyword);
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat3, ColumnHeadings2);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1Detailed);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat3, ColumnHeadings2Detailed);
                            break;
                    }
                    sbToInp.AppendLine();
                    // With default headings and a two-character newline: (54 + 2 + 68 + 2) / 2 =
                    // 63, so the separator is ";;" followed by 61 dashes.
                    strSeperator = strSeperator.PadRight(sbToInp.Length / 2, '-');
                    sbToInp.Append(strSeperator);
                    sbToInp.AppendLine();

                    foreach (FlowDiversion Flowdivider in NodeDividers)
                    {
                        oFlowDivider = (FlowDiversion)Flowdivider;
                        if (oFlowDivider.Description.Length > 0)
                        {
                            // Multi-line descriptions become comment lines, as in the snow pack
                            // writer.
                            sbToInp.Append(";" + oFlowDivider.Description.Replace("\n", "\n;"));
                            sbToInp.AppendLine();
                        }

                        sbToInp.AppendFormat("  {0, -18}", oFlowDivider.Label);
                        sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.InvertElevation));

                        // A positive handle is resolved among CurrDoc.Links, with "*" as the
                        // fallback. A zero or negative handle writes "*" directly, so this column
                        // is never left empty.
                        if (oFlowDivider.DivertedLinkHandle > 0)
                        {
                            sbToInp.AppendFormat(" {0, -16}", CurrDoc.Links.Cast<SOLLETROObject>().GetLabelDef(oFlowDivider.DivertedLinkHandle, "*"));
                        }                        
                        else
                        {
                            sbToInp.AppendFormat(" {0, -16}", "*");
                        }

                        // Convert.ToString on the enum writes the member name, such as TABULAR or
                        // CUTOFF, as the divider type.
                        sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.FlowDiversionType));

                        // Each known type writes its own leading values, then the same four
                        // trailing values. Any other type writes no parameters, so its row ends
                        // after the type.
                        if (oFlowDivider.FlowDiversionType == DIVIDER_TYPE.TABULAR)
                        {
                            // TABULAR writes the diversion curve label first, with an empty string
                            // passed as the fallback.
                            sbToInp.AppendFormat(" {0, -16}", CurrDoc.Curves.Cast<SOLLETROObject>().GetLabelDef(oFlowDivider.DiversionCurveHandle, string.Empty));
                            // The depths are stored as elevations and written relative to the
                            // invert or the rim. For example, invert 100, rim 108, initial WSEL
                            // 101 and surcharge 110 give 8, 1 and 2.
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.RimElevation - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.IntialWSEL - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.SurchageElevation - oFlowDivider.RimElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.PondedArea));
                        }
                        else if (oFlowDivider.FlowDiversionType == DIVIDER_TYPE.CUTOFF)
                        {
                            // CUTOFF puts the cutoff flow before the shared depth values.
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.CutoffFlow));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.RimElevation - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.IntialWSEL - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.SurchageElevation - oFlowDivider.RimElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.PondedArea));
                        }
                        else if (oFlowDivider.FlowDiversionType == DIVIDER_TYPE.OVERFLOW)
                        {
                            // OVERFLOW has no leading value of its own and writes only the shared
                            // depth values and the ponded area.
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.RimElevation - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.IntialWSEL - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.SurchageElevation - oFlowDivider.RimElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.PondedArea));
                        }
                        else if (oFlowDivider.FlowDiversionType == DIVIDER_TYPE.WEIR)
                        {
                            // WEIR puts the minimum flow, height and coefficient from
                            // DividerWeirProperties before the shared values.
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.DividerWeirProperties.MinimumFlow));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.DividerWeirProperties.Height));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.DividerWeirProperties.Cofficent));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.RimElevation - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.IntialWSEL - oFlowDivider.InvertElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.SurchageElevation - oFlowDivider.RimElevation));
                            sbToInp.AppendFormat(" {0, -10}", Convert.ToString(oFlowDivider.PondedArea));
                        }
                        sbToInp.AppendLine();
                    }

                    InpStreamWriter.WriteLine(sbToInp);
                    InpStreamWriter.WriteLine("");

                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the DIV_INL_PROPS section for every node of type INLET. Each row holds the
        /// elevations, ponded area, initial water surface, whether an external inflow exists, the
        /// bypass link and a location string.
        /// </summary>
        private void WriteDivInletProp(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Nodes NodeInlets = null;
            string strKeyword = string.Empty;
            string strSeperator = ";;";
            StringBuilder sbToInp = null;
            // Eight columns plus a trailing space give 131 characters per default heading line.
            // With a two-character newline the separator width is (131 + 2 + 131 + 2) / 2 = 133.
            string strColumnFormat = "{0, -13} {1,-25} {2,-16} {3,-10} {4,-16} {5,-19} {6,-12} {7,-12} ";            
            string[] ColumnHeadings1 = new string[] { ";;", "Catch.", "Inlet", "Ponded", "Water", "Addnl.", "Bypass", "Inlet" };
            string[] ColumnHeadings2 = new string[] { ";;Name", "Inv.Elev.", "Rim Elev.", "Area", "Sur_Elev.", "Inflows", "Link", "Location" };

            string[] ColumnHeadings1Detailed = new string[] { ";;", "Res_Catch.", "Res_Inlet", "Res_Ponded", "Res_Water", "Res_Addnl.", "Res_Bypass", "Res_Inlet" };
            string[] ColumnHeadings2Detailed = new string[] { ";;Res_Name", "Res_Inv.Elev.", "Res_Rim Elev.", "Res_Area", "Res_Sur_Elev.", "Res_Inflows", "Res_Link", "Res_Location" };
            Inlet oInlet = null;

            try
            {
                // Inlets are selected by node type. The tag, headings and rows are written only
                // when at least one inlet is found.
                NodeInlets = CurrDoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.INLET);
                if (NodeInlets != null && NodeInlets.Count > 0)
                {
                    sbToInp = new StringBuilder();
                    WriteSectionTag(INP_SECTIONS.DIV_INL_PROPS.ToString(), InpStreamWriter, strKeyword);
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings2);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings1Detailed);
                            sbToInp.AppendLine();
                            sbToInp.AppendFormat(strColumnFormat, ColumnHeadings2Detailed);
                            break;
                    }
                    sbToInp.AppendLine();
                    strSeperator = strSeperator.PadRight(sbToInp.Length / 2, '-');
                    sbToInp.Append(strSeperator);
                    sbToInp.AppendLine();

                    foreach (Inlet InletItr in NodeInlets)
                    {
                        oInlet = (Inlet)InletItr;

                        // The rows use the same widths as the headings, but the leading two spaces
                        // push each row two characters to the right of its heading.
                        sbToInp.AppendFormat("  {0,-13}", oInlet.Label);
                        sbToInp.AppendFormat(" {0,-25}", Convert.ToString(oInlet.InvertElevation));
                        sbToInp.AppendFormat(" {0,-16}", Convert.ToString(oInlet.RimElevation));
                        sbToInp.AppendFormat(" {0,-10}", Convert.ToString(oInlet.PondedArea));
                        sbToInp.AppendFormat(" {0,-16}", Convert.ToString(oInlet.IntialWSEL));
                        // Writes YES when an inflow is found for the inlet's ExternalInflowHandle,
                        // and NO otherwise. The inflow's contents are not written.
                        sbToInp.AppendFormat(" {0,-19}", CurrDoc.Inflows.GetInflow(INFLOW_SEARCH_ON.ON_ENTITY_HANDLE, oInlet.ExternalInflowHandle) != null ? "YES" : "NO");
                        // The bypass link must first be found through CurrDoc.GetLink. Only then
                        // is its label written, with "*" as the lookup fallback. Otherwise "*" is
                        // written.
                        if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, oInlet.PhysicalProps.ByPassLinkHandle) != null)
                        {
                            sbToInp.AppendFormat(" {0,-12}", CurrDoc.Links.Cast<SOLLETROObject>().GetLabelDef(oInlet.PhysicalProps.ByPassLinkHandle, "*"));
                        }
                        else
                        {
                            sbToInp.AppendFormat(" {0,-12}", "*");
                        }
                        // The last column joins the inlet label, "-BYPASS " and the Location enum
                        // name. For example, label IN1 with location X gives "IN1-BYPASS X".
                        sbToInp.AppendFormat(" {0, 1}", oInlet.Label + "-BYPASS " + oInlet.Location.ToString());
                        sbToInp.AppendLine();
                    }
                }
                InpStreamWriter.WriteLine(sbToInp);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
    }




}
