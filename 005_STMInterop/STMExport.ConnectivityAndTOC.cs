/*
 * Resolves how links and control nodes connect in the drainage network and reads inlet, junction,
 * energy-grade and time-of-concentration values for each link being exported. GetConnectedNode is
 * the base lookup: the other methods use it to reach a link's upstream or downstream node and then
 * inspect that node's links or inlet. Values start from the per-label defaults returned by
 * GetCurrentLinkDefVal and are replaced by data from the model where a matching inlet or subbasin
 * exists. The methods read the shared bypass link list, the link info list and the project
 * options. Each method writes a "begin" and an "end" line to m_STMLogWriter around its work.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
#region using directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UnitMapperLib;
#endregion
namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMExport
    {
        #region "Private Method"
        /// <summary>
        /// Finds the element that continues the flow path below a link or control node. It takes
        /// the downstream node of the element, then scans that node's connecting links in order and
        /// returns the first one that leaves from that node. A control node qualifies whenever its
        /// upstream node is that node. A plain link qualifies only when it is not in
        /// m_ByPassLinkList. The result is null for a null argument, when there is no downstream
        /// node, or when nothing leaves that node.
        /// </summary>
        private Entity GetDownstreamLink(Entity Link)
        {
            Entity DownstreamLink = null;
            m_STMLogWriter.WriteLine("GetDownstreamLink begin");
            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetDownstreamLink end");
                return DownstreamLink;
            }
            SSANode DwStreamNode = this.GetConnectedNode(Link, NodePOS.DOWN);
            if (DwStreamNode == null)
            {
                m_STMLogWriter.WriteLine("GetDownstreamLink end");
                return DownstreamLink;
            }
            // The upstream node of each candidate is compared by reference with the downstream
            // node, so the first element starting at this node wins. Links arriving at the node
            // are skipped.
            foreach (Entity ent in DwStreamNode.ConnectingLinks)
            {
                SSANode fromNode = this.GetConnectedNode(ent, NodePOS.UP);
                if (fromNode == null)
                    continue;

                // The control-node test runs before the Link cast and does not check the bypass
                // list, so a control node found first is returned even if a link listed later also
                // qualifies.
                if ((DwStreamNode == fromNode) && ent.EntityType == ENTITY_TYPE.CONTROL_NODE)
                {
                    DownstreamLink = ent;
                    break;
                }

                Link tLink = ent as Link;
                if (tLink != null)
                {
                    if ((DwStreamNode == fromNode) && !m_ByPassLinkList.Contains(tLink))
                    {
                        DownstreamLink = ent;
                        break;
                    }
                }
            }
            m_STMLogWriter.WriteLine("GetDownstreamLink end");
            return DownstreamLink;
        }


        /// <summary>
        /// Returns the link number of the element reached through the bypass of the inlet above
        /// this link, or 0 when there is no such element. The upstream node must be an inlet whose
        /// bypass handle is positive. That handle is matched against EntityHandle in
        /// m_ByPassLinkList. The method then moves to the bypass link's ToNode, picks the first
        /// non-bypass link or control node leaving it, and looks up its LinkNo in m_ListLinkInfo.
        /// </summary>
        private int GetDownstreamInletNum(Entity Link)
        {
            m_STMLogWriter.WriteLine("GetDownstreamInletNum begin");
            int iOut = 0;
            SSANode thisNode = this.GetConnectedNode(Link, NodePOS.UP);
            Inlet currenInlet = null;
            if (thisNode.NodeType == NODE_TYPE.INLET)
            {
                currenInlet = thisNode as Inlet;
                // A handle of zero or less means the inlet has no bypass, so the link gets 0.
                if (currenInlet.PhysicalProps.ByPassLinkHandle <= 0)
                {
                    m_STMLogWriter.WriteLine("GetDownstreamInletNum end");
                    return iOut;
                }
            }
            else
            {
                m_STMLogWriter.WriteLine("GetDownstreamInletNum end");
                return iOut;
            }

            // Only links already collected in m_ByPassLinkList can be matched. If the handle
            // points at a link that is not in that list, the method returns 0.
            Link ByPassLink = m_ByPassLinkList.FirstOrDefault(Lnk => Lnk.EntityHandle == currenInlet.PhysicalProps.ByPassLinkHandle);
            if (ByPassLink == null)
            {
                m_STMLogWriter.WriteLine("GetDownstreamInletNum end");
                return iOut;
            }

            // From here the search runs at the node where the bypass flow ends, not at the inlet.
            thisNode = ByPassLink.ToNode as SSANode;
            Entity DowStreamLink = null;
            ControlNode cNode = null;
            Link pLink = null;
            // Unlike GetDownstreamLink, this loop branches on EntityType first. Plain links must
            // start at the node and must not be bypass links. Control nodes only need to start at
            // the node. The first match in ConnectingLinks order is used.
            foreach (Entity ent in thisNode.ConnectingLinks)
            {
                if (ent.EntityType == ENTITY_TYPE.LINK)
                {
                    pLink = ent as Link;
                    if (pLink.FromNode == thisNode)
                    {
                        if (!m_ByPassLinkList.Contains(pLink))
                        {
                            DowStreamLink = pLink;
                            break;
                        }
                    }
                }
                else if (ent.EntityType == ENTITY_TYPE.CONTROL_NODE)
                {
                    cNode = ent as ControlNode;
                    if (cNode.FromNode == thisNode)
                    {
                        DowStreamLink = cNode;
                        break;
                    }
                }
            }

            if (DowStreamLink == null)
            {
                m_STMLogWriter.WriteLine("GetDownstreamInletNum end");
                return iOut;
            }

            // The match is by object reference to the entity, and the element's LinkNo becomes the
            // downstream inlet number.
            LinkInfo dLinkInfo = this.m_ListLinkInfo.FirstOrDefault(lInfo => lInfo.ObjLink == DowStreamLink);
            m_STMLogWriter.WriteLine("GetDownstreamInletNum end");
            return dLinkInfo.LinkNo;
        }

        /// <summary>
        /// Chooses the junction type code for a link. Culverts get the fixed code 6 before any
        /// default lookup happens. Other links start from the JuncType default of their label,
        /// where text that cannot be parsed gives 0. When the upstream node is an inlet, its
        /// manufacturer or inlet type then selects an INLETJUNCTYPE value that replaces the
        /// default. Any other inlet keeps the label default.
        /// </summary>
        private int GetJunctionType(Entity Link)
        {
            m_STMLogWriter.WriteLine("GetJunctionType begin");
            int iJuncType = 0;
            if (this.IsEntCulvert(Link))
                return 6;

            iJuncType = GetCurrentLinkDefVal(Link.Label).JuncType.ToIntDef(0);
            SSANode upNode = this.GetConnectedNode(Link, NodePOS.UP);
            if (upNode == null)
            {
                m_STMLogWriter.WriteLine("GetJunctionType end");
                return iJuncType;
            }

            if (upNode.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetJunctionType end");
                return iJuncType;
            }

            Inlet tInlet = upNode as Inlet;
            if (tInlet == null)
            {
                m_STMLogWriter.WriteLine("GetJunctionType end");
                return iJuncType;
            }

            // The manufacturer check comes first, so that manufacturer's inlets always map to BEND
            // whatever their inlet type. The remaining branches compare the type only, and
            // curb-opening and sump inlets share GUTTER.
            if (tInlet.Manufacturer == INLET_MANUFACTURE.NEENAH_FOUNDARY)
                iJuncType = (int)INLETJUNCTYPE.BEND;
            else if (tInlet.Type == INLET_TYPE.GRATE_RECTANGULAR)
                iJuncType = (int)INLETJUNCTYPE.SURFACE;
            else if (tInlet.Type == INLET_TYPE.SUMP || tInlet.Type == INLET_TYPE.CURB_OPENING)
                iJuncType = (int)INLETJUNCTYPE.GUTTER;
            else if (tInlet.Type == INLET_TYPE.COMBINATIONAL)
                iJuncType = (int)INLETJUNCTYPE.INLINE;
            else if (tInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                iJuncType = (int)INLETJUNCTYPE.SAG;

            m_STMLogWriter.WriteLine("GetJunctionType end");
            return iJuncType;
        }

        /// <summary>
        /// Appends the time-of-concentration block for a link to ObjString, using the method set in
        /// the project options. It writes 36 values, one per line, as three groups A, B and C of
        /// twelve fields each. Within a group the order is sheet flow (roughness, length, rainfall,
        /// slope), then shallow flow (length, slope, surface type), then channel flow (area, wetted
        /// perimeter, slope, roughness, length). Whatever reads this output depends on that fixed
        /// order, so fields must not be moved or added without changing the reader.
        /// </summary>
        private void WriteTOCData(Entity Link, StringBuilder ObjString)
        {
            m_STMLogWriter.WriteLine("WriteTOCData begin");
            SubTOCData tTOCData = GetTOCData(Link, ObjString, m_SSADoc.ProjectOptions.TimeofConc);
            ObjString.Append(tTOCData.SecASheetRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecASheetFlowLentgh);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecASheetRainfall);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecASheetSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAShalloFlowLength);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAShallowSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAShallowSurfaceType);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAChannelXSectionArea);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAChannelWetParameter);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAChannelSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAChannelRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecAChannelFowLength);
            ObjString.AppendLine();

            // Group B repeats the twelve fields of group A in the same order.
            ObjString.Append(tTOCData.SecBSheetRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBSheetFlowLentgh);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBSheetRainfall);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBSheetSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBShalloFlowLength);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBShallowSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBShallowSurfaceType);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBChannelXSectionArea);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBChannelWetParameter);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBChannelSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBChannelRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecBChannelFowLength);
            ObjString.AppendLine();

            // Group C closes the block. The final AppendLine leaves the builder at the start of a
            // new line for whatever is written next.
            ObjString.Append(tTOCData.SecCSheetRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCSheetFlowLentgh);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCSheetRainfall);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCSheetSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCShalloFlowLength);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCShallowSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCShallowSurfaceType);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCChannelXSectionArea);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCChannelWetParameter);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCChannelSlope);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCChannelRoughness);
            ObjString.AppendLine();
            ObjString.Append(tTOCData.SecCChannelFowLength);
            ObjString.AppendLine();
            m_STMLogWriter.WriteLine("WriteTOCData end");
        }


        /// <summary>
        /// Builds the time-of-concentration values for a link. The label defaults from
        /// GetCurrentLinkDefVal are the result unless the first subbasin that GetSubbasin returns
        /// for the link has a computed time of concentration. With KIRPICH, only the section A
        /// shallow length and slope are replaced, by the subarea's equivalent width and average
        /// slope. With TR55, all 36 fields come from the subbasin's three sheet, shallow and
        /// channel flow paths. Any other method keeps the defaults.
        /// </summary>
        private SubTOCData GetTOCData(Entity Link, StringBuilder ObjString, TOC_METHOD TOCMethod)
        {
            UnitLookupClass tUnitLookUp = new UnitLookupClass();
            m_STMLogWriter.WriteLine("GetTOCData begin");
            SubTOCData SubTOCInfo = new SubTOCData();
            SubTOCInfo.InitDefault();
            SubTOCInfo = this.GetCurrentLinkDefVal(Link.Label).TOCData;
            IEnumerable<Subbasin> SubbasinChunk = GetSubbasin(Link);
            // With no subbasin draining to the link, the label defaults are returned unchanged.
            if (SubbasinChunk.Count() <= 0)
            {
                m_STMLogWriter.WriteLine("GetTOCData end");
                return SubTOCInfo;
            }

            Subbasin tSubbasin = SubbasinChunk.ElementAtOrDefault(0);
            if (tSubbasin == null)
            {
                m_STMLogWriter.WriteLine("GetTOCData end");
                return SubTOCInfo;
            }

            // A user-defined time of concentration leaves no flow-path data to export, so the
            // defaults stay in place.
            if (tSubbasin.IsUserDefinedTOC)
            {
                m_STMLogWriter.WriteLine("GetTOCData end");
                return SubTOCInfo;
            }

            if (TOCMethod == TOC_METHOD.KIRPICH)
            {
                SubTOCInfo.SecAShalloFlowLength = tSubbasin.SubArea.EquivalentWidth;
                SubTOCInfo.SecAShallowSlope = tSubbasin.SubArea.AverageSlope;
            }
            else if (TOCMethod == TOC_METHOD.TR55)
            {
                SubTOCInfo.SecAChannelFowLength = tSubbasin.SCSTR55toc.ChannelFlowpathA.FlowLength;
                SubTOCInfo.SecAChannelRoughness = tSubbasin.SCSTR55toc.ChannelFlowpathA.ManningsRoughness;
                SubTOCInfo.SecAChannelSlope = tSubbasin.SCSTR55toc.ChannelFlowpathA.ChannelSlope;
                SubTOCInfo.SecAChannelWetParameter = tSubbasin.SCSTR55toc.ChannelFlowpathA.WettedPerimeter;
                SubTOCInfo.SecAChannelXSectionArea = tSubbasin.SCSTR55toc.ChannelFlowpathA.XSectionArea;
                SubTOCInfo.SecAShalloFlowLength = tSubbasin.SCSTR55toc.ShallowFlowpathA.FlowLength;
                SubTOCInfo.SecAShallowSlope = tSubbasin.SCSTR55toc.ShallowFlowpathA.Slope;
                // The surface type is written as its string value wrapped in double quotes, so a
                // name that contains spaces stays one field in the output. Sections B and C below
                // do the same.
                SubTOCInfo.SecAShallowSurfaceType = "\"" + StringEnum.GetStringValue(tSubbasin.SCSTR55toc.ShallowFlowpathA.SurfaceType) + "\"";
                SubTOCInfo.SecASheetFlowLentgh = tSubbasin.SCSTR55toc.SheetFlowpathA.FlowLength;
                SubTOCInfo.SecASheetRainfall = tSubbasin.SCSTR55toc.SheetFlowpathA.RainfallIntensity;
                SubTOCInfo.SecASheetRoughness = tSubbasin.SCSTR55toc.SheetFlowpathA.ManningsRoughness;
                SubTOCInfo.SecASheetSlope = tSubbasin.SCSTR55toc.SheetFlowpathA.Slope;

                SubTOCInfo.SecBChannelFowLength = tSubbasin.SCSTR55toc.ChannelFlowpathB.FlowLength;
                SubTOCInfo.SecBChannelRoughness = tSubbasin.SCSTR55toc.ChannelFlowpathB.ManningsRoughness;
                SubTOCInfo.SecBChannelSlope = tSubbasin.SCSTR55toc.ChannelFlowpathB.ChannelSlope;
                SubTOCInfo.SecBChannelWetParameter = tSubbasin.SCSTR55toc.ChannelFlowpathB.WettedPerimeter;
                SubTOCInfo.SecBChannelXSectionArea = tSubbasin.SCSTR55toc.ChannelFlowpathB.XSectionArea;
                SubTOCInfo.SecBShalloFlowLength = tSubbasin.SCSTR55toc.ShallowFlowpathB.FlowLength;
                SubTOCInfo.SecBShallowSlope = tSubbasin.SCSTR55toc.ShallowFlowpathB.Slope;
                SubTOCInfo.SecBShallowSurfaceType = "\"" + StringEnum.GetStringValue(tSubbasin.SCSTR55toc.ShallowFlowpathB.SurfaceType) + "\"";
                SubTOCInfo.SecBSheetFlowLentgh = tSubbasin.SCSTR55toc.SheetFlowpathB.FlowLength;
                SubTOCInfo.SecBSheetRainfall = tSubbasin.SCSTR55toc.SheetFlowpathB.RainfallIntensity;
                SubTOCInfo.SecBSheetRoughness = tSubbasin.SCSTR55toc.SheetFlowpathB.ManningsRoughness;
                SubTOCInfo.SecBSheetSlope = tSubbasin.SCSTR55toc.SheetFlowpathB.Slope;

                SubTOCInfo.SecCChannelFowLength = tSubbasin.SCSTR55toc.ChannelFlowpathC.FlowLength;
                SubTOCInfo.SecCChannelRoughness = tSubbasin.SCSTR55toc.ChannelFlowpathC.ManningsRoughness;
                SubTOCInfo.SecCChannelSlope = tSubbasin.SCSTR55toc.ChannelFlowpathC.ChannelSlope;
                SubTOCInfo.SecCChannelWetParameter = tSubbasin.SCSTR55toc.ChannelFlowpathC.WettedPerimeter;
                SubTOCInfo.SecCChannelXSectionArea = tSubbasin.SCSTR55toc.ChannelFlowpathC.XSectionArea;
                SubTOCInfo.SecCShalloFlowLength = tSubbasin.SCSTR55toc.ShallowFlowpathC.FlowLength;
                SubTOCInfo.SecCShallowSlope = tSubbasin.SCSTR55toc.ShallowFlowpathC.Slope;
                SubTOCInfo.SecCShallowSurfaceType = "\"" + StringEnum.GetStringValue(tSubbasin.SCSTR55toc.ShallowFlowpathC.SurfaceType) + "\"";
                SubTOCInfo.SecCSheetFlowLentgh = tSubbasin.SCSTR55toc.SheetFlowpathC.FlowLength;
                SubTOCInfo.SecCSheetRainfall = tSubbasin.SCSTR55toc.SheetFlowpathC.RainfallIntensity;
                SubTOCInfo.SecCSheetRoughness = tSubbasin.SCSTR55toc.SheetFlowpathC.ManningsRoughness;
                SubTOCInfo.SecCSheetSlope = tSubbasin.SCSTR55toc.SheetFlowpathC.Slope;
            }
            m_STMLogWriter.WriteLine("GetTOCData end");
            return SubTOCInfo;
        }

        /// <summary>
        /// Computes the energy grade line at one end of a link as the hydraulic grade line there
        /// plus the velocity head v²/(2g). Gravity is 9.8 in metric projects and 32.2 otherwise,
        /// which matches m/s² and ft/s². The same link velocity is used at both ends, so only the
        /// HGL term differs between them. Example: HGL 100.0 ft with v = 4 ft/s gives 16 / 64.4 ≈
        /// 0.248, so the EGL is about 100.248 ft.
        /// </summary>
        private double GetEGL(Entity Link, NodePOS POS)
        {
            m_STMLogWriter.WriteLine("GetEGL begin");
            double EGL = 0.00;
            double gravity;
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
                gravity = 9.8;
            else
                gravity = 32.2;

            if (POS == NodePOS.UP)
                EGL = this.GetHGL(Link, NodePOS.UP) + (Math.Pow(GetVelocity(Link), 2) / (2.00 * gravity));
            else
                EGL = this.GetHGL(Link, NodePOS.DOWN) + (Math.Pow(GetVelocity(Link), 2) / (2.00 * gravity));
            m_STMLogWriter.WriteLine("GetEGL end");
            return EGL;
        }

        /// <summary>
        /// Returns true only for an entity of type LINK that casts to SSALink and whose conveyance
        /// type is CULVERT. Null entities, control nodes and other entity types return false.
        /// </summary>
        private bool IsEntCulvert(Entity Link)
        {
            if (Link == null)
            {
                m_STMLogWriter.WriteLine("IsEntCulvert end");
                return false;
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSALink SSALnk = Link as SSALink;
                if (SSALnk == null)
                {
                    m_STMLogWriter.WriteLine("IsEntCulvert end");
                    return false;
                }
                if (SSALnk.Type == CONVEYANCE_TYPE.CULVERT)
                {
                    m_STMLogWriter.WriteLine("IsEntCulvert end");
                    return true;
                }
                else
                {
                    m_STMLogWriter.WriteLine("IsEntCulvert end");
                    return false;
                }
            }
            else
            {
                m_STMLogWriter.WriteLine("IsEntCulvert end");
                return false;
            }
        }

        /// <summary>
        /// Returns the upstream (UP) or downstream node of a link or control node, using FromNode
        /// or ToNode. Plain links are read through SSALink and control nodes through ControlNode.
        /// Any other entity type, a null entity, a failed cast, or an endpoint that is not an
        /// SSANode gives null, so every caller has to check the result.
        /// </summary>
        private SSANode GetConnectedNode(Entity Link, NodePOS POS)
        {
            m_STMLogWriter.WriteLine("GetConnectedNode begin");
            ControlNode cNode = null;
            SSANode ConnectingNode = null;
            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetConnectedNode end");
                return ConnectingNode;

            }
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSALink SSALnk = Link as SSALink;
                if (SSALnk == null)
                {
                    m_STMLogWriter.WriteLine("GetConnectedNode end");
                    return ConnectingNode;
                }
                if (POS == NodePOS.UP)
                    ConnectingNode = SSALnk.FromNode as SSANode;
                else
                    ConnectingNode = SSALnk.ToNode as SSANode;
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
                cNode = Link as ControlNode;
                if (cNode == null)
                {
                    m_STMLogWriter.WriteLine("GetConnectedNode end");
                    return ConnectingNode;
                }
                if (POS == NodePOS.UP)
                    ConnectingNode = cNode.FromNode as SSANode;
                else
                    ConnectingNode = cNode.ToNode as SSANode;
            }
            m_STMLogWriter.WriteLine("GetConnectedNode end");
            return ConnectingNode;
        }

        /// <summary>
        /// Returns the curb opening length for a link's upstream inlet. It starts from the
        /// InletLength default of the link's label, where text that cannot be parsed gives 0. For
        /// three of the listed manufacturers, the curb opening length is read from the inlet
        /// specification. Only a value read that way reaches the end of the method and is
        /// multiplied by the unit factor. Every earlier return, including the remaining listed
        /// manufacturers, hands back the label default as it is.
        /// </summary>
        private double GetInletLength(Entity Link)
        {
            double dRetVal = GetCurrentLinkDefVal(Link.Label).InletLength.ToDoubleDef(0.00);
            UnitLookupClass tUnitLookUp = new UnitLookupClass();
            m_STMLogWriter.WriteLine("GetInletLength begin");
            double tFactor;
            // In metric projects the factor comes from the unit lookup. Otherwise it is 1, so
            // values in US units pass through unchanged.
            if (this.m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
                tFactor = tUnitLookUp.get_ConversionFactor((short)7, (short)2, (short)5);
            else
                tFactor = 1.00f;

            try
            {
                SSANode tNode = GetConnectedNode(Link, NodePOS.UP);
                if (tNode == null)
                {
                    m_STMLogWriter.WriteLine("GetInletLength end");
                    return dRetVal;
                }
                if (tNode.NodeType != NODE_TYPE.INLET)
                {
                    m_STMLogWriter.WriteLine("GetInletLength end");
                    return dRetVal;
                }
                Inlet tInlet = tNode as Inlet;
                if (tInlet == null)
                {
                    m_STMLogWriter.WriteLine("GetInletLength end");
                    return dRetVal;
                }
                // A manufacturer with no case here falls out of the switch and returns the label
                // default multiplied by the factor.
                switch (tInlet.Manufacturer)
                {
                    case INLET_MANUFACTURE.CALTRANS:
                        // The specification object must match the manufacturer's class. If the
                        // cast fails, the unscaled default is returned. The other two reading
                        // cases below follow the same rule.
                        CaltransInlet tCaltransInlet = tInlet.InletSpecification as CaltransInlet;
                        if (tCaltransInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetInletLength end");
                            return dRetVal;
                        }
                        dRetVal = tCaltransInlet.CurbProps.OpeningLength;
                        break;
                    case INLET_MANUFACTURE.FDOT:
                        FDOTInlet tFDOTInlet = tInlet.InletSpecification as FDOTInlet;
                        if (tFDOTInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetInletLength end");
                            return dRetVal;
                        }
                        dRetVal = tFDOTInlet.CurbProps.OpeningLength;
                        break;
                    case INLET_MANUFACTURE.FHWA_HEC_22:
                        FHWAGenericInlet tFHWAGenInlet = tInlet.InletSpecification as FHWAGenericInlet;
                        if (tFHWAGenInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetInletLength end");
                            return dRetVal;
                        }
                        dRetVal = tFHWAGenInlet.CurbProps.OpeningLength;
                        break;
                    case INLET_MANUFACTURE.KRISTAR:
                        m_STMLogWriter.WriteLine("GetInletLength end");
                        return dRetVal;
                    case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                        m_STMLogWriter.WriteLine("GetInletLength end");
                        return dRetVal;
                    case INLET_MANUFACTURE.NYSDOT_INLET:
                        m_STMLogWriter.WriteLine("GetInletLength end");
                        return dRetVal;
                    case INLET_MANUFACTURE.VDOT:
                        m_STMLogWriter.WriteLine("GetInletLength end");
                        return dRetVal;
                }
            }
            catch
            {
                throw;
            }
            m_STMLogWriter.WriteLine("GetInletLength end");
            return dRetVal * tFactor;
        }

        /// <summary>
        /// Returns the grate width for a link's upstream inlet. It uses the same default, unit
        /// factor and early-return rules as GetInletLength. Four of the listed manufacturers read
        /// the width from their inlet specification. For one of them, the value is taken from a
        /// property on the specification itself rather than from its grate properties.
        /// </summary>
        private double GetGrateWidth(Entity Link)
        {
            double dRetVal = GetCurrentLinkDefVal(Link.Label).GrateWidth.ToDoubleDef(0.00);
            UnitLookupClass tUnitLookUp = new UnitLookupClass();
            m_STMLogWriter.WriteLine("GetGrateWidth begin");
            double tFactor;
            if (this.m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
                tFactor = tUnitLookUp.get_ConversionFactor((short)7, (short)2, (short)5);
            else
                tFactor = 1.00f;

            try
            {
                SSANode tNode = GetConnectedNode(Link, NodePOS.UP);
                if (tNode == null)
                {
                    m_STMLogWriter.WriteLine("GetGrateWidth end");
                    return dRetVal;
                }
                if (tNode.NodeType != NODE_TYPE.INLET)
                {
                    m_STMLogWriter.WriteLine("GetGrateWidth end");
                    return dRetVal;
                }
                Inlet tInlet = tNode as Inlet;
                if (tInlet == null)
                {
                    m_STMLogWriter.WriteLine("GetGrateWidth end");
                    return dRetVal;
                }
                switch (tInlet.Manufacturer)
                {
                    case INLET_MANUFACTURE.CALTRANS:
                        CaltransInlet tCaltransInlet = tInlet.InletSpecification as CaltransInlet;
                        if (tCaltransInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetGrateWidth end");
                            return dRetVal;
                        }
                        dRetVal = tCaltransInlet.GrateProps.GrateWidthDia;
                        break;
                    case INLET_MANUFACTURE.FHWA_HEC_22:
                        FHWAGenericInlet tFHWAGenInlet = tInlet.InletSpecification as FHWAGenericInlet;
                        if (tFHWAGenInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetGrateWidth end");
                            return dRetVal;
                        }
                        // For a circular grate the stored value is a diameter. It is turned into
                        // πd/4, because the square root of a square returns that positive value
                        // unchanged. Example: d = 2.0 gives π·2/4 ≈ 1.571. Other inlet types of
                        // this manufacturer use the stored width as it is.
                        if (tInlet.Type == INLET_TYPE.GRATE_CIRCULAR)
                        {
                            dRetVal = Math.Sqrt(Math.Pow((Math.PI * tFHWAGenInlet.GrateProps.GrateWidthDia) / 4, 2));
                        }
                        else
                        {
                            dRetVal = tFHWAGenInlet.GrateProps.GrateWidthDia;
                        }
                        break;
                    case INLET_MANUFACTURE.KRISTAR:
                        m_STMLogWriter.WriteLine("GetGrateWidth end");
                        return dRetVal;
                    case INLET_MANUFACTURE.NYSDOT_INLET:
                        m_STMLogWriter.WriteLine("GetGrateWidth end");
                        return dRetVal;
                    case INLET_MANUFACTURE.VDOT:
                        m_STMLogWriter.WriteLine("GetGrateWidth end");
                        return dRetVal;
                    case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                        NeenahInlet tNeenahInlet = tInlet.InletSpecification as NeenahInlet;
                        if (tNeenahInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetGrateWidth end");
                            return dRetVal;
                        }
                        dRetVal = tNeenahInlet.GrateProps.GrateWidthDia;
                        break;
                    case INLET_MANUFACTURE.FDOT:
                        FDOTInlet tFDOTInlet = tInlet.InletSpecification as FDOTInlet;
                        if (tFDOTInlet == null)
                        {
                            m_STMLogWriter.WriteLine("GetGrateLength end");
                            return dRetVal;
                        }
                        dRetVal = tFDOTInlet.GrateWidth;
                        break;
                }
            }
            catch
            {
                throw;
            }
            // Only widths read from a specification get here, so only they are multiplied by the
            // unit factor.
            m_STMLogWriter.WriteLine("GetGrateWidth end");
            return dRetVal * tFactor;
        }

        #endregion "Private Method"
    }
}
