/*
 * Converts the document's junctions, outfalls, pumps, orifices and weirs into fixed-width text
 * sections of an input file. Each method follows the same path. It fetches one kind of element
 * from the SSADocument and, when any are found, calls WriteSectionTag. It then builds two heading
 * rows worded according to m_WritingMode and adds a dashed separator sized from those rows. After
 * that it appends one padded row per element, preceded by its description as ";" lines, and writes
 * the buffer plus a blank line to the caller's StreamWriter. The only shared state read here is
 * m_WritingMode, and any exception is rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Others;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        #region Junctions

        /// <summary>
        /// Writes the JUNCTIONS section: one row per junction with label, invert elevation, max
        /// depth, initial depth, surcharge depth and ponded area, each left-aligned in 10-character
        /// columns.
        /// </summary>
        private void WriteJunctions(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<Junction> currNodes = null;
            Junction currNode = null;
            string secDescr = string.Empty;
            // Starting with ";;" makes the dashed separator line a comment line like the headings
            // above it.
            string sep = ";;";
            StringBuilder strMain = null;
            int i;
            #region Format
            // Column 0 is 18 wide so it lines up with the data rows' two leading spaces plus a
            // 16-wide label. Each later column is a space plus 10 characters, so every heading row
            // is 18 + 5 × 11 = 73 characters.
            string frmt = "{0, -18} {1,-10} {2,-10} {3,-10} {4,-10} {5,-10}";
            // The plain arrays form the two heading rows in DEFAULT mode, and the Res_ arrays
            // replace them in INPUT_DETAIL mode. Index 0 carries the ";;" comment marker.
            string[] frmtNames = { ";;", "Invert", "Max.", "Init.", "Surcharge", "Ponded" };
            string[] frmtDescs = { ";;Name", "Elev.", "Depth", "Depth", "Depth", "Area" };
            string[] frmt1Names = { ";;", "Res_Invert", "Res_Max.", "Res_Init.", "Res_Surcharge", "Res_Ponded" };
            string[] frmt1Descs = { ";;Res_Name", "Res_Elev.", "Res_Depth", "Res_Depth", "Res_Depth", "Res_Area" };
            #endregion

            try
            {
                // A null or empty list writes nothing at all, not even the section tag.
                currNodes = CurrDoc.GetJunctions();
                if ((null != currNodes) && (currNodes.Count > 0))
                {
                    strMain = new StringBuilder();
                    // The tag goes straight to the stream, while the headings and rows are
                    // collected in strMain and written afterwards, so the tag always comes first.
                    this.WriteSectionTag(INP.INP_SECTIONS.JUNCTIONS.ToString(), InpStreamWriter, secDescr);

                    // Any writing mode other than these two adds no heading rows, and the
                    // separator is then sized from the line break alone.
                    switch (this.m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strMain.AppendFormat(frmt, frmtNames[0], frmtNames[1], frmtNames[2], frmtNames[3], frmtNames[4], frmtNames[5]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmtDescs[0], frmtDescs[1], frmtDescs[2], frmtDescs[3], frmtDescs[4], frmtDescs[5]);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strMain.AppendFormat(frmt, frmt1Names[0], frmt1Names[1], frmt1Names[2], frmt1Names[3], frmt1Names[4], frmt1Names[5]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmt1Descs[0], frmt1Descs[1], frmt1Descs[2], frmt1Descs[3], frmt1Descs[4], frmt1Descs[5]);
                            break;
                    }
                    strMain.AppendLine();
                    // Half the buffer length approximates one heading row. With two-character line
                    // breaks the buffer holds 73 + 2 + 73 + 2 = 150 characters, so ";;" is padded
                    // with dashes to 75.
                    sep = sep.PadRight(strMain.Length / 2, '-');
                    strMain.Append(sep);
                    strMain.AppendLine();

                    for (i = 0; i < currNodes.Count; i++)
                    {
                        currNode = currNodes[i];
                        // Null entries in the list are skipped without producing a row.
                        if (null != currNode)
                        {
                            // Description
                            if (0 != currNode.Description.Length)
                            {
                                // Every line break in the description is followed by ";", so each
                                // description line becomes a comment. For example "a\nb" becomes
                                // ";a\n;b".
                                strMain.Append(";" + currNode.Description.Replace("\n", "\n;"));
                                strMain.AppendLine();
                            }
                            // Name
                            strMain.AppendFormat("  {0,-16}", currNode.Label);
                            // InvertElev
                            strMain.AppendFormat(" {0,-10}", currNode.InvertElevation);
                            // Maxdepth
                            strMain.AppendFormat(" {0,-10}", currNode.MaxDepth);
                            // Initdepth
                            strMain.AppendFormat(" {0,-10}", currNode.InitialDepth);
                            // Surchargedepth
                            strMain.AppendFormat(" {0,-10}", currNode.SurchargeDepth);
                            // Pondarea
                            strMain.AppendFormat(" {0,-10}", currNode.PondedArea);

                            // Ends the junction's row; the next element or the section end starts
                            // on a new line.
                            strMain.AppendLine();
                        }
                    }
                    // WriteLine writes the builder's text. Because that text already ends in a
                    // line break, this call and the following WriteLine("") leave two empty lines
                    // after the section.
                    InpStreamWriter.WriteLine(strMain);
                    strMain.AppendLine();
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                // Rethrows the original exception with its stack trace. Nothing is cleaned up
                // here, so a failure part-way leaves the section tag already written to the
                // stream.
                throw;
            }
        }

        #endregion Junctions

        #region Outfalls

        /// <summary>
        /// Writes the OUTFALLS section: label, invert elevation, outfall type keyword, a stage
        /// value or curve/series label, and the flap-gate flag.
        /// </summary>
        private void WriteOutfalls(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Nodes currNodes = null;
            Outfall currNode = null;
            INP.INP_OUTFALL_TYPE inpOutfallType;
            string secDescr = string.Empty;
            string sep = ";;";
            StringBuilder strMain = null;
            int i;
            // Holds the numeric value of the outfall's type, used to translate it into the
            // input-file enum.
            int logType = 0;

            #region Format
            // Heading rows are 18 + 11 + 11 + 17 + 5 = 62 characters wide.
            string frmt = "{0, -18} {1,-10} {2,-10} {3,-16} {4,-4}";
            string[] frmtNames = { ";;", "Invert", "Outfall", "Stage/Table", "Tide" };
            string[] frmtDescs = { ";;Name", "Elev.", "Type", "Time Series", "Gate" };
            string[] frmt1Names = { ";;", "Res_Invert", "Res_Outfall", "Res_Stage/Table", "Res_Tide" };
            string[] frmt1Descs = { ";;Res_Name", "Res_Elev.", "Res_Type", "Res_Time Series", "Res_Gate" };
            #endregion

            try
            {
                // Outfalls are found by filtering all document nodes on NODE_TYPE.OUTFALL rather
                // than through a dedicated list.
                currNodes = CurrDoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.OUTFALL);

                if ((null != currNodes) && (currNodes.Count > 0))
                {
                    strMain = new StringBuilder();
                    this.WriteSectionTag(INP.INP_SECTIONS.OUTFALLS.ToString(), InpStreamWriter, secDescr);

                    switch (this.m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strMain.AppendFormat(frmt, frmtNames[0], frmtNames[1], frmtNames[2], frmtNames[3], frmtNames[4]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmtDescs[0], frmtDescs[1], frmtDescs[2], frmtDescs[3], frmtDescs[4]);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strMain.AppendFormat(frmt, frmt1Names[0], frmt1Names[1], frmt1Names[2], frmt1Names[3], frmt1Names[4]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmt1Descs[0], frmt1Descs[1], frmt1Descs[2], frmt1Descs[3], frmt1Descs[4]);
                            break;
                    }
                    strMain.AppendLine();

                    // With two-character line breaks the buffer is 62 + 2 + 62 + 2 = 128
                    // characters, giving a 64-character separator.
                    sep = sep.PadRight(strMain.Length / 2, '-');
                    strMain.Append(sep);
                    strMain.AppendLine();

                    for (i = 0; i < currNodes.Count; i++)
                    {
                        // Direct cast, so an element that is not an Outfall throws
                        // InvalidCastException and aborts the section.
                        currNode = (Outfall)currNodes[i];
                        if (null != currNode)
                        {
                            // Description
                            if (0 < currNode.Description.Length)
                            {
                                strMain.Append(";" + currNode.Description.Replace("\n", "\n;"));
                                strMain.AppendLine();
                            }
                            // Name
                            strMain.AppendFormat("  {0,-16}", currNode.Label);
                            // InvertElev
                            strMain.AppendFormat(" {0,-10}", currNode.InvertElevation);
                            //OutfallType
                            logType = (int)Enum.Parse(typeof(OUTFALL_TYPE), currNode.OutfallType.ToString());
                            // The type is parsed back from its own name to get its integer value.
                            // Enum.Parse on that numeric string then picks the INP_OUTFALL_TYPE
                            // member with the same value. The translation therefore depends on
                            // both enums sharing underlying values; with no matching member, the
                            // written text is the bare number.
                            inpOutfallType = (INP.INP_OUTFALL_TYPE)Enum.Parse(typeof(INP.INP_OUTFALL_TYPE), logType.ToString());

                            // The type keyword fills a 10-wide column, followed by a type-specific
                            // value in a 16-wide column.
                            strMain.AppendFormat(" {0,-10}", inpOutfallType.ToString());
                            // The type selects what goes in the stage/table column: a fixed water
                            // elevation, a tidal curve label, a time-series label, or "*".
                            switch (currNode.OutfallType)
                            {
                                case OUTFALL_TYPE.FIXED:
                                    // FIXED outfalls write their water elevation as a number.
                                    strMain.AppendFormat("  {0,-16}", currNode.WaterElevation);
                                    break;
                                case OUTFALL_TYPE.TIDAL_CURVE:
                                    // The tidal curve is identified by its handle and written by
                                    // label via GetLabelDef, with "*" passed as the second
                                    // argument.
                                    strMain.AppendFormat("  {0,-16}", CurrDoc.Curves.Cast<SOLLETROObject>().GetLabelDef(currNode.TidalCurveHandle, "*"));
                                    break;
                                case OUTFALL_TYPE.TIME_SERIES:
                                    // The time series is looked up by entity handle first. If none
                                    // matches, no stage column is appended and the gate flag
                                    // follows the type directly.
                                    TimeSeries timeSeries = CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_ENTITY_HANDLE, currNode.TimeSeriesHandle);
                                    if (timeSeries != null)
                                    {
                                        strMain.AppendFormat("  {0,-16}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(currNode.TimeSeriesHandle, "*"));
                                    }
                                    break;
                                default:
                                    // Every other outfall type writes "*" in the stage/table
                                    // column.
                                    strMain.AppendFormat("  {0,-16}", "*");
                                    break;
                            }
                            // Written as the keyword YES or NO rather than a boolean value.
                            strMain.AppendFormat(" {0, -16}", currNode.IsFlapGate ? "YES" : "NO");
                            strMain.AppendLine();
                        }
                    }// for i
                    // As with junctions, the trailing line break plus this WriteLine and
                    // WriteLine("") leave two empty lines after the section.
                    InpStreamWriter.WriteLine(strMain);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Pumps
        /// <summary>
        /// Writes the PUMPS section: label, inlet and outlet node labels, pump curve label, initial
        /// status, then startup and shutoff depths.
        /// </summary>
        private void WritePumps(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            ControlNodes currControlNodes = null;
            SSANode fromNode = null;
            SSANode toNode = null;
            string secDescr = string.Empty;
            string sep = ";;";
            // The buffer is created before the search, so it exists even when no pumps are found,
            // but it is only written inside the non-empty branch.
            StringBuilder strMain = new StringBuilder();
            #region Format
            // Heading rows are 18 + 3 × 17 + 8 = 77 characters. The startup and shutoff depths
            // appended to each row have no heading column.
            string frmt = "{0, -18} {1,-16} {2,-16} {3,-16} {4,-7}";
            string[] frmtNames = { ";;", "Inlet", "Outlet", "Pump", "Initial" };
            string[] frmtDescs = { ";;Name", "Node", "Node", "Curve", "Status" };
            string[] frmt1Names = { ";;", "Res_Inlet", "Res_Outlet", "Res_Pump", "Res_Initial" };
            string[] frmt1Descs = { ";;Res_Name", "Res_Node", "Res_Node", "Res_Curve", "Res_Status" };
            #endregion
            try
            {
                // Control nodes are filtered by type, with the type passed inside an object array
                // as SearchNodes expects.
                currControlNodes = CurrDoc.ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, new object[] { CONTROL_NODE_TYPE.PUMP });
                if ((null != currControlNodes) && (currControlNodes.Count > 0))
                {
                    this.WriteSectionTag(INP.INP_SECTIONS.PUMPS.ToString(), InpStreamWriter, secDescr);
                    switch (this.m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strMain.AppendFormat(frmt, frmtNames[0], frmtNames[1], frmtNames[2], frmtNames[3], frmtNames[4]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmtDescs[0], frmtDescs[1], frmtDescs[2], frmtDescs[3], frmtDescs[4]);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strMain.AppendFormat(frmt, frmt1Names[0], frmt1Names[1], frmt1Names[2], frmt1Names[3], frmt1Names[4]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt, frmt1Descs[0], frmt1Descs[1], frmt1Descs[2], frmt1Descs[3], frmt1Descs[4]);
                            break;
                    }
                    strMain.AppendLine();

                    // With two-character line breaks, 77 + 2 + 77 + 2 = 158, so the separator is
                    // 79 characters.
                    sep = sep.PadRight(strMain.Length / 2, '-');
                    strMain.Append(sep);
                    strMain.AppendLine();

                    // The foreach casts each element to Pump, so any element of another type
                    // throws InvalidCastException.
                    foreach (Pump currPump in currControlNodes)
                    {
                        // The `as` cast yields null when an end node is not an SSANode, which
                        // excludes the pump's data in the check below.
                        fromNode = currPump.FromNode as SSANode;
                        toNode = currPump.ToNode as SSANode;

                        // A pump is written only when both end nodes resolve; otherwise only the
                        // line break below is added for it.
                        if ((null != currPump) && (null != fromNode) && (null != toNode))
                        {
                            // Description
                            if (0 < currPump.Description.Length)
                            {
                                strMain.Append(";" + currPump.Description.Replace("\n", "\n;"));
                                strMain.AppendLine();
                            }
                            // Name
                            strMain.AppendFormat("  {0,-16}", currPump.Label);
                            // InNode
                            // OutNode
                            strMain.AppendFormat(" {0,-16} {1,-16}", fromNode.Label, toNode.Label);
                            // Cruve Type
                            strMain.AppendFormat(" {0,-16}", CurrDoc.Curves.Cast<SOLLETROObject>().GetLabelDef(currPump.PumpCurveHandle, "*"));
                            // Initial Status   
                            strMain.AppendFormat(" {0,-6}", currPump.IntialStatus);
                            //Startup Depth
                            strMain.AppendFormat(" {0,-8}", currPump.StartupDepth);
                            //Shut Off Depth
                            strMain.AppendFormat(" {0,-8}", currPump.ShutoffDepth);
                        }
                        // Appended for every enumerated pump, inside or outside the check above,
                        // so each pump occupies at least one line.
                        strMain.AppendLine();
                    }// foreach
                    // Writes the headings and rows collected above, followed by a blank line.
                    InpStreamWriter.WriteLine(strMain);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }

        }
        #endregion

        #region Orifices

        /// <summary>
        /// Writes the ORIFICES section: label, inlet and outlet labels, orifice type, height above
        /// the inlet invert, discharge coefficient, flap gate and open/close time in seconds.
        /// </summary>
        private void WriteOrifices(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            ControlNodes currControlNodes = null;
            SSANode fromNode = null;
            SSANode ToNode = null;
            string secDescr = string.Empty;
            string sep = ";;";
            StringBuilder strMain = new StringBuilder();
            #region Format
            // The first heading row uses 7 columns and the second uses 8. The 29-wide column in
            // frmt spans frmt1's 16-wide outlet column plus its space and 12-wide type column (16
            // + 1 + 12). As a result, "Invert" sits above "Height" and each label from column 3 on
            // aligns with the column one position further in frmt1. Both rows are 109 characters.
            string frmt = "{0, -18} {1,-16} {2,-29} {3,-10} {4,-10} {5, -10} {6,-10}";
            string frmt1 = "{0, -18} {1,-16} {2,-16} {3, -12} {4,-10} {5,-10} {6,-10} {7,-10}";
            // frmtNames has 7 entries and frmtDescs has 8, matching the different column counts of
            // frmt and frmt1.
            string[] frmtNames = { ";;", "Inlet", "Outlet", "Invert", "Disch.", "Flap", "Open/Close" };
            string[] frmtDescs = { ";;Name", "Node", "Node", "Type", "Height", "Coeff.", "Gate", "Time" };
            string[] frmt1Names = { ";;", "Res_Inlet", "Res_Outlet", "Res_Invert", "Res_Disch.", "Res_Flap", "Res_Open/Close" };
            string[] frmt1Descs = { ";;Res_Name", "Res_Node", "Res_Node", "Res_Type", "Res_Height", "Res_Coeff.", "Res_Gate", "Res_Time" };
            #endregion
            try
            {
                // Only control nodes of type ORIFICE are collected. An empty or null result skips
                // the section tag and all headings.
                currControlNodes = CurrDoc.ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, new object[] { CONTROL_NODE_TYPE.ORIFICE });
                if ((null != currControlNodes) && (currControlNodes.Count > 0))
                {
                    this.WriteSectionTag(INP.INP_SECTIONS.ORIFICES.ToString(), InpStreamWriter, secDescr);
                    switch (this.m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strMain.AppendFormat(frmt, frmtNames[0], frmtNames[1], frmtNames[2], frmtNames[3], frmtNames[4], frmtNames[5], frmtNames[6]);
                            strMain.AppendLine();
                            // The description row uses frmt1 with all eight entries, so it shows
                            // separate Node and Type columns under the merged outlet heading.
                            strMain.AppendFormat(frmt1, frmtDescs[0], frmtDescs[1], frmtDescs[2], frmtDescs[3], frmtDescs[4], frmtDescs[5], frmtDescs[6], frmtDescs[7]);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strMain.AppendFormat(frmt, frmt1Names[0], frmt1Names[1], frmt1Names[2], frmt1Names[3], frmt1Names[4], frmt1Names[5], frmt1Names[6]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt1, frmt1Descs[0], frmt1Descs[1], frmt1Descs[2], frmt1Descs[3], frmt1Descs[4], frmt1Descs[5], frmt1Descs[6], frmt1Descs[7]);
                            break;
                    }
                    strMain.AppendLine();
                    // With two-character line breaks, 109 + 2 + 109 + 2 = 222, so the separator is
                    // 111 characters.
                    sep = sep.PadRight(strMain.Length / 2, '-');
                    strMain.Append(sep);
                    strMain.AppendLine();

                    // Each element is cast to Orifice by the foreach; a non-Orifice element
                    // throws.
                    foreach (Orifice curOrifice in currControlNodes)
                    {
                        fromNode = curOrifice.FromNode as SSANode;
                        ToNode = curOrifice.ToNode as SSANode;

                        // Only orifices with both end nodes resolved to SSANode are written. The
                        // height is crest elevation minus the inlet node's invert; for example, a
                        // crest of 102.5 over an invert of 100 writes 2.5.
                        if ((null != curOrifice) && (null != fromNode) && (null != ToNode))
                        {
                            //Description
                            if (0 != curOrifice.Description.Length)
                            {
                                // Multi-line descriptions become consecutive ";" comment lines, as
                                // in the other sections.
                                strMain.Append(";" + curOrifice.Description.Replace("\n", "\n;"));
                                strMain.AppendLine();
                            }
                            // Name
                            strMain.AppendFormat("  {0,-16}", curOrifice.Label);
                            // InNode
                            // OutNode
                            strMain.AppendFormat(" {0,-16} {1,-16}", fromNode.Label, ToNode.Label);
                            // Type
                            strMain.AppendFormat(" {0,-12}", curOrifice.Type.ToString());
                            // Orifice Height 
                            strMain.AppendFormat(" {0,-10}", curOrifice.CrestElevation - curOrifice.FromNode.InvertElevation);
                            //DCoeff
                            strMain.AppendFormat(" {0,-10}", curOrifice.Cofficent);
                            //Gate
                            strMain.AppendFormat(" {0,-4}", curOrifice.IsFlapGate ? "YES" : "NO");
                            //Time
                            if (curOrifice.OpenCloseTime.ToString() != "00:00:00")
                            {
                                // A non-zero open/close time is written as total seconds. For
                                // example, 00:01:30 writes 90.
                                strMain.AppendFormat(" {0,-20}", curOrifice.OpenCloseTime.TotalSeconds);
                            }
                            else
                            {
                                // A zero time leaves the column blank but still padded to 20
                                // characters, keeping the row width constant.
                                strMain.AppendFormat(" {0,-20}", string.Empty);
                            }
                            // Ends the row only for orifices that passed the end-node check, so
                            // skipped orifices leave no line.
                            strMain.AppendLine();
                        }
                    }// foreach
                }
                // Writes the collected text followed by a blank line.
                InpStreamWriter.WriteLine(strMain);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }

        }
        #endregion
        #region Weirs

        /// <summary>
        /// Writes the WEIRS section: label, inlet and outlet labels, weir type keyword, height
        /// above the inlet invert, discharge coefficient, flap gate, end-contraction count and end
        /// coefficient.
        /// </summary>
        private void WriteWeirs(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            ControlNodes currControlNodes = null;
            SSANode fromNode = null;
            SSANode ToNode = null;
            string secDescr = string.Empty;
            string sep = ";;";
            StringBuilder strMain = new StringBuilder();

            #region Format
            // As with orifices, the 29-wide column in frmt covers frmt1's outlet and type columns.
            // This places "Crest" over "Height", "Disch." over "Coeff." and "Flap End" over "Gate
            // Coeff.". Each heading row is 108 characters.
            string frmt = "{0, -18} {1,-16} {2,-29} {3,-10} {4,-10} {5,-15} {6,-4}";
            string frmt1 = "{0, -18} {1,-16} {2,-16} {3, -12} {4,-10} {5,-10} {6,-15} {7,-4}";
            string[] frmtNames = { ";;", "Inlet", "Outlet", "Crest", "Disch.", "Flap End", "End" };
            string[] frmtDescs = { ";;Name", "Node", "Node", "Type", "Height", "Coeff.", "Gate Coeff.", "Con." };
            string[] frmt1Names = { ";;", "Res_Inlet", "Res_Outlet", "Res_Crest", "Res_Disch.", "Res_Flap End", "Res_End" };
            string[] frmt1Descs = { ";;Res_Name", "Res_Node", "Res_Node", "Res_Type", "Res_Height", "Res_Coeff.", "Res_Gate Coeff.", "Res_Con." };
            #endregion

            try
            {
                // Only control nodes of type WEIR are collected; null or empty skips the whole
                // section.
                currControlNodes = CurrDoc.ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, new object[] { CONTROL_NODE_TYPE.WEIR });

                if ((null != currControlNodes) && (currControlNodes.Count > 0))
                {
                    this.WriteSectionTag(INP.INP_SECTIONS.WEIRS.ToString(), InpStreamWriter, secDescr);

                    switch (this.m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strMain.AppendFormat(frmt, frmtNames[0], frmtNames[1], frmtNames[2], frmtNames[3], frmtNames[4], frmtNames[5], frmtNames[6]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt1, frmtDescs[0], frmtDescs[1], frmtDescs[2], frmtDescs[3], frmtDescs[4], frmtDescs[5], frmtDescs[6], frmtDescs[7]);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strMain.AppendFormat(frmt, frmt1Names[0], frmt1Names[1], frmt1Names[2], frmt1Names[3], frmt1Names[4], frmt1Names[5], frmt1Names[6]);
                            strMain.AppendLine();
                            strMain.AppendFormat(frmt1, frmt1Descs[0], frmt1Descs[1], frmt1Descs[2], frmt1Descs[3], frmt1Descs[4], frmt1Descs[5], frmt1Descs[6], frmt1Descs[7]);
                            break;
                    }
                    strMain.AppendLine();

                    // With two-character line breaks, 108 + 2 + 108 + 2 = 220, giving a
                    // 110-character separator.
                    sep = sep.PadRight(strMain.Length / 2, '-');
                    strMain.Append(sep);
                    strMain.AppendLine();

                    // Each element is cast to Weir by the foreach; a non-Weir element throws.
                    foreach (Weir currWeir in currControlNodes)
                    {
                        fromNode = currWeir.FromNode as SSANode;
                        ToNode = currWeir.ToNode as SSANode;
                        // Both end nodes must resolve to SSANode. The height is crest invert
                        // elevation minus the inlet node's invert; for example, 51.2 - 50 = 1.2.
                        if ((null != currWeir) && (null != fromNode) && (null != ToNode))
                        {
                            //Description
                            if (0 != currWeir.Description.Length)
                            {
                                strMain.Append(";" + currWeir.Description.Replace("\n", "\n;"));
                                strMain.AppendLine();
                            }
                            // Name
                            strMain.AppendFormat("  {0,-16}", currWeir.Label);
                            // InNode
                            // OutNode
                            strMain.AppendFormat(" {0,-16} {1,-16}", fromNode.Label, ToNode.Label);
                            //Type
                            if (currWeir.Type.ToString().ToUpper() == WEIR_TYPE.V_NOTCH.ToString())
                            {
                                // The upper-cased type name is compared to the enum member name.
                                // V_NOTCH is written with a hyphen instead of the underscore.
                                strMain.AppendFormat(" {0,-12}", "V-NOTCH");
                            }
                            else if (currWeir.Type.ToString().ToUpper() == WEIR_TYPE.SIDE_FLOW.ToString())
                            {
                                // SIDE_FLOW is written without the underscore.
                                strMain.AppendFormat(" {0,-12}", "SIDEFLOW");
                            }
                            else
                            {
                                // Any other type is written as its upper-cased enum name
                                // unchanged.
                                strMain.AppendFormat(" {0,-12}", currWeir.Type.ToString().ToUpper());
                            }
                            //WeirHeight
                            strMain.AppendFormat(" {0,-10}", currWeir.CrestInvertElevation - currWeir.FromNode.InvertElevation);
                            //DCoeff
                            strMain.AppendFormat(" {0,-10}", currWeir.DischargeCofficent);
                            //Gate
                            strMain.AppendFormat(" {0,-4}", currWeir.IsFlapGate ? "YES" : "NO");
                            //Contracation
                            if (currWeir.ContractionType == WEIR_CONTRACTION_TYPE.NO_END)
                            {
                                // End contractions are written as a count: NO_END gives 0.
                                strMain.AppendFormat(" {0,-10}", 0);
                            }
                            else if (currWeir.ContractionType == WEIR_CONTRACTION_TYPE.ONE_END)
                            {
                                // ONE_END gives 1.
                                strMain.AppendFormat(" {0,-10}", 1);
                            }
                            else if (currWeir.ContractionType == WEIR_CONTRACTION_TYPE.TWO_END)
                            {
                                // TWO_END gives 2. Any other contraction value writes no column
                                // here, so the end coefficient moves left.
                                strMain.AppendFormat(" {0,-10}", 2);
                            }
                            //End Coeff
                            strMain.AppendFormat(" {0,-10}", currWeir.EndCofficent);
                            // Ends the row for a written weir; weirs failing the end-node check
                            // leave no line.
                            strMain.AppendLine();
                        }
                    }// foreach
                    // Writes the headings and rows, then a blank line to separate this section
                    // from the next.
                    InpStreamWriter.WriteLine(strMain);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
