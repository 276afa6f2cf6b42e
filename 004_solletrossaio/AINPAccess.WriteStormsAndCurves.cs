/*
 * Writes several tabular sections of the AINP text file from an SSADocument: third channel and
 * primary subarea data of subbasins, Papadakis Kazan parameters, inlet cutoff and inlet curves,
 * single and multiple storm batch options, and the last zoom extents. Each method follows the same
 * path. It writes the section tag through WriteSectionTag, builds ';;'-prefixed column headers and
 * a dashed rule in a StringBuilder, and appends one fixed-width row per qualifying object. It then
 * writes the buffer and an empty line to the caller's StreamWriter. Exceptions are rethrown to the
 * caller unchanged.
 */
using System;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    ///  This Class Provide Functionality for AINP file that is created in SOLLETRO
    /// </summary>
    public partial class AINPAccess
    {
        #region Private Methods

        /// <summary>
        /// Writes the Third Channel Runoff details of Subbasin.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private 
            void WriteThirdChannelRunoff(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            // Prefix of the dashed rule line; it is padded with '-' only after the header lines
            // are in the buffer, because its length is derived from theirs.
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            // Bottom value (diameter, bottom width or width) and side slope written for each third
            // channel row; they are assigned only inside the shape switch below.
            double channelbottom = 0;
            double sideslope = 0;

            // This first header line carries the upper words of two-line column titles, so its
            // widths are chosen to place each word above the matching data column of the second
            // line; negative alignment left-justifies and pads with spaces, and a longer value is
            // never cut but pushes later columns right.
            string headerStringFormat = "{0, -68} {1, -16} {2, -16} {3, -33} {4, -16} {5, -14} {6, 1}";
            string[] headerStringArray = { ";;", "Contributing", "Bottom", "Side", "Cross Section", "Channel", "Has Third" };

            // Eleven placeholders, matching the eleven values appended to each data row below.
            string dataHeaderStringFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -16} {5, -16} {6, -16} {7, -15} {8, -16} {9, -14} {10, 1}";
            string[] dataHeaderStringArray = { ";;Name", "Length", "Slope", "Roughness", "Area", "Width", "Slope", "Shape", "Curve", "Routing", "Channel" };

            try
            {

                BufferString = new System.Text.StringBuilder();
                // The section tag goes straight to the stream before the buffered table is
                // written, so in the file it precedes the headers built here.
                WriteSectionTag(AINP.AINP_SECTIONS.THIRD_CHANNEL_HEC1.ToString(), AInpStreamWriter);

                // The string array binds to the params object[] overload of AppendFormat, so its
                // elements fill the placeholders in order; an array shorter than the format would
                // throw a FormatException.
                BufferString.AppendFormat(headerStringFormat, headerStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, dataHeaderStringArray);
                BufferString.AppendLine();

                // The buffer now holds both header lines and their line breaks, and the rule is
                // padded to half that length; for example, a 300-character buffer gives ';;'
                // followed by 148 dashes, 150 characters in all.
                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                // The foreach casts every element of Areas to Subbasin. Only subbasins whose
                // channel runoff collection holds a THIRD entry produce a row; all others are
                // skipped with no output.
                foreach (Data.Hydrology.Subbasin CurrSubbasin in CurrDoc.Areas)
                {
                    // The null and empty checks guard the ContainsKey lookup on the channel runoff
                    // collection.
                    if (CurrSubbasin.LstChannelRunoff != null && CurrSubbasin.LstChannelRunoff.Count() > 0)
                    {
                        if (CurrSubbasin.LstChannelRunoff.ContainsKey(Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_KEY.THIRD))
                        {
                            // Row fields follow the data header order: name, length, slope,
                            // roughness and contributing area, then bottom, side slope, shape,
                            // curve, routing method and the in-use flag.
                            BufferString.AppendFormat("  {0, -18}", CurrSubbasin.Label);
                            BufferString.AppendFormat(" {0, -16}", CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ChannelLength);
                            BufferString.AppendFormat(" {0, -16}", CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ChannelSlope);
                            BufferString.AppendFormat(" {0, -16}", CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ManningsRoughness);
                            BufferString.AppendFormat(" {0, -16}", CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ContributingArea);


                            // The shape decides which property supplies the bottom value: diameter
                            // for CIRC, bottom width for TRAP, width for DEEP. Only trapezoids set
                            // the side slope. When ShapeProps is not of the expected class, the
                            // 'as' cast yields null and neither value is assigned.
                            switch (CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ChannelShapeType)
                            {
                                case Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_SHAPE.CIRC:
                                    Autodesk.SOLLETRO.SSA.Data.Shapes.Circular circ = CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ShapeProps as Autodesk.SOLLETRO.SSA.Data.Shapes.Circular;
                                    if (circ != null)
                                    {
                                        channelbottom = circ.Diameter;
                                    }

                                    break;
                                case Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_SHAPE.TRAP:
                                    Autodesk.SOLLETRO.SSA.Data.Shapes.Trapezodial trapz = CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ShapeProps as Autodesk.SOLLETRO.SSA.Data.Shapes.Trapezodial;
                                    if (trapz != null)
                                    {
                                        channelbottom = trapz.BottomWidth;
                                        sideslope = trapz.LeftSideSlope;
                                    }

                                    break;
                                case Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_SHAPE.DEEP:
                                    Autodesk.SOLLETRO.SSA.Data.Shapes.Rectangular rect = CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ShapeProps as Autodesk.SOLLETRO.SSA.Data.Shapes.Rectangular;
                                    if (rect != null)
                                    {
                                        channelbottom = rect.Width;
                                    }

                                    break;
                                // Any shape value not listed above is read as a trapezoid, taking
                                // its bottom width and left side slope.
                                default:
                                    Autodesk.SOLLETRO.SSA.Data.Shapes.Trapezodial Defaulttrapz = CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ShapeProps as Autodesk.SOLLETRO.SSA.Data.Shapes.Trapezodial;
                                    if (Defaulttrapz != null)
                                    {
                                        channelbottom = Defaulttrapz.BottomWidth;
                                        sideslope = Defaulttrapz.LeftSideSlope;
                                    }
                                    break;
                            }
                            // The bottom and side slope columns are written after the switch,
                            // whichever case ran.
                            BufferString.AppendFormat(" {0, -16}", channelbottom);
                            BufferString.AppendFormat(" {0, -16}", sideslope);
                            // The shape column prints the enum member name, such as TRAP.
                            BufferString.AppendFormat(" {0, -15}", CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].ChannelShapeType);
                            // The Curve column is written as the literal 0 for every row.
                            BufferString.AppendFormat(" {0, -16}", "0");
                            // The routing method comes from the subbasin's kinematic wave
                            // settings, not from the channel entry itself.
                            BufferString.AppendFormat(" {0, -14}", CurrSubbasin.HEC1.KinematicWave.RoutingMethod.ToString());
                            // Has Third Channel column: 1 when IsChannelInUse is true, otherwise
                            // 0. The channel's other values are written in both cases.
                            if (CurrSubbasin.LstChannelRunoff[HEC1_CHANNEL_KEY.THIRD].IsChannelInUse)
                            {
                                BufferString.AppendFormat(" {0, 1}", "1");
                            }
                            else
                            {
                                BufferString.AppendFormat(" {0, 1}", "0");
                            }
                            BufferString.AppendLine();
                           
                        }
                    }
                }

                // The whole table is written in one call. The following empty line separates it
                // from the next section. With no qualifying subbasin, the section holds only the
                // headers and the rule.
                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact;
                // nothing is wrapped or cleaned up here.
                throw;
            }
        }

        /// <summary>
        /// Writes the Cutoff Curve details of Nodes.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteCutoffCurve(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            // Holds the inlet specification when it is a CutoffInlet; it is reassigned on each
            // branch of the loop before use.
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CutoffInlet CInlet = null;
            string Threshold = string.Empty;
            string OpenOrClose = string.Empty;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            // Header and data-header lines share this three-column layout of widths 13, 14 and 1.
            string headerStringFormat = "{0, -13} {1, -14} {2, 1}";
            string[] headerStringArray = { ";;", "Capture", "Maximum"
                                         };
            string dataHeaderStringFormat = "{0, -13} {1, -14} {2, 1}";
            string[] dataHeaderStringArray = { ";;Name", "Curve", "Cutoff" };

            try
            {

                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.CUTOFF_CURVE.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringFormat, headerStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, dataHeaderStringArray);
                BufferString.AppendLine();

                // Worked length: the first header line is 13 + 1 + 14 + 1 + 7 = 36 characters and
                // the second 35. With a two-character newline after each, the buffer is 75 long,
                // and 75 / 2 = 37, so the rule is ';;' followed by 35 dashes.
                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                // Only nodes of type INLET are visited, and each is cast to Inlet to reach its
                // curve handle and specification.
                foreach (Data.Hydraulics.Nodes.Inlet iNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    // A positive CurveHandle means a capture curve is assigned. Its label is
                    // looked up in the document's curve list by entity handle.
                    if (iNode.CurveHandle > 0)
                    {
                        // Two leading spaces plus width 11 make 13 characters, lining the name up
                        // with the 13-wide name column of the headers.
                        BufferString.AppendFormat("  {0, -11}", iNode.Label);
                        BufferString.AppendFormat(" {0, -14}", CurrDoc.Curves.GetCurve(Data.CURVE_SEARCH_ON.ON_ENTITY_HANDLE, iNode.CurveHandle).Label);
                        // The maximum cutoff value comes only from a CutoffInlet specification;
                        // any other specification writes 0 in that column.
                        CInlet = iNode.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CutoffInlet;
                        if (CInlet != null)
                        {
                            BufferString.AppendFormat(" {0, 1}", Convert.ToString(CInlet.MaxCutoffFlow));
                        }
                        else
                        {
                            BufferString.AppendFormat(" {0, 1}", "0");
                        }
                        BufferString.AppendLine();
                    }
                    else
                    {
                        // With no curve assigned, a row is written only for a CutoffInlet whose
                        // MaxCutoffFlow is above zero, with '-' in the curve column. Every other
                        // inlet produces no row.
                        CInlet = iNode.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CutoffInlet;
                        if (CInlet != null && CInlet.MaxCutoffFlow > 0)
                        {
                            BufferString.AppendFormat("  {0, -11}", iNode.Label);
                            BufferString.AppendFormat(" {0, -14}", "-");
                            BufferString.AppendFormat(" {0, 1}", Convert.ToString(CInlet.MaxCutoffFlow));
                            BufferString.AppendLine();
                        }
                    }
                }

                // The buffered table and a separating empty line are written together at the end.
                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Writes the INL Curves details of Nodes.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteINLCurve(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            string Threshold = string.Empty;
            string OpenOrClose = string.Empty;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            int count = 0;
            // This section has a single header line, so the rule below is padded to the full
            // buffer length instead of half of it.
            string headerStringFormat = "{0, -18} {1, -10} {2, -10} {3, 1}";
            string[] headerStringArray = { ";;Name", "Type", "X-Value", "Y-Value" };

            try
            {

                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.INL_CURVES.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringFormat, headerStringArray);
                BufferString.AppendLine();
                // Worked length: ';;Name' padded to 18, plus 'Type' and 'X-Value' padded to 10,
                // plus 'Y-Value' and three spaces, gives 48 characters. With a two-character
                // newline the buffer is 50, so the rule is ';;' followed by 48 dashes.
                InfoMessage = InfoMessage.PadRight(BufferString.Length, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                // All flow curves are written first, then a blank line, then all depth curves.
                // GetCurveByType selects the curves by CURVE_TYPE.
                foreach (Autodesk.SOLLETRO.SSA.Data.Others.Curve iCurve in CurrDoc.Curves.GetCurveByType(Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_FLOW))
                {
                    Data.Others.Curve curve = iCurve;
                    BufferString.AppendFormat("  {0, -11}", curve.Label);
                    // Type column: DEPTHCURVE for INLET_DEPTH and FLOWCURVE for INLET_FLOW. No
                    // type text is appended for any other type.
                    if (curve.CurveType == Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_DEPTH)
                    {
                        BufferString.AppendFormat(" {0, -14}", "DEPTHCURVE");
                    }
                    else if (curve.CurveType == Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_FLOW)
                    {
                        BufferString.AppendFormat(" {0, -14}", "FLOWCURVE");
                    }
                    // Each data point gets its own row. The first point continues the line that
                    // already holds the name and type; later points repeat the label and leave the
                    // type blank. For example, points (0,0) and (1,2) of curve C1 give 'C1
                    // FLOWCURVE 0 0' and then 'C1 1 2' with an empty type column.
                    for (count = 0; count < curve.CurveData.Count(); count++)
                    {
                        if (count != 0)
                        {
                            BufferString.AppendFormat("  {0, -11}", curve.Label);
                            BufferString.AppendFormat(" {0, -14}", string.Empty);
                        }
                        BufferString.AppendFormat(" {0, -14}", curve.CurveData[count].XCoor.ToString());
                        BufferString.AppendFormat(" {0, -14}", curve.CurveData[count].YCoor.ToString());
                        BufferString.AppendLine();
                    }
                }
                // Blank line separating the flow curves from the depth curves within the same
                // section.
                BufferString.AppendLine();
                // Depth curves use the same row layout as the flow curve loop above.
                foreach (Autodesk.SOLLETRO.SSA.Data.Others.Curve iCurve in CurrDoc.Curves.GetCurveByType(Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_DEPTH))
                {
                    Data.Others.Curve curve = iCurve;
                    BufferString.AppendFormat("  {0, -11}", curve.Label);
                    if (curve.CurveType == Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_DEPTH)
                    {
                        BufferString.AppendFormat(" {0, -14}", "DEPTHCURVE");
                    }
                    else if (curve.CurveType == Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE.INLET_FLOW)
                    {
                        BufferString.AppendFormat(" {0, -14}", "FLOWCURVE");
                    }
                    for (count = 0; count < curve.CurveData.Count(); count++)
                    {
                        if (count != 0)
                        {
                            BufferString.AppendFormat("  {0, -11}", curve.Label);
                            BufferString.AppendFormat(" {0, -14}", string.Empty);
                        }
                        BufferString.AppendFormat(" {0, -14}", curve.CurveData[count].XCoor.ToString());
                        BufferString.AppendFormat(" {0, -14}", curve.CurveData[count].YCoor.ToString());
                        BufferString.AppendLine();
                    }
                }

                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }

        #region Methods

        /// <summary>
        /// Writes the EPA Single Storm data.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteEPASingleStormData(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            // Batch run options hold the single storm and multiple storm settings read by this
            // method and the two that follow.
            Autodesk.SOLLETRO.SSA.Data.BATCH_ANALYSIS_OPTIONS Batchoptions;
            Autodesk.SOLLETRO.SSA.Data.Others.TimeSeries TSeries = null;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;

            // The upper words of the two-line titles 'Rainfall Time Series', 'Is Assigned
            // Raingage' and 'Is Batch Run' are placed by these widths.
            string headerStringformat = "{0, -44} {1, -26} {2, -9}";
            string[] headerStringArray = { ";;Rainfall", "Is", "Is"
                                         };
            string dataHeaderStringFormat = "{0, -22} {1, -21} {2, -26} {3, -9}";
            string[] dataHeaderStringArray = { ";;Time Series", "Description", "Assigned Raingage", "Batch Run" };
            try
            {
                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.EPA_SINGLE_STORM_ANALYSIS.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringformat, headerStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, dataHeaderStringArray);
                BufferString.AppendLine();

                // The rule is half the combined length of the two header lines, as in the other
                // two-line sections.
                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                // Exactly one data row is written, built from the single storm options of the
                // batch run settings.
                Batchoptions = CurrDoc.AnalysisOption.BatchRunOptions;

                // The rainfall time series is found by the handle stored in the single storm
                // options. When no match is returned, '-' fills the column.
                TSeries = CurrDoc.TimeSeriesList.GetTimeSeries(Data.TIMESERIES_SEARCH_ON.ON_ENTITY_HANDLE, Batchoptions.SingleStormOptions.TimeSeriesHandle);
                if (TSeries != null)
                {
                    BufferString.AppendFormat("  {0, -20}", TSeries.Label);
                }
                else
                {
                    BufferString.AppendFormat("  {0, -20}", "-");
                }
                // A non-empty description is wrapped in double quotes. Each embedded newline is
                // followed by ';', so its continuation lines start with the same prefix the header
                // lines use. An empty description is written as a quoted dash.
                if (Batchoptions.SingleStormOptions.Description.Length > 0)
                {
                    BufferString.AppendFormat(" {0, -21}", "\"" + Batchoptions.SingleStormOptions.Description.Replace("\n", "\n;") + "\"");
                }
                else
                {
                    BufferString.AppendFormat(" {0, -21}", "\"-\"");
                }
                // Assigned raingages is written as -1 for true and 0 for false. The batch run flag
                // next to it uses 1 and 0.
                BufferString.AppendFormat(" {0, -26}", (Batchoptions.SingleStormOptions.IsAssignedRaingages) ? "-1" : "0");
                BufferString.AppendFormat(" {0, -9}", (Batchoptions.IsBatchRun) ? "1" : "0");

                // The row carries no line break of its own; WriteLine supplies it, followed by the
                // separating empty line.
                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Writes the UK / Rational Single Storm analysis data.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="StormType">Type of the Storm Whether UK Storm or Rational Storm</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteSingleStormData(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, AINP.STORM_TYPE StormType, System.IO.StreamWriter AInpStreamWriter)
        {
            Autodesk.SOLLETRO.SSA.Data.BATCH_ANALYSIS_OPTIONS Batchoptions;
            Autodesk.SOLLETRO.SSA.Data.Others.TimeSeries TSeries = null;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;

            string headerStringformat = "{0, -46} {1, 1}";
            string[] headerStringArray = { ";;", "Is"
                                         };

            string dataHeaderStringFormat = "{0, -24} {1, -21} {2, 1}";
            string[] dataHeaderStringArray = { ";;Return Period", "Description", "Is Batch Run" };
            try
            {
                BufferString = new System.Text.StringBuilder();
                // Only UK and RATIONAL select a section tag. For any other storm type, the headers
                // and row are written with no tag before them.
                if (StormType == AINP.STORM_TYPE.UK)
                {
                    WriteSectionTag(AINP.AINP_SECTIONS.UK_SINGLE_STORM_ANALYSIS.ToString(), AInpStreamWriter);
                }
                if (StormType == AINP.STORM_TYPE.RATIONAL)
                {
                    WriteSectionTag(AINP.AINP_SECTIONS.RATIONAL_SINGLE_STORM_ANALYSIS.ToString(), AInpStreamWriter);
                }

                // Same two-line header and half-length rule pattern as the EPA single storm
                // section.
                BufferString.AppendFormat(headerStringformat, headerStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, dataHeaderStringArray);
                BufferString.AppendLine();

                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                Batchoptions = CurrDoc.AnalysisOption.BatchRunOptions;

                // The return period is the first column. No time series is written for these storm
                // types.
                BufferString.AppendFormat("  {0, -24}", Batchoptions.SingleStormOptions.ReturnPeriod);
                // Description rules match the EPA section: quoted, each newline followed by ';',
                // and a quoted dash when empty.
                if (Batchoptions.SingleStormOptions.Description.Length > 0)
                {
                    BufferString.AppendFormat(" {0, -24}", "\"" + Batchoptions.SingleStormOptions.Description.Replace("\n", "\n;") + "\"");
                }
                else
                {
                    BufferString.AppendFormat(" {0, -21}", "\"-\"");
                }
                // The batch run flag is 1 when IsBatchRun is true and 0 otherwise.
                BufferString.AppendFormat(" {0, 1}", (Batchoptions.IsBatchRun) ? "1" : "0");

                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the Multiple Storm analysis data.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="InpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteMultipleStormData(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter InpStreamWriter)
        {
            Autodesk.SOLLETRO.SSA.Data.BATCH_ANALYSIS_OPTIONS Batchoptions;
            Autodesk.SOLLETRO.SSA.Data.Others.TimeSeries TSeries = null;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;


            // The wide first column places 'Load' above the last data column, forming the two-line
            // title 'Load Output File'.
            string headerStringformat = "{0, -90} {1, 1}";
            string[] headerStringArray = { ";;Time Series/", "Load"};

            string dataHeaderStringFormat = "{0, -24} {1, -20} {2, -24} {3, -19} {4, 1}";
            string[] dataHeaderStringArray = { ";;Return Period", "Description", "Output Filename", "Run Status", "Output File" };
            try
            {
                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.MULTIPLE_STORM_ANALYSIS.ToString(), InpStreamWriter);

                BufferString.AppendFormat(headerStringformat, headerStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, dataHeaderStringArray);
                BufferString.AppendLine();

                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                Batchoptions = CurrDoc.AnalysisOption.BatchRunOptions;
                // When the document does not require raingages, rows come from the UK list under
                // the UK modified rational hydrology method and from the IDF list under any other
                // method. When raingages are required, rows come from the raingage list and begin
                // with a time series label instead of a return period.
                if (!CurrDoc.IsRaingageRequired())
                {
                    foreach (Data.MULTIPLE_STROM_OPTIONS o in (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL ? Batchoptions.UKMultipleStormOptions : Batchoptions.IDFMultipleStormOptions))
                    {
                        Data.MULTIPLE_STROM_OPTIONS item = o;
                        // Columns: return period, quoted description, quoted output file name, run
                        // status and the batch-wide output return period.
                        BufferString.AppendFormat("  {0, -24}", item.StormOptions.ReturnPeriod);
                        if (!string.IsNullOrEmpty(item.StormOptions.Description))
                        {
                            BufferString.AppendFormat(" {0, -20}", "\"" + item.StormOptions.Description.Replace("\n", "\n;") + "\"");
                        }
                        else
                        {
                            BufferString.AppendFormat(" {0, -20}", "\"-\"");
                        }
                        BufferString.AppendFormat(" {0, -24}", "\"" + item.OutputFileName + "\"");
                        // Run status is -1 for an enabled storm and 0 for a disabled one.
                        BufferString.AppendFormat(" {0, -19}", (item.IsEnabled) ? "-1" : "0");
                        // The same batch-wide OutputReturnPeriod is repeated on every row.
                        BufferString.AppendFormat(" {0, 1}", Batchoptions.OutputReturnPeriod);
                        BufferString.AppendLine();
                    }
                }
                else
                {
                    foreach (Data.MULTIPLE_STROM_OPTIONS o in Batchoptions.RaingageMultipleStormOptions)
                    {
                        Data.MULTIPLE_STROM_OPTIONS item = o;
                        // The time series of this storm is looked up by its own handle, with '-'
                        // written when no match is returned.
                        TSeries = CurrDoc.TimeSeriesList.GetTimeSeries(Data.TIMESERIES_SEARCH_ON.ON_ENTITY_HANDLE, item.StormOptions.TimeSeriesHandle);
                        if (TSeries != null)
                        {
                            BufferString.AppendFormat("  {0, -24}", TSeries.Label);
                        }
                        else
                        {
                            BufferString.AppendFormat("  {0, -24}", "-");
                        }
                        if (!string.IsNullOrEmpty(item.StormOptions.Description))
                        {
                            BufferString.AppendFormat(" {0, -20}", "\"" + item.StormOptions.Description.Replace("\n", "\n;") + "\"");
                        }
                        else
                        {
                            BufferString.AppendFormat(" {0, -20}", "\"-\"");
                        }
                        BufferString.AppendFormat(" {0, -24}", "\"" + item.OutputFileName + "\"");
                        BufferString.AppendFormat(" {0, -19}", (item.IsEnabled) ? "-1" : "0");
                        // Load Output File column: the label of the batch-wide output time series.
                        // It is looked up again for each row and gives '-' when missing.
                        TSeries = CurrDoc.TimeSeriesList.GetTimeSeries(Data.TIMESERIES_SEARCH_ON.ON_ENTITY_HANDLE, Batchoptions.OutputTimeSeriesHandle);
                        if (TSeries != null)
                        {
                            BufferString.AppendFormat(" {0, 1}", TSeries.Label);
                        }
                        else
                        {
                            BufferString.AppendFormat(" {0, 1}", "-");
                        }
                        BufferString.AppendLine();
                    }
                }




                // An empty storm list writes only the headers and the rule.
                InpStreamWriter.WriteLine(BufferString);
                InpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Writes the Coordinate to AINP
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteCoordinate(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            // Five columns with a trailing space; 'PanOffSet.Y' exactly fills its 11-wide column.
            string headerStringFormat = "{0, -15} {1, -16} {2, -14} {3, -13} {4, -11} ";
            string[] headerStringArray = { ";;Zoom factor", "Zoom center.X", "Zoom center.Y", "PanOffSet.X","PanOffSet.Y"
                                         };

            try
            {
                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.ZOOMCOORDINATES.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringFormat, headerStringArray);
                BufferString.AppendLine();
                // Worked length: 15 + 16 + 14 + 13 + 11 column characters plus five spaces make
                // 74. With a two-character newline the buffer is 76, so the rule is ';;' followed
                // by 74 dashes.
                InfoMessage = InfoMessage.PadRight(BufferString.Length, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();
                // The row is written only when the hash code of LastZoomExtends differs from -1.
                // Otherwise the section holds just the headers and rule.
                if (CurrDoc.LastZoomExtends.GetHashCode() != -1)
                {
                    
                    // The zoom factor column is written as 1 in every case.
                    BufferString.AppendFormat("  {0, -13}", "1");
                    // The center is the midpoint of the extents. XMin 10 and XMax 30 give (30 -
                    // 10) / 2 + 10 = 20, and Y is computed the same way from YMin and YMax.
                    BufferString.AppendFormat("  {0, -16}", (CurrDoc.LastZoomExtends.XMax - CurrDoc.LastZoomExtends.XMin) / 2 + CurrDoc.LastZoomExtends.XMin);
                    BufferString.AppendFormat("  {0, -14}", (CurrDoc.LastZoomExtends.YMax - CurrDoc.LastZoomExtends.YMin) / 2 + CurrDoc.LastZoomExtends.YMin);
                    // The pan offset columns receive the minimum X and minimum Y of the same
                    // extents.
                    BufferString.AppendFormat("  {0, -13}", CurrDoc.LastZoomExtends.XMin);
                    BufferString.AppendFormat("  {0, -11}", CurrDoc.LastZoomExtends.YMin);
                }
                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Writes the Papadakis Kazan details of Subbasin.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WritePapadakisKazan(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            string Threshold = string.Empty;
            string OpenOrClose = string.Empty;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            int count = 0;

            string headerStringFormat = "{0, -17} {1, -15} {2, -15} {3, -5}";
            string[] headerStringArray = { ";;ID", "EQU_OPTION", "EQU_KB_M", "EQU_B"};
            try
            {

                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.PAPADAKISKAZAN.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringFormat, headerStringArray);
                BufferString.AppendLine();

                // Worked length: 17 + 1 + 15 + 1 + 15 + 1 + 5 = 55 characters. With a
                // two-character newline the buffer is 57, so the rule is ';;' followed by 55
                // dashes.
                InfoMessage = InfoMessage.PadRight(BufferString.Length, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();

                // The default value of the struct serves as the 'not set' marker. Subbasins whose
                // PapadakisKazan equals it produce no row.
                Autodesk.SOLLETRO.SSA.Data.Hydrology.PAPADAKIS_KAZAN NullPapKaz = default(Autodesk.SOLLETRO.SSA.Data.Hydrology.PAPADAKIS_KAZAN);

                foreach (Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin CurrSubbasin in CurrDoc.Areas)
                {
                    if (!(CurrSubbasin.PapadakisKazan.Equals(NullPapKaz)))
                    {
                        BufferString.AppendFormat("  {0, -15}", CurrSubbasin.Label);

                        // IsDirectKb chooses both the option text (Kb or mb) and the value written
                        // next: Kb when direct, M otherwise.
                        if (CurrSubbasin.PapadakisKazan.IsDirectKb)
                        {
                            BufferString.AppendFormat(" {0, -15}", "Kb");
                        }
                        else
                        {
                            BufferString.AppendFormat(" {0, -15}", "mb");
                        }
                        BufferString.AppendFormat(" {0, -15}", CurrSubbasin.PapadakisKazan.IsDirectKb ? CurrSubbasin.PapadakisKazan.Kb : CurrSubbasin.PapadakisKazan.M);
                        // B is written in both cases, closing the row.
                        BufferString.AppendFormat(" {0, -5}", CurrSubbasin.PapadakisKazan.B);
                        BufferString.AppendLine();
                    }
                }

                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Writes the Kinematic subarea details of Subbasin.
        /// </summary>
        /// <param name="CurrDoc">Current SOLLETRO document</param>
        /// <param name="AInpStreamWriter">the streamWriter to be Used</param>
        /// <throws>This function occurs Exception if any Exception in Processing</throws>
        private void WriteKinematicSubareaA(Autodesk.SOLLETRO.SSA.Data.SSADocument CurrDoc, System.IO.StreamWriter AInpStreamWriter)
        {
            string Threshold = string.Empty;
            string OpenOrClose = string.Empty;
            string InfoMessage = ";;";
            System.Text.StringBuilder BufferString = null;
            int count = 0;
            // Header widths place 'Flow' above Length and 'Percentage' above Area, forming the
            // two-line titles of those columns.
            string headerStringFormat = "{0, -16} {1, -46} {2, 1}";
            string dataHeaderStringFormat = "{0, -16} {1, -16} {2, -15} {3, -17} {4, 1}";
            string[] HeaderStringArray = { ";;", "Flow", "Percentage"};
            string[] DataHeaderStringArray = { ";;Name", "Length", "Slope", "Roughness", "Area" };
            try
            {
                BufferString = new System.Text.StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAA.ToString(), AInpStreamWriter);

                BufferString.AppendFormat(headerStringFormat, HeaderStringArray);
                BufferString.AppendLine();
                BufferString.AppendFormat(dataHeaderStringFormat, DataHeaderStringArray);
                BufferString.AppendLine();

                // The rule is half the combined length of the two header lines.
                InfoMessage = InfoMessage.PadRight(BufferString.Length / 2, '-');
                BufferString.Append(InfoMessage);
                BufferString.AppendLine();

                // Only the PRIMARY subarea entry of each subbasin is written. Subbasins with no
                // subarea collection, an empty one, or no PRIMARY key produce no row.
                foreach (Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin CurrSubbasin in CurrDoc.Areas)
                {
                    if (CurrSubbasin.LstHec1Subarea != null && CurrSubbasin.LstHec1Subarea.Count > 0)
                    {
                        if (CurrSubbasin.LstHec1Subarea.ContainsKey(Autodesk.SOLLETRO.SSA.Data.HEC1_SUBAREA_KEY.PRIMARY))
                        {
                            // Row columns: name, flow length, average slope, Manning's roughness
                            // and contributing area, each preceded by two spaces.
                            BufferString.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                            BufferString.AppendFormat("  {0, -16}", CurrSubbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].FlowLength);
                            BufferString.AppendFormat("  {0, -15}", CurrSubbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].AverageSlope);
                            BufferString.AppendFormat("  {0, -17}", CurrSubbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].ManningsRoughness);
                            BufferString.AppendFormat("  {0, 1}", CurrSubbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].ContributingArea);
                            BufferString.AppendLine();
                        }
                    }
                }

                // The table and a separating empty line are written once all subbasins have been
                // visited.
                AInpStreamWriter.WriteLine(BufferString);
                AInpStreamWriter.WriteLine("");
                return;

            }
            catch
            {
                throw;
            }
        }

        #endregion

        #endregion /// Private Methods
    }
}
