/*
 * Reads already-split INP section lines into an SSADocument: RDII unit hydrographs, RDII inflows,
 * control rules, conduits with their inlet bypass and divider links, and conduit losses. Each
 * importer splits a line on spaces, reads each column at the index given by GetHashCode of a
 * property enum, and turns node, rain gage, link or hydrograph labels into entity handles through
 * the document's label lookups. Because every cross-reference is found by label, call order
 * matters: nodes and rain gages must exist before conduits and hydrographs, hydrographs before
 * RDII, and conduits before losses. ImportConduits itself runs the inlet and divider link passes
 * once all of its links are in the document.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO.INP;
using Autodesk.SOLLETRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.SOLLETRO.SSA.IO
{
	public partial class InpAccess
	{
		/// <summary>
		/// Groups consecutive lines by hydrograph name in column 0, compared case-insensitively,
		/// into RDIIUnitHydroGraph objects. Each one holds a 13-slot UNIT_HYDRO_GRAPH_DATA array,
		/// filled one slot per run of lines with the same month. A hydrograph is closed and queued
		/// when the name changes, but only if it received a parameter line. The last one is queued
		/// at the end of input. All of them are added to the document in one AddRange.
		/// </summary>
		private void ImportHydrographs(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			RDIIUnitHydroGraph hydrograph = null;
			RDIIUnitHydroGraphs hydrographs = null;
			UNIT_HYDRO_GRAPH_DATA[] hydrographData = null;
			UNIT_HYDRO_GRAPH_DATA data = default(UNIT_HYDRO_GRAPH_DATA);
			// Splitting on a single space with RemoveEmptyEntries treats a run of spaces as one
			// separator; tabs do not split columns.
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string currentName = string.Empty;
			string rainGageName = string.Empty;
			// Month token of the run being filled; it starts as "*" and is not reset when a new
			// hydrograph begins.
			string currentMonth = "*";
			// Only lines with exactly this many columns carry response parameters; shorter lines,
			// such as a gage header, can only open a hydrograph or change the month.
			int fieldCount = 9;
			int monthIndex = 0;
			// Counts parameter lines for the whole hydrograph, not per month, so after the first
			// month every month change stores a slot.
			int paramCount = 0;
			try
			{
				hydrographs = new RDIIUnitHydroGraphs();
				data = default(UNIT_HYDRO_GRAPH_DATA);
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					// Lines whose second column is "*" are skipped entirely.
					if (fields.Length <= 0 || fields[1].ToString() == "*")
					{
						continue;
					}
					if (fields[0].ToUpper() != currentName.ToUpper())
					{
						if (paramCount != 0)
						{
							data.IsEnabled = true;
							hydrographData[monthIndex] = data;
							hydrograph.Data = hydrographData;
							hydrographs.Add(hydrograph);
						}
						monthIndex = 0;
						paramCount = 0;
						data = default(UNIT_HYDRO_GRAPH_DATA);
						// monthIndex advances once per month change, so slots fill in file order,
						// not by calendar position.
						hydrographData = new UNIT_HYDRO_GRAPH_DATA[13];
						hydrograph = new RDIIUnitHydroGraph();
						hydrograph.Description = section.Description;
						hydrograph.EntityHandle = CurrDoc.GetNextHandle();
						currentName = fields[0].ToString();
						// On the first line of a name, the rain-gage/month column is read as a
						// rain gage label; "*" or an unknown label leaves RainGageHandle unset.
						if (fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString() != "*")
						{
							rainGageName = fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString();
							if (CurrDoc.RainGages.GetRaingages(RAINGAGE_SEARCH_ON.ON_LABEL, rainGageName) != null)
							{
								hydrograph.RainGageHandle = CurrDoc.RainGages.GetRaingages(RAINGAGE_SEARCH_ON.ON_LABEL, rainGageName).EntityHandle;
							}
						}
					}
					// A new month other than "*" stores the accumulated data in the current slot
					// and moves to the next slot, but only once parameters exist. Example: lines
					// "H1 RG1", then JAN SHORT, JAN MEDIUM and FEB SHORT. The change from RG1 to
					// JAN stores nothing. The change from JAN to FEB stores slot 0 with the short
					// and medium sets. The end of input stores FEB in slot 1.
					if (fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString().ToUpper() != currentMonth.ToUpper() && fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString().ToUpper() != "*")
					{
						if (paramCount != 0)
						{
							data.IsEnabled = true;
							hydrographData[monthIndex] = data;
							monthIndex++;
							data = default(UNIT_HYDRO_GRAPH_DATA);
						}
						currentMonth = fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString();
					}
					// Reached when the column is "*". currentMonth becomes "*" without storing
					// anything, so the next named month always opens a new slot, even if it
					// repeats the month before the "*".
					if (fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString().ToUpper() != currentMonth.ToUpper())
					{
						currentMonth = fields[INP_HYDROGRAPH_PROPERTIES.RAINGAGE_MONTH.GetHashCode()].ToString();
					}
					if (fieldCount != fields.Length)
					{
						continue;
					}
					// The response type picks which of the short, medium or long parameter sets in
					// this month's data is filled. A type matching none of them leaves the data
					// and paramCount unchanged. Every branch also sets the hydrograph label from
					// the line, so the last parameter line decides the label.
					if (Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_TYPE.GetHashCode()]).ToUpper() == HYDROGRAPH_RESPONSE_TYPE.SHORT.ToString().ToUpper())
					{
						RTK_PARAMETERS shortRtk = default(RTK_PARAMETERS);
						INITAL_ABSTRACTION_PARAMETERS shortAbstraction = default(INITAL_ABSTRACTION_PARAMETERS);
						hydrograph.Label = Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.LABEL.GetHashCode()]);
						shortRtk.ResponseRatio = fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_RATIO.GetHashCode()].ToDoubleDef(0.0);
						shortRtk.TimeToPeak = fields[INP_HYDROGRAPH_PROPERTIES.TIMETO_PEAK.GetHashCode()].ToDoubleDef(0.0);
						shortRtk.RecessionLimbRatio = fields[INP_HYDROGRAPH_PROPERTIES.RECESSION_LIMB_RATIO.GetHashCode()].ToDoubleDef(0.0);
						shortAbstraction.MaxDepth = fields[INP_HYDROGRAPH_PROPERTIES.MAX_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						shortAbstraction.RecoveryRate = fields[INP_HYDROGRAPH_PROPERTIES.RECOVERY_RATE.GetHashCode()].ToDoubleDef(0.0);
						shortAbstraction.IntialDepth = fields[INP_HYDROGRAPH_PROPERTIES.INITIAL_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						data.RTKShortTermsParams = shortRtk;
						data.IntialShortTermParams = shortAbstraction;
						paramCount++;
					}
					else if (Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_TYPE.GetHashCode()]).ToUpper() == HYDROGRAPH_RESPONSE_TYPE.MEDIUM.ToString().ToUpper())
					{
						RTK_PARAMETERS mediumRtk = default(RTK_PARAMETERS);
						INITAL_ABSTRACTION_PARAMETERS mediumAbstraction = default(INITAL_ABSTRACTION_PARAMETERS);
						hydrograph.Label = Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.LABEL.GetHashCode()]);
						mediumRtk.ResponseRatio = fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_RATIO.GetHashCode()].ToDoubleDef(0.0);
						mediumRtk.TimeToPeak = fields[INP_HYDROGRAPH_PROPERTIES.TIMETO_PEAK.GetHashCode()].ToDoubleDef(0.0);
						mediumRtk.RecessionLimbRatio = fields[INP_HYDROGRAPH_PROPERTIES.RECESSION_LIMB_RATIO.GetHashCode()].ToDoubleDef(0.0);
						mediumAbstraction.MaxDepth = fields[INP_HYDROGRAPH_PROPERTIES.MAX_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						mediumAbstraction.RecoveryRate = fields[INP_HYDROGRAPH_PROPERTIES.RECOVERY_RATE.GetHashCode()].ToDoubleDef(0.0);
						mediumAbstraction.IntialDepth = fields[INP_HYDROGRAPH_PROPERTIES.INITIAL_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						data.RTKMediumTermsParams = mediumRtk;
						data.IntialMediumTermParams = mediumAbstraction;
						paramCount++;
					}
					else if (Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_TYPE.GetHashCode()]).ToUpper() == HYDROGRAPH_RESPONSE_TYPE.LONG.ToString().ToUpper())
					{
						RTK_PARAMETERS longRtk = default(RTK_PARAMETERS);
						INITAL_ABSTRACTION_PARAMETERS longAbstraction = default(INITAL_ABSTRACTION_PARAMETERS);
						hydrograph.Label = Convert.ToString(fields[INP_HYDROGRAPH_PROPERTIES.LABEL.GetHashCode()]);
						longRtk.ResponseRatio = fields[INP_HYDROGRAPH_PROPERTIES.RESPONSE_RATIO.GetHashCode()].ToDoubleDef(0.0);
						longRtk.TimeToPeak = fields[INP_HYDROGRAPH_PROPERTIES.TIMETO_PEAK.GetHashCode()].ToDoubleDef(0.0);
						longRtk.RecessionLimbRatio = fields[INP_HYDROGRAPH_PROPERTIES.RECESSION_LIMB_RATIO.GetHashCode()].ToDoubleDef(0.0);
						longAbstraction.MaxDepth = fields[INP_HYDROGRAPH_PROPERTIES.MAX_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						longAbstraction.RecoveryRate = fields[INP_HYDROGRAPH_PROPERTIES.RECOVERY_RATE.GetHashCode()].ToDoubleDef(0.0);
						longAbstraction.IntialDepth = fields[INP_HYDROGRAPH_PROPERTIES.INITIAL_DEPTH.GetHashCode()].ToDoubleDef(0.0);
						data.RTKLongTermsParams = longRtk;
						data.IntialLongTermParams = longAbstraction;
						paramCount++;
					}
				}
				// Closes the last hydrograph; unlike the name-change path, this runs without
				// checking paramCount.
				data.IsEnabled = true;
				hydrographData[monthIndex] = data;
				hydrograph.Data = hydrographData;
				hydrographs.Add(hydrograph);
				CurrDoc.RDIIHydrographs.AddRange(hydrographs);
			}
			catch
			{
				// Rethrows the exception unchanged with its stack trace; nothing is logged or
				// rolled back.
				throw;
			}
		}

		/// <summary>
		/// Attaches an RDII hydrograph and an optional sewershed area to the inflow of each listed
		/// node. Lines naming an unknown node are skipped. A node that already has an inflow has
		/// that object updated in place, while new inflows are collected and added together at the
		/// end. The hydrograph label is looked up among hydrographs already in the document, and an
		/// unknown label leaves RDIIHydroHandle as it was.
		/// </summary>
		private void ImportRDII(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			Inflow inflow = null;
			Inflows inflows = null;
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string nodeName = string.Empty;
			string hydrographName = string.Empty;
			int fieldCount = 3;
			long nodeHandle = 0L;
			bool isNew = false;
			try
			{
				inflows = new Inflows();
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length <= 0)
					{
						continue;
					}
					nodeName = Convert.ToString(fields[INP_INFLOW_PROPERTIES.NODE.GetHashCode()]);
					nodeHandle = 0L;
					if (CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName) != null)
					{
						nodeHandle = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName).EntityHandle;
					}
					// A handle of 0 means the node label was not found.
					if (nodeHandle <= 0)
					{
						continue;
					}
					inflow = CurrDoc.Inflows.GetInflow(INFLOW_SEARCH_ON.ON_NODE_HANDLE, nodeHandle);
					if (inflow == null)
					{
						inflow = new Inflow();
						inflow.EntityHandle = CurrDoc.GetNextHandle();
						isNew = true;
					}
					inflow.NodeHandle = nodeHandle;
					hydrographName = Convert.ToString(fields[INP_INFLOW_PROPERTIES.PARAMETER.GetHashCode()]);
					if (CurrDoc.RDIIHydrographs.GetHydrograph(HYDROGRAPH_SEARCH_ON.ON_LABEL, hydrographName) != null)
					{
						inflow.RDIIHydroHandle = CurrDoc.RDIIHydrographs.GetHydrograph(HYDROGRAPH_SEARCH_ON.ON_LABEL, hydrographName).EntityHandle;
					}
					// The area column is optional; only a line of exactly three columns sets
					// SewershedArea, so a two-column line keeps any area set earlier.
					if (fieldCount == fields.Length)
					{
						inflow.SewershedArea = fields[2].ToDoubleDef(0.0);
					}
					// Only inflows created here are queued; isNew is cleared so the next line
					// starts fresh.
					if (isNew)
					{
						inflows.Add(inflow);
						isNew = false;
					}
				}
				if (inflows != null && inflows.Count() > 0)
				{
					CurrDoc.Inflows.AddRange(inflows);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Appends each raw line plus a newline to ControlRules without parsing it, after whatever
		/// text the document already holds.
		/// </summary>
		private void ImportControls(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			try
			{
				foreach (SECTION_PARAMETERS section in ListData)
				{
					CurrDoc.ControlRules = CurrDoc.ControlRules + section.Line + "\n";
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Creates one link per line, with its class and Type chosen from the label by
		/// GetConveyanceType; an unrecognized type falls back to a pipe. Both end nodes must
		/// already exist, because their invert elevations are read to turn the file's offsets into
		/// absolute inverts.
		/// </summary>
		private void ImportConduits(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			SSALink link = null;
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string inletNodeName = string.Empty;
			string outletNodeName = string.Empty;
			try
			{
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length <= 0)
					{
						continue;
					}
					switch (GetConveyanceType(Convert.ToString(fields[INP_CONDUIT_PROPERTIES.LABEL.GetHashCode()])))
					{
					case CONVEYANCE_TYPE.PIPE:
						link = new Pipe();
						link.Type = CONVEYANCE_TYPE.PIPE;
						break;
					case CONVEYANCE_TYPE.OPEN_CHANNEL:
						link = new OpenChannel();
						link.Type = CONVEYANCE_TYPE.OPEN_CHANNEL;
						break;
					case CONVEYANCE_TYPE.CULVERT:
						link = new Culvert();
						link.Type = CONVEYANCE_TYPE.CULVERT;
						break;
					case CONVEYANCE_TYPE.DIRECT:
						link = new SSALink();
						link.Type = CONVEYANCE_TYPE.DIRECT;
						break;
					default:
						link = new Pipe();
						link.Type = CONVEYANCE_TYPE.PIPE;
						break;
					}
					link.EntityHandle = CurrDoc.GetNextHandle();
					link.Description = section.Description;
					link.Label = Convert.ToString(fields[INP_CONDUIT_PROPERTIES.LABEL.GetHashCode()]);
					inletNodeName = Convert.ToString(fields[INP_CONDUIT_PROPERTIES.INLET_NODE.GetHashCode()]);
					// FromNode and ToNode hold the looked-up node objects; the same lookups are
					// repeated below to read the elevations.
					link.FromNode = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, inletNodeName);
					outletNodeName = Convert.ToString(fields[INP_CONDUIT_PROPERTIES.OUTLET_NODE.GetHashCode()]);
					link.ToNode = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, outletNodeName);
					CONVEYANCE_PHYSICAL_PROPERTIES physicalProps = link.PhysicalProps;
					physicalProps.Length = fields[INP_CONDUIT_PROPERTIES.LENGTH.GetHashCode()].ToDoubleDef(0.0);
					physicalProps.ManningRoughness = fields[INP_CONDUIT_PROPERTIES.MANNING_ROUGHNESS.GetHashCode()].ToDoubleDef(0.0);
					// Absolute invert = node invert + column offset; for example, a node invert of
					// 100.0 with an offset of 0.5 gives 100.5.
					physicalProps.InletInvertElevation = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, inletNodeName).InvertElevation + fields[INP_CONDUIT_PROPERTIES.INLET_HEIGHT.GetHashCode()].ToDoubleDef(0.0);
					physicalProps.OutletInvertElevation = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, outletNodeName).InvertElevation + fields[INP_CONDUIT_PROPERTIES.OUTLET_HEIGHT.GetHashCode()].ToDoubleDef(0.0);
					CONVEYANCE_FLOW_PROPERTIES flowProps = link.FlowProps;
					flowProps.IntialFlow = fields[INP_CONDUIT_PROPERTIES.INITIAL_FLOW.GetHashCode()].ToDoubleDef(0.0);
					flowProps.MaxFlow = fields[INP_CONDUIT_PROPERTIES.MAXIMUM_FLOW.GetHashCode()].ToDoubleDef(0.0);
					// The edited property values are assigned back through the setters so that the
					// link holds them.
					link.PhysicalProps = physicalProps;
					link.FlowProps = flowProps;
					CurrDoc.Links.Add(link);
				}
				// Inlet bypass links and divider diverted links name other links by label, so they
				// are resolved only here, after every link of this section has been added.
				if ((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIV_INL_PROPS] != null)
				{
					SetInletLinkHandle(CurrDoc, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIV_INL_PROPS]);
				}
				if ((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIVIDERS] != null)
				{
					SetDividerLinkHandle(CurrDoc, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIVIDERS]);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Column 0 names a node that is cast to Inlet. A bypass column of "*" leaves the inlet
		/// untouched. An unknown link label leaves ByPassLinkHandle unchanged, though the
		/// properties are still written back.
		/// </summary>
		private void SetInletLinkHandle(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			Inlet inlet = null;
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string nodeName = string.Empty;
			try
			{
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length <= 0)
					{
						continue;
					}
					nodeName = fields[0];
					inlet = (Inlet)CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName);
					INLET_PHYSICAL_PROPERTIES physicalProps = inlet.PhysicalProps;
					if (fields[INP_INLET_PROPERTIES.BYPASS_LINK.GetHashCode()] != "*")
					{
						if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, fields[INP_INLET_PROPERTIES.BYPASS_LINK.GetHashCode()]) != null)
						{
							physicalProps.ByPassLinkHandle = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, fields[INP_INLET_PROPERTIES.BYPASS_LINK.GetHashCode()]).EntityHandle;
						}
						inlet.PhysicalProps = physicalProps;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Column 0 names a node that is cast to FlowDiversion. Its DivertedLinkHandle is set only
		/// when the diverted-link column is not "*" and names an existing link.
		/// </summary>
		private void SetDividerLinkHandle(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			FlowDiversion flowDiversion = null;
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string nodeName = string.Empty;
			try
			{
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length <= 0)
					{
						continue;
					}
					nodeName = fields[0];
					flowDiversion = (FlowDiversion)CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeName);
					if (fields[INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK.GetHashCode()] != "*" && CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, fields[INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK.GetHashCode()]) != null)
					{
						flowDiversion.DivertedLinkHandle = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, fields[INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK.GetHashCode()]).EntityHandle;
					}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Fills in the entrance, exit and additional losses and the flap-gate flag of links
		/// already created by ImportConduits; lines naming an unknown link are skipped.
		/// </summary>
		private void ImportLosses(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
		{
			SSALink link = null;
			string[] separator = new string[1]
			{
				" "
			};
			string[] fields = null;
			string linkName = string.Empty;
			try
			{
				foreach (SECTION_PARAMETERS section in ListData)
				{
					fields = section.Line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length <= 0)
					{
						continue;
					}
					linkName = Convert.ToString(fields[INP_LOSSES_PROPERTIES.LABEL.GetHashCode()]);
					link = (SSALink)CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, linkName);
					if (link != null)
					{
						CONVEYANCE_FLOW_PROPERTIES flowProps = link.FlowProps;
						flowProps.EntranceLosses = fields[INP_LOSSES_PROPERTIES.INLET_LOSS.GetHashCode()].ToDoubleDef(0.0);
						flowProps.ExitLosses = fields[INP_LOSSES_PROPERTIES.OUTLET_LOSS.GetHashCode()].ToDoubleDef(0.0);
						flowProps.AdditionalLosses = fields[INP_LOSSES_PROPERTIES.AVERAGE_LOSS.GetHashCode()].ToDoubleDef(0.0);
						// The flap gate is on only for a case-insensitive YES; any other token
						// turns it off.
						link.IsFlapGate = ((fields[INP_LOSSES_PROPERTIES.FLAP_GATE.GetHashCode()].ToUpper() == "YES".ToUpper()) ? true : false);
						link.FlowProps = flowProps;
					}
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
