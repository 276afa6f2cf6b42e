/*
 * Writes the OPTIONS, MAP, CONDUITS, COORDINATES and VERTICES sections of an INP text file from an
 * SSADocument to a caller-supplied StreamWriter. Each method writes its section header through
 * WriteSectionTag, builds rows of fixed-width columns in a StringBuilder, then writes the whole
 * block and one blank line. The methods share m_WritingMode, which picks plain or "Res_"-prefixed
 * column headings, and m_Provider, which formats dates. Each method writes at the stream's current
 * position, so the caller's order of calls sets the order of sections in the file. Conduit offsets
 * are written as depths above node inverts, which matches the fixed LINK_OFFSETS DEPTH option.
 */
using System;
using System.Text;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.Data;
using System.Linq;
using Autodesk.SOLLETRO.SSA.IO.INP;
using System.IO;










namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// Class InpAccess
    /// </summary>
    public partial class InpAccess
    {
        #region Writer Methods

        /// <summary>
        /// Method to write OPTIONS
        /// </summary>
        void WriteOptions(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            // Every option row is a leading space, the tag left-aligned in 20 characters, a space,
            // then the value, e.g. " FLOW_UNITS           CFS".
            string strTagFormat = " {0,-20} {1,1}";
            var strComments = string.Empty;
            StringBuilder strReadLine;
            string strHour = string.Empty;
            string strMinutes = string.Empty;
            string strSeconds = string.Empty;
            string[] strArr = null;
            double calValue = 0;
            try
            {
                strReadLine = new StringBuilder();

                // The section header goes straight to the stream, so it comes before the buffered
                // option rows, which are written only at the end.
                WriteSectionTag(INP_SECTIONS.OPTIONS.ToString(), InpStreamWriter, strComments);

                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.FLOW_UNITS.ToString(), 
                    CurrDoc.ProjectOptions.FlowUnit.ToString().ToUpper());
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.INFILTRATION.ToString(), 
                    CurrDoc.ProjectOptions.InfiltrationMethod.ToString().ToUpper());
                strReadLine.AppendLine();
                string strFlowRouting =  CurrDoc.ProjectOptions.FlowRouting.ToString().ToUpper();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.FLOW_ROUTING.ToString(), strFlowRouting);
                strReadLine.AppendLine();

                // "01/01/0001" is how a default DateTime prints in this format, so an unset date
                // gives a tag with an empty value. Slashes in a custom format print as the
                // provider's date separator, so this test matches only when m_Provider uses '/'.
                if (CurrDoc.AnalysisOption.StartDate.ToString("MM/dd/yyyy", m_Provider) != "01/01/0001")
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.START_DATE.ToString(), 
                        CurrDoc.AnalysisOption.StartDate.ToString("MM/dd/yyyy", m_Provider));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.START_DATE.ToString(), 
                        string.Empty);
                }
                strReadLine.AppendLine();
                // Only the date part of StartTime is tested, so any StartTime that falls on
                // 01/01/0001 is written as 00:00:00, whatever its time of day.
                if (CurrDoc.AnalysisOption.StartTime.ToString("MM/dd/yyyy", m_Provider) != "01/01/0001")
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.START_TIME.ToString(), 
                        (CurrDoc.AnalysisOption.StartTime.Hour).ToString("00") + ":" 
                        + (CurrDoc.AnalysisOption.StartTime.Minute).ToString("00") + ":" 
                        + (CurrDoc.AnalysisOption.StartTime.Second).ToString("00"));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.START_TIME.ToString(), "00:00:00");
                }
                strReadLine.AppendLine();

                // Same unset-date test as START_DATE: the default date leaves REPORT_START_DATE
                // empty.
                if (CurrDoc.AnalysisOption.ReportStartDate.ToString("MM/dd/yyyy", m_Provider) != "01/01/0001")
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.REPORT_START_DATE.ToString(), 
                        CurrDoc.AnalysisOption.ReportStartDate.ToString("MM/dd/yyyy", m_Provider));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.REPORT_START_DATE.ToString(), string.Empty);
                }
                strReadLine.AppendLine();
                // The report start time has no unset test and is always written as zero-padded
                // HH:mm:ss.
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.REPORT_START_TIME.ToString(), 
                    (CurrDoc.AnalysisOption.ReportStartTime.Hour).ToString("00") + ":" 
                    + (CurrDoc.AnalysisOption.ReportStartTime.Minute).ToString("00") + ":" 
                    + (CurrDoc.AnalysisOption.ReportStartTime.Second).ToString("00"));
                strReadLine.AppendLine();
                if (CurrDoc.AnalysisOption.EndDate.ToString("MM/dd/yyyy", m_Provider) != "01/01/0001")
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.END_DATE.ToString(), 
                        CurrDoc.AnalysisOption.EndDate.ToString("MM/dd/yyyy", m_Provider));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, INP_OPTION_TAGS.END_DATE.ToString(), string.Empty);
                }
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.END_TIME.ToString(), 
                    (CurrDoc.AnalysisOption.EndTime.Hour).ToString("00") + ":" 
                    + (CurrDoc.AnalysisOption.EndTime.Minute).ToString("00") + ":" 
                    + (CurrDoc.AnalysisOption.EndTime.Second).ToString("00"));
                strReadLine.AppendLine();
                // Sweep dates carry only month and day, so the year of SweepStart and SweepEnd is
                // dropped.
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.SWEEP_START.ToString(), 
                    CurrDoc.AnalysisOption.SweepStart.ToString("MM/dd", m_Provider));
                strReadLine.AppendLine();                                           
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.SWEEP_END.ToString(),
                    CurrDoc.AnalysisOption.SweepEnd.ToString("MM/dd", m_Provider));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.DRY_DAYS.ToString(), Convert.ToString(CurrDoc.AnalysisOption.DryDays));
                strReadLine.AppendLine();

                // A step is written as hours:minutes:seconds. The choice of branch depends on
                // whether the default string of its total hours has a '.'.
                calValue = CurrDoc.AnalysisOption.ReportStep.TotalHours; 
                // Example: a 15-minute step gives TotalHours 0.25, so the text "0.25" contains '.'
                // and the branch below is taken.
                if (calValue.ToString().Contains('.'))
                {
                    // "0.25" splits into "0" and "25". The whole hours are kept as text and are
                    // not zero-padded, so 25.5 hours becomes "25:30:00".
                    strArr = calValue.ToString().Split('.');
                    TimeSpan calSpan;
                    if (strArr[1].Length > 2)
                    {
                        // The fraction digits are rebuilt as "0.25" and turned back into a
                        // TimeSpan of 0.25 h, whose Minutes is 15 and Seconds is 0, giving
                        // "0:15:00". Both branches of the length test run the same statement.
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    else
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.REPORT_STEP.ToString(), 
                        strArr[0].ToString() + ":" + calSpan.Minutes.ToString("00")
                        + ":" + calSpan.Seconds.ToString("00"));
                }
                else
                {
                    // A step of whole hours, such as 48, prints as "48:00:00". The hour count is
                    // cast to long so that spans over a day are not wrapped into a day count.
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.REPORT_STEP.ToString(), 
                        ((long)CurrDoc.AnalysisOption.ReportStep.TotalHours).ToString("00") + ":" 
                        + CurrDoc.AnalysisOption.ReportStep.Minutes.ToString("00") 
                        + ":" + CurrDoc.AnalysisOption.ReportStep.Seconds.ToString("00"));
                }
                strReadLine.AppendLine();

                // The wet step goes through the same two-way hours:minutes:seconds conversion as
                // the report step.
                calValue = CurrDoc.AnalysisOption.WetStep.TotalHours;
                if (calValue.ToString().Contains('.'))
                {
                    strArr = calValue.ToString().Split('.');
                    TimeSpan calSpan;
                    if (strArr[1].Length > 2)
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    else
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.WET_STEP.ToString(),
                        strArr[0].ToString() + ":" + calSpan.Minutes.ToString("00") 
                        + ":" + calSpan.Seconds.ToString("00"));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.WET_STEP.ToString(), 
                        ((long)CurrDoc.AnalysisOption.WetStep.TotalHours).ToString("00") + ":" 
                        + CurrDoc.AnalysisOption.WetStep.Minutes.ToString("00") 
                        + ":" + CurrDoc.AnalysisOption.WetStep.Seconds.ToString("00"));
                }
                strReadLine.AppendLine();

                // The dry step uses the same conversion. For example, 1.5 h is written as
                // "1:30:00".
                calValue = CurrDoc.AnalysisOption.DryStep.TotalHours;
                if (calValue.ToString().Contains('.'))
                {
                    strArr = calValue.ToString().Split('.');
                    TimeSpan calSpan;
                    if (strArr[1].Length > 2)
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    else
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.DRY_STEP.ToString(), 
                        strArr[0].ToString() + ":" + calSpan.Minutes.ToString("00") 
                        + ":" + calSpan.Seconds.ToString("00"));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.DRY_STEP.ToString(), 
                        ((long)CurrDoc.AnalysisOption.DryStep.TotalHours).ToString("00") + ":" 
                        + CurrDoc.AnalysisOption.DryStep.Minutes.ToString("00") 
                        + ":" + CurrDoc.AnalysisOption.DryStep.Seconds.ToString("00"));
                }
                strReadLine.AppendLine();

                // The routing step uses the same conversion. For example, a 30-second step has
                // TotalHours 0.00833…, and its fraction converts back to 0 minutes and 30 seconds.
                calValue = CurrDoc.AnalysisOption.RoutingStep.TotalHours;
                if (calValue.ToString().Contains('.'))
                {
                    strArr = calValue.ToString().Split('.');
                    TimeSpan calSpan;
                    if (strArr[1].Length > 2)
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    else
                    {
                        calSpan = TimeSpan.FromHours(Convert.ToDouble("0." + strArr[1]));
                    }
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.ROUTING_STEP.ToString(), 
                        strArr[0].ToString() + ":" + calSpan.Minutes.ToString("00") 
                        + ":" + calSpan.Seconds.ToString("00"));
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.ROUTING_STEP.ToString(), 
                        ((long)CurrDoc.AnalysisOption.RoutingStep.TotalHours).ToString("00") + ":" 
                        + CurrDoc.AnalysisOption.RoutingStep.Minutes.ToString("00") 
                        + ":" + CurrDoc.AnalysisOption.RoutingStep.Seconds.ToString("00"));
                }
                strReadLine.AppendLine();
                // Booleans are written as the words YES or NO, not as True or False.
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.ALLOW_PONDING.ToString(), CurrDoc.ProjectOptions.IsAllowPonding ? "YES" : "NO");
                strReadLine.AppendLine();                                                                              
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.INERTIAL_DAMPING.ToString(), 
                    Convert.ToString(CurrDoc.AnalysisOption.InitalTerm));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.VARIABLE_STEP.ToString(), 
                    Convert.ToString(CurrDoc.AnalysisOption.SafetyFactor));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.LENGTHENING_STEP.ToString(), 
                    Convert.ToString(CurrDoc.AnalysisOption.LengtheningStep));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.MIN_SURFAREA.ToString(), 
                    Convert.ToString(CurrDoc.AnalysisOption.MinSurfaceArea));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.NORMAL_FLOW_LIMITED.ToString(), 
                    Convert.ToString(CurrDoc.AnalysisOption.SuperCrticalFlowCond));
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.SKIP_STEADY_STATE.ToString(), 
                    CurrDoc.ProjectOptions.IsSkipSteadyState ? "YES" : "NO");
                strReadLine.AppendLine();
                // The equation is compared by its string form. Any value other than
                // HAZEN_WILLIAMS, including an unexpected one, is written as "D-W".
                if (Convert.ToString(CurrDoc.ProjectOptions.ForceMainEquation) 
                    == FORCE_MAINEQ_TYPES.HAZEN_WILLIAMS.ToString())
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.FORCE_MAIN_EQUATION.ToString(), "H-W");
                }
                else
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.FORCE_MAIN_EQUATION.ToString(), "D-W");
                }
                strReadLine.AppendLine();
                // LINK_OFFSETS is always DEPTH, because WriteConduits writes each offset as link
                // invert minus node invert.
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.LINK_OFFSETS.ToString(), 
                    "DEPTH");
                strReadLine.AppendLine();
                strReadLine.AppendFormat(strTagFormat, 
                    INP_OPTION_TAGS.MIN_SLOPE.ToString(), 
                    Convert.ToString(CurrDoc.ProjectOptions.MinConduitSlope));
                strReadLine.AppendLine();

                // Each IGNORE_* row is written only when its compute flag is false. Inside these
                // blocks the ternary therefore always yields "YES", and an enabled process writes
                // no row at all.
                if (CurrDoc.AnalysisOption.IsComputeRunoff == false)
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.IGNORE_RAINFALL.ToString(), 
                        CurrDoc.AnalysisOption.IsComputeRunoff ? "NO" : "YES");
                    strReadLine.AppendLine();
                }

                if (CurrDoc.AnalysisOption.IsComputeWaterQaulity == false)
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.IGNORE_QUALITY.ToString(), 
                        CurrDoc.AnalysisOption.IsComputeWaterQaulity ? "NO" : "YES");
                    strReadLine.AppendLine();
                }

                if (CurrDoc.AnalysisOption.IsComputeFlowRouting == false)
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.IGNORE_ROUTING.ToString(), 
                        CurrDoc.AnalysisOption.IsComputeFlowRouting ? "NO" : "YES");
                    strReadLine.AppendLine();
                }

                if (CurrDoc.AnalysisOption.IsComputeSnowMelt == false)
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.IGNORE_SNOWMELT.ToString(), 
                        CurrDoc.AnalysisOption.IsComputeSnowMelt ? "NO" : "YES");
                    strReadLine.AppendLine();
                }

                if (CurrDoc.AnalysisOption.IsComputeGorundWater == false)
                {
                    strReadLine.AppendFormat(strTagFormat, 
                        INP_OPTION_TAGS.IGNORE_GROUNDWATER.ToString(), 
                        CurrDoc.AnalysisOption.IsComputeGorundWater ? "NO" : "YES");
                    strReadLine.AppendLine();
                }
                // The builder already ends with a line break, so this write followed by the empty
                // WriteLine leaves two blank lines after the section.
                InpStreamWriter.WriteLine(strReadLine);
                InpStreamWriter.WriteLine(""); 
            }
            catch
            {
                // The exception is rethrown as is, so the caller may be left with a partly written
                // section in the stream.
                throw;
            }
        }

        /// <summary>
        /// Method to write MAP
        /// </summary>
        void WriteMap(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            StringBuilder strLine;
            string strComments = string.Empty;
            string strCommentPrefix = ";;";
            try
            {
                strLine = new StringBuilder();

                // A newly constructed Extents supplies the default bounds. The MAP section,
                // including its header, is written only if at least one of the four document
                // bounds differs from them.
                Extents strDoc = new Extents();
                if (CurrDoc.DocExtents.XMin != strDoc.XMin ||
                    CurrDoc.DocExtents.YMin != strDoc.YMin ||
                    CurrDoc.DocExtents.XMax != strDoc.XMax ||
                    CurrDoc.DocExtents.YMax != strDoc.YMax)
                {
                    WriteSectionTag(INP_SECTIONS.MAP.ToString(), InpStreamWriter, string.Empty);
                    // The DIMENSIONS row lists XMin, YMin, XMax and YMax in that order. Each value
                    // is left-aligned in 16 characters after one space and formatted with the
                    // current culture.
                    strLine.AppendFormat("{0,1}", "DIMENSIONS");
                    strLine.AppendFormat(" {0,-16}", CurrDoc.DocExtents.XMin.ToString());
                    strLine.AppendFormat(" {0,-16}", CurrDoc.DocExtents.YMin.ToString());
                    strLine.AppendFormat(" {0,-16}", CurrDoc.DocExtents.XMax.ToString());
                    strLine.AppendFormat(" {0,-16}", CurrDoc.DocExtents.YMax.ToString());

                    InpStreamWriter.WriteLine(strLine);
                    // UNITS is always written as None, padded with spaces to line up after the
                    // DIMENSIONS keyword.
                    InpStreamWriter.WriteLine(string.Format(" {0,1}           {1,1}", "UNITS", "None"));
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method to write conduits
        /// </summary>
        void WriteConduits(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Links lstSSALinks = null;
            SSALink objSSALink = null;
            SSANode objSSAFromNode = null;
            SSANode objSSAToNode = null;
            string strComments = string.Empty;
            string strCommentPrefix = ";;";
            StringBuilder strReadLine;
            // The first heading row has 8 placeholders and the second has 9, matching the 8- and
            // 9-element label arrays below.
            string strTagFormat1 = "{0, -18} {1,-16} {2,-27} {3,-10} {4,-10} {5,-10} {6,-10} {7,-7}";
            string strTagFormat2 = "{0, -18} {1,-16} {2,-16} {3,-10} {4,-10} {5,-10} {6,-10} {7,-10} {8,-7}";
            // Passing a string[] where params object[] is expected fills one placeholder per
            // element, so each array must have at least as many items as its format has
            // placeholders.
            string[] strForUsers = new string[8] { strCommentPrefix, "Inlet", "Outlet", "Manning", "Inlet", "Outlet", "Init.", "Maximum" };
            string[] strHeading = new string[9] { strCommentPrefix + "Name", "Node", "Node", "Length", "N", "Height", "Height", "Flow", "Flow" };

            // The INPUT_DETAIL headings have the same shape with a "Res_" prefix. Labels wider
            // than their column, such as "Res_Maximum", push the following columns right.
            string[] strForUsers1 = new string[8] { strCommentPrefix, "Res_Inlet", "Res_Outlet", "Res_Manning", "Res_Inlet", "Res_Outlet", "Res_Init.", "Res_Maximum" };
            string[] strHeading1 = new string[9] { strCommentPrefix + "Res_Name", "Res_Node", "Res_Node", "Res_Length", "Res_N", "Res_Height", "Res_Height", "Res_Flow", "Res_Flow" };

            try
            {
                lstSSALinks = CurrDoc.Links;
                // A null or empty link list writes nothing, not even the CONDUITS header, unlike
                // COORDINATES and VERTICES.
                if (lstSSALinks != null && lstSSALinks.Count > 0)
                {
                    strReadLine = new StringBuilder();

                    WriteSectionTag(INP_SECTIONS.CONDUITS.ToString(), InpStreamWriter, strComments);

                    // A writing mode other than DEFAULT or INPUT_DETAIL adds no heading rows, but
                    // the divider and data rows are still written.
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            strReadLine.AppendFormat(strTagFormat1, strForUsers);
                            strReadLine.AppendLine();
                            strReadLine.AppendFormat(strTagFormat2, strHeading);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            strReadLine.AppendFormat(strTagFormat1, strForUsers1);
                            strReadLine.AppendLine();
                            strReadLine.AppendFormat(strTagFormat2, strHeading1);
                            break;
                    }

                    strReadLine.AppendLine();
                    // The divider is ";;" padded with dashes to half the text buffered so far. In
                    // DEFAULT mode both heading rows are 115 characters, so with two-character
                    // line breaks the length is 234 and the divider is 117 characters. With no
                    // headings the target is shorter than ";;", so it stays ";;".
                    strCommentPrefix = strCommentPrefix.PadRight(strReadLine.Length / 2, '-');
                    strReadLine.Append(strCommentPrefix);
                    strReadLine.AppendLine();

                    for (int processIndex = 0; processIndex < lstSSALinks.Count; processIndex++)
                    {
                        // Elements that are not SSALink, and links whose end nodes are not
                        // SSANode, are skipped without writing any row.
                        objSSALink = lstSSALinks[processIndex] as SSALink;
                        objSSAFromNode = objSSALink != null ? objSSALink.FromNode as SSANode : null;
                        objSSAToNode = objSSALink != null ? objSSALink.ToNode as SSANode : null;
                        if (objSSALink != null && objSSAFromNode != null && objSSAToNode != null)
                        {
                            if (objSSALink.Description.Length > 0)
                            {
                                // Prefixing ";" and turning each "\n" into "\n;" makes every line
                                // of a multi-line description a comment line above its conduit.
                                strReadLine.Append(";" + objSSALink.Description.Replace("\n", "\n;"));
                                strReadLine.AppendLine();
                            }

                            // Two spaces plus the 16-wide label fill the same 18 characters as the
                            // first heading column.
                            strReadLine.AppendFormat("  {0,-16}", objSSALink.Label);
                            strReadLine.AppendFormat(" {0,-16} {1,-16}", objSSAFromNode.Label, objSSAToNode.Label);
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.PhysicalProps.Length);
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.PhysicalProps.ManningRoughness);
                            // The inlet offset is the link's inlet invert minus the from-node
                            // invert. For example, 101.5 and 100.0 give 1.5, a depth that fits
                            // LINK_OFFSETS DEPTH.
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.PhysicalProps.InletInvertElevation - objSSAFromNode.InvertElevation);
                            // The outlet offset is measured in the same way against the to-node's
                            // invert elevation.
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.PhysicalProps.OutletInvertElevation - objSSAToNode.InvertElevation);
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.FlowProps.IntialFlow);
                            strReadLine.AppendFormat(" {0,-10}", objSSALink.FlowProps.MaxFlow);
                            strReadLine.AppendLine();
                        }
                    }
                    // All conduit rows are written in one call after the loop, so a link that
                    // throws partway through leaves only the header and divider in the stream.
                    InpStreamWriter.WriteLine(strReadLine);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method to write coordinates
        /// </summary>
        void WriteCoordinates(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string strCommentPrefix = ";;";
            StringBuilder strReadLine;
            string strComments = string.Empty;
            string strTagFormat = "{0, -16} {1,-16} {2,-16}";
            string[] strForUsers = new string[3] { strCommentPrefix + "Node", "X-Coord", "Y-Coord" };
            string[] strForUser1 = new string[3] { strCommentPrefix + "Res_Node", "Res_X-Coord", "Res_Y-Coord" };
            try
            {
                strReadLine = new StringBuilder();

                WriteSectionTag(INP_SECTIONS.COORDINATES.ToString(), InpStreamWriter, strComments);

                // The header and column labels are written even when no node has coordinates,
                // giving a section with only headings.
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        strReadLine.AppendFormat(strTagFormat, strForUsers);
                        strReadLine.AppendLine();
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        strReadLine.AppendFormat(strTagFormat, strForUser1);
                        strReadLine.AppendLine();
                        break;
                }

                // Declaring the loop variable as Node casts each element of CurrDoc.Nodes, so an
                // element of another type raises InvalidCastException instead of being skipped.
                foreach (Autodesk.SOLLETRO.Data.Node currNode in CurrDoc.Nodes)
                {
                    // Nodes without an insertion point are left out, so they get no row in
                    // COORDINATES.
                    if (currNode != null && currNode.InsertPoint != null)
                    {
                        // Each row is two spaces, the node label, then X and Y, each left-aligned
                        // in 16 characters and printed with the current culture.
                        strReadLine.AppendFormat("  {0,-16}", currNode.Label);
                        strReadLine.AppendFormat(" {0,-16}", currNode.InsertPoint.XCoor.ToString());
                        strReadLine.AppendFormat(" {0,-16}", currNode.InsertPoint.YCoor.ToString());
                        strReadLine.AppendLine();
                    }
                }
                InpStreamWriter.WriteLine(strReadLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method to write vertices
        /// </summary>
        void WriteVertices(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string strCommentPrefix = ";;";
            StringBuilder strReadLine;
            string strComments = string.Empty;
            int strCount = 0;
            string strTagFormat = "{0, -16} {1,-16} {2,-16}";
            string[] strForUsers = new string[3] { strCommentPrefix + "Link", "X-Coord", "Y-Coord" };
            string[] strForUsers1 = new string[3] { strCommentPrefix + "Res_Link", "Res_X-Coord", "Res_Y-Coord" };

            try
            {
                strReadLine = new StringBuilder();

                WriteSectionTag(INP_SECTIONS.VERTICES.ToString(), InpStreamWriter, strComments);

                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        strReadLine.AppendFormat(strTagFormat, strForUsers);
                        strReadLine.AppendLine();
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        strReadLine.AppendFormat(strTagFormat, strForUsers1);
                        strReadLine.AppendLine();
                        break;
                }

                // Each vertex becomes its own row with the owning link's label repeated. Vertices
                // keep their list order, which sets the order of the points along the drawn path.
                foreach (Autodesk.SOLLETRO.Data.Link currLink in CurrDoc.Links)
                {
                    if (currLink != null && currLink.Vertices != null)
                    {
                        // The counter is reset for each link because it is declared outside the
                        // loops and shared by both of them.
                        strCount = 0;
                        for (; strCount < currLink.Vertices.Count; strCount++)
                        {
                            strReadLine.AppendFormat("  {0,-16}", currLink.Label);
                            strReadLine.AppendFormat(" {0,-16}", currLink.Vertices[strCount].XCoor);
                            strReadLine.AppendFormat(" {0,-16}", currLink.Vertices[strCount].YCoor);
                            strReadLine.AppendLine();
                        }
                    }
                }

                // Control-node vertices are written after all link vertices and use the control
                // node's label in the first column.
                foreach (Autodesk.SOLLETRO.Data.ControlNode currNode in CurrDoc.ControlNodes)
                {
                    if (currNode != null && currNode.ListVertices != null)
                    {
                        strCount = 0;
                        for (; strCount < currNode.ListVertices.Count; strCount++)
                        {
                            strReadLine.AppendFormat("  {0,-16}", currNode.Label);
                            strReadLine.AppendFormat(" {0,-16}", currNode.ListVertices[strCount].XCoor);
                            strReadLine.AppendFormat(" {0,-16}", currNode.ListVertices[strCount].YCoor);
                            strReadLine.AppendLine();
                        }
                    }
                }
                // Like COORDINATES, the VERTICES section and its headings are written even when no
                // link or control node has vertices.
                InpStreamWriter.WriteLine(strReadLine);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        #endregion Writer Methods
    }
}
