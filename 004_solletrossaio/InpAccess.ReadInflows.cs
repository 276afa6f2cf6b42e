/*
 * Reads two sections of parsed text lines into inflow objects tied to nodes of an in-memory
 * document: direct flow and pollutant inflows, and dry-weather inflows. Each line is split on
 * spaces and its fields are read by position. Node, pollutant, time series and pattern names
 * become entity handles through label lookups on the document, and a name that is not found leaves
 * its handle unset. Both methods gather new inflows in a local list and append them to the
 * document's inflow collection only at the end. Dry-weather lines reuse an inflow the document
 * already holds for the same node, so running ImportDWF after ImportInflows merges dry-weather
 * data into the inflows created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        /// <summary>
        /// Groups consecutive lines into one Inflow per node and stores the finished inflow when
        /// the next group begins. For example, "N1 FLOW ...", "N1 TSS ...", "N2 FLOW ..." yield two
        /// inflows, while N1, N2, N1 on three lines yield three, because lines that are not
        /// adjacent are never merged.
        /// </summary>
        private void ImportInflows(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Inflow inflow = null;
            Inflows inflows = new Inflows();
            string[] separators = new string[] { " " };
            string currentNode = string.Empty;
            string lastParameter = string.Empty;
            // Counts processed lines so that the first group start does not store the still-null
            // inflow.
            int lineCount = 0;

            foreach (SECTION_PARAMETERS section in ListData)
            {
                string[] fields = section.Line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }

                // A first field equal to the previous line's parameter also continues the group.
                // Because currentNode and lastParameter start empty and fields[0] is never empty,
                // the first nonblank line always opens an inflow.
                if (fields[0].ToUpper() != currentNode.ToUpper() && fields[0].ToUpper() != lastParameter)
                {
                    if (lineCount != 0)
                    {
                        inflows.Add(inflow);
                    }
                    inflow = new Inflow();
                    inflow.EntityHandle = CurrDoc.GetNextHandle();
                    currentNode = fields[0];
                    SSANode node = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, currentNode) as SSANode;
                    if (node != null)
                    {
                        // The node keeps the inflow's handle as its link. When no node has this
                        // label the inflow is still created, but no node receives the link.
                        node.ExternalInflowHandle = inflow.EntityHandle;
                    }
                }

                DIRECT_INFLOW directInflow = default(DIRECT_INFLOW);
                DIRECT_FLOW_DATA flowData = default(DIRECT_FLOW_DATA);

                // The node is looked up again on every line, so the last matching line of a group
                // decides NodeHandle.
                string nodeName = fields[(int)INP.INP_INFLOW_PROPERTIES.NODE];
                var inflowNode = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName);
                if (inflowNode != null)
                {
                    inflow.NodeHandle = ((SOLLETROObject)inflowNode).EntityHandle;
                }

                // lastParameter is kept in upper case, which is why the group test above compares
                // it with fields[0].ToUpper().
                string parameter = fields[(int)INP.INP_INFLOW_PROPERTIES.PARAMETER].ToUpper();
                lastParameter = parameter;

                // FLOW lines fill the inflow's single DirectFlowData, and a second FLOW line in
                // the same group overwrites it. Every other parameter adds a pollutant entry
                // instead.
                if (parameter == "FLOW")
                {
                    // The baseline value is optional, and a missing field gives 0.
                    if (fields.Length > (int)INP.INP_INFLOW_PROPERTIES.BASELINE_VALUE)
                    {
                        flowData.BaselineInflow = fields[(int)INP.INP_INFLOW_PROPERTIES.BASELINE_VALUE].ToDoubleDef(0d);
                    }
                    else
                    {
                        flowData.BaselineInflow = 0d;
                    }

                    string timeSeriesName = fields[(int)INP.INP_INFLOW_PROPERTIES.TIMESERIES];
                    // A field made of just two quote characters marks an empty time series and is
                    // skipped. An unknown name leaves TimeSeriesHandle at its default.
                    if (timeSeriesName != "\"\"")
                    {
                        var timeSeries = CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, timeSeriesName);
                        if (timeSeries != null)
                        {
                            flowData.TimeSeriesHandle = ((SOLLETROObject)timeSeries).EntityHandle;
                        }
                    }

                    // Unlike the baseline and pattern fields, the scale factor is read without a
                    // length check, so every line must reach that position.
                    flowData.ScaleFactor = fields[(int)INP.INP_INFLOW_PROPERTIES.SCALE_FACTOR].ToDoubleDef(0d);

                    if (fields.Length > (int)INP.INP_INFLOW_PROPERTIES.BASELINE_PATTERNS)
                    {
                        string patternName = fields[(int)INP.INP_INFLOW_PROPERTIES.BASELINE_PATTERNS];
                        var pattern = CurrDoc.Patterns.GetPattern(PATTERN_SEARCH_ON.ON_LABEL, patternName);
                        if (pattern != null)
                        {
                            flowData.BaseLinePatternHandle = ((SOLLETROObject)pattern).EntityHandle;
                        }
                    }

                    directInflow.InflowType = INFLOW_TYPE.CONCEN;
                    inflow.DirectFlowData = flowData;
                }
                else
                {
                    // Any parameter other than FLOW is taken as a pollutant label. An unknown name
                    // leaves PollutantHandle unset, but the entry is still added.
                    string pollutantName = fields[(int)INP.INP_INFLOW_PROPERTIES.PARAMETER];
                    var pollutant = CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, pollutantName);
                    if (pollutant != null)
                    {
                        directInflow.PollutantHandle = ((SOLLETROObject)pollutant).EntityHandle;
                    }

                    if (fields.Length > (int)INP.INP_INFLOW_PROPERTIES.BASELINE_VALUE)
                    {
                        flowData.BaselineInflow = fields[(int)INP.INP_INFLOW_PROPERTIES.BASELINE_VALUE].ToDoubleDef(0d);
                    }
                    else
                    {
                        flowData.BaselineInflow = 0d;
                    }

                    if (fields.Length > (int)INP.INP_INFLOW_PROPERTIES.BASELINE_PATTERNS)
                    {
                        string patternName = fields[(int)INP.INP_INFLOW_PROPERTIES.BASELINE_PATTERNS];
                        var pattern = CurrDoc.Patterns.GetPattern(PATTERN_SEARCH_ON.ON_LABEL, patternName);
                        if (pattern != null)
                        {
                            flowData.BaseLinePatternHandle = ((SOLLETROObject)pattern).EntityHandle;
                        }
                    }

                    string timeSeriesName = fields[(int)INP.INP_INFLOW_PROPERTIES.TIMESERIES];
                    if (timeSeriesName != "\"\"")
                    {
                        var timeSeries = CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, timeSeriesName);
                        if (timeSeries != null)
                        {
                            flowData.TimeSeriesHandle = ((SOLLETROObject)timeSeries).EntityHandle;
                        }
                    }

                    flowData.ScaleFactor = fields[(int)INP.INP_INFLOW_PROPERTIES.SCALE_FACTOR].ToDoubleDef(0d);

                    string inflowType = fields[(int)INP.INP_INFLOW_PROPERTIES.PARAMTYPE].ToUpper();
                    // Enum.IsDefined compares names case-sensitively, so the uppercased text must
                    // equal an INFLOW_TYPE member name exactly. Anything else falls back to
                    // CONCEN.
                    if (Enum.IsDefined(typeof(INFLOW_TYPE), inflowType))
                    {
                        directInflow.InflowType = (INFLOW_TYPE)Enum.Parse(typeof(INFLOW_TYPE), inflowType);
                    }
                    else
                    {
                        directInflow.InflowType = INFLOW_TYPE.CONCEN;
                    }

                    directInflow.ConversionFactor = fields[(int)INP.INP_INFLOW_PROPERTIES.UNIT_FACTOR].ToDoubleDef(0d);
                    directInflow.FlowData = flowData;
                    // Each pollutant line appends one entry, so a group can carry several
                    // pollutant inflows.
                    inflow.LstDirectInflows.Add(directInflow);
                }

                lineCount++;
            }

            // The last group is never followed by a new node, so it is stored here. inflow is null
            // only when every line was blank.
            if (inflow != null)
            {
                inflows.Add(inflow);
            }
            if (inflows.Count > 0)
            {
                CurrDoc.Inflows.AddRange(inflows);
            }
        }

        /// <summary>
        /// Attaches dry-weather data to inflows by node. For each line it looks for an inflow on
        /// the node in the document, then in this call's own list, and creates one only when both
        /// searches miss. Lines for the same node therefore add to one inflow wherever they appear.
        /// </summary>
        private void ImportDWF(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Inflow inflow = null;
            Inflows inflows = new Inflows();
            string[] separators = new string[] { " " };
            long nodeHandle = -1L;

            foreach (SECTION_PARAMETERS section in ListData)
            {
                string[] fields = section.Line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }

                // This is reset on each line, so an unknown node label searches for handle -1
                // rather than the previous line's node.
                nodeHandle = -1L;
                string nodeName = fields[(int)INP.INP_INFLOW_PROPERTIES.NODE];
                var node = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName);
                if (node != null)
                {
                    nodeHandle = ((SOLLETROObject)node).EntityHandle;
                }

                DRY_WHEATHER_DATA dryWeatherData;
                DRY_WHEATHER_FLOW_DATA dryWeatherFlowData;

                // Existing inflows are updated in place and not added again. Only newly created
                // ones go into the local list.
                Inflow existingInflow = CurrDoc.Inflows.GetInflow(INFLOW_SEARCH_ON.ON_NODE_HANDLE, nodeHandle) ?? inflows.GetInflow(INFLOW_SEARCH_ON.ON_NODE_HANDLE, nodeHandle);
                if (existingInflow != null)
                {
                    inflow = existingInflow;
                    // Starting from the inflow's current values means that fields a line does not
                    // set, such as a flow pattern slot whose name is not found, keep what was
                    // already stored.
                    dryWeatherData = inflow.DryWheatherData;
                    dryWeatherFlowData = inflow.DryWheatherFlowData;
                }
                else
                {
                    inflow = new Inflow();
                    inflow.EntityHandle = CurrDoc.GetNextHandle();
                    if (!inflows.Contains(inflow))
                    {
                        inflows.Add(inflow);
                    }
                    if (node != null)
                    {
                        inflow.NodeHandle = ((SOLLETROObject)node).EntityHandle;
                    }
                    dryWeatherData = default(DRY_WHEATHER_DATA);
                    dryWeatherFlowData = default(DRY_WHEATHER_FLOW_DATA);
                }

                // Pattern names start at field 3. Exactly seven fields allow four patterns
                // (indexes 3 to 6); otherwise at most three are read. For example, 7 fields give
                // patternEnd 7, 8 fields give 6, and 5 fields give 5, which reads two patterns.
                int patternEnd = fields.Length == 7 ? 7 : Math.Min(fields.Length, 6);

                if (fields[(int)INP.INP_INFLOW_PROPERTIES.PARAMETER].ToUpper() != "FLOW")
                {
                    // A fresh list on each line keeps each pollutant entry's patterns separate,
                    // even when dryWeatherData came from an existing inflow.
                    dryWeatherData.TimePatternHandle = new List<long>();
                    string pollutantName = fields[(int)INP.INP_INFLOW_PROPERTIES.PARAMETER];
                    var pollutant = CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, pollutantName);
                    if (pollutant != null)
                    {
                        dryWeatherData.PollutantHandle = ((SOLLETROObject)pollutant).EntityHandle;
                    }
                    // The average value is always field 2 and is read without a length check.
                    dryWeatherData.AverageInflow = fields[2].ToDoubleDef(0d);

                    for (int index = 3; index < patternEnd; index++)
                    {
                        string patternName = fields[index];
                        if (patternName != "\"\"")
                        {
                            var pattern = CurrDoc.Patterns.GetPattern(PATTERN_SEARCH_ON.ON_LABEL, patternName.Replace("\"", string.Empty));
                            if (pattern != null)
                            {
                                dryWeatherData.TimePatternHandle.Add(((SOLLETROObject)pattern).EntityHandle);
                            }
                        }
                        else
                        {
                            // An empty pattern stores -1 to hold its position. An unknown name
                            // adds nothing, so the later patterns move forward in the list.
                            dryWeatherData.TimePatternHandle.Add(-1L);
                        }
                    }

                    // Each pollutant line appends one entry. If the pollutant label is unknown,
                    // PollutantHandle keeps the value from the inflow's stored data or from the
                    // default.
                    inflow.LstDryWheatherInflows.Add(dryWeatherData);
                }
                else
                {
                    dryWeatherFlowData.AverageInflow = fields[2].ToDoubleDef(0d);

                    for (int index = 3; index < patternEnd; index++)
                    {
                        string patternName = fields[index];
                        long patternHandle;
                        // For flow, an empty pattern stores 0, while an unknown name skips its
                        // slot and leaves the earlier value in place.
                        if (patternName != "\"\"")
                        {
                            var pattern = CurrDoc.Patterns.GetPattern(PATTERN_SEARCH_ON.ON_LABEL, patternName.Replace("\"", string.Empty));
                            if (pattern == null)
                            {
                                continue;
                            }
                            patternHandle = ((SOLLETROObject)pattern).EntityHandle;
                        }
                        else
                        {
                            patternHandle = 0L;
                        }

                        // The field position picks the slot: field 3 fills TimePattern1Handle, and
                        // so on up to field 6, which fills TimePattern4Handle.
                        switch (index)
                        {
                            case 3:
                                dryWeatherFlowData.TimePattern1Handle = patternHandle;
                                break;
                            case 4:
                                dryWeatherFlowData.TimePattern2Handle = patternHandle;
                                break;
                            case 5:
                                dryWeatherFlowData.TimePattern3Handle = patternHandle;
                                break;
                            case 6:
                                dryWeatherFlowData.TimePattern4Handle = patternHandle;
                                break;
                        }
                    }

                    // Stores the flow data with its pattern slots on the inflow. A later FLOW line
                    // for the same node replaces it.
                    inflow.DryWheatherFlowData = dryWeatherFlowData;
                }
            }

            // New inflows are appended here. Reused ones are already in the document or in this
            // list.
            if (inflows.Count > 0)
            {
                CurrDoc.Inflows.AddRange(inflows);
            }
        }
    }
}
