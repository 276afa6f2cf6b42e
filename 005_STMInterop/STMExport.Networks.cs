/*
 * Writes a stormwater network model as quoted, comma-separated text lines: first a project header
 * of "label",value pairs, then the links grouped by network. GetByPassLinkHandles gathers the
 * bypass links of on-sag inlets, and GetOutfallNodes uses them to find nodes that no link or
 * control node leaves from. CreateNetworkList walks upstream from a starting link and fills one
 * list per network. Along the way it marks visited entities in m_CheckedLinkList and passes
 * network names from m_ExistingNetworks into m_NetworkInfoOutfall through AddNetworkInfo.
 * ExportLinkData then pairs each network list with an outfall by position and writes a name line
 * followed by its links. Every method logs begin and end lines, so m_STMLogWriter must be open
 * before any of them runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    [ProgId("SOLLETRO.STM.Export")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class STMExport
    {
        private const string CONST_NETWORKNAME = "Network Name = ";
        /// <summary>
        /// Holds the closing quote, the field comma and the opening quote of the second field, so a
        /// storage outfall's name is written as a separate field with a "Network-" prefix.
        /// </summary>
        private const string CONST_NETWORK = "\",\"Network-";
        private const string CONST_STORMANDSANITARYSTANDALONE2012 = @"""Storm Sewers for AutoCAD Civil 3D 2012""";
        private const string CONST_STORMSEWERSFORAUTOCADCIVIL3D2012 = "\"Storm Sewers for AutoCAD Civil 3D 2012\"";
        private const string CONST_PROJECTNAME = "Project Name = ";
        const string STR_CURBOPENING = "Curb Opening = ";
        const string STR_USINGHDS5METHOD = "Using HDS-5 Method? = ";
        const string STR_CORRECTFOREGLDISCREPANCY = "Correct for EGL discrepancy = ";
        const string STR_CHECKFORINLETCONTROL = "Check for Inlet Control? = ";
        const string STR_MINIMUMTCUSEDTOCALCINTENSITY = "Minimum Tc used to calc Intensity";
        const string STR_SUPRESSPIPETRAVELTIME = "Supress Pipe Travel Time = ";
        const string STR_AUTOCOMPUTEJUNCTLOSSCOEFF = "Auto Compute Junct. Loss Coeff. = ";
        const string STR_USEINLETCAPTUREDFLOWSINSYSTEM = "Use Inlet Captured Flows in System = ";
        const string STR_ACCUMULATEKNOWNQS = "Accumulate Known Qs = ";
        const string STR_MINSTARTINGDEPTH = "Min. Starting Depth = ";
        const string STR_COMPOSITEC3 = "Composite C3 = ";
        const string STR_COMPOSITEC2 = "Composite C2 = ";
        /// <summary>
        /// Starts with its own opening quote, so the format string that uses it supplies only the
        /// closing quote and comma.
        /// </summary>
        const string STR_COMPOSITEC1 = "\"Composite C1 = ";
        /// <summary>
        /// Already holds the closing quote, the comma and the {0} placeholder, so WriteProjectData
        /// adds only the opening quote before formatting it.
        /// </summary>
        const string STR_GRATEDESIGNDEPTH = "Grate Design Depth = \",{0}";
        const string STR_NVALUEOFINLETS = "N-Value of Inlets = ";
        const string STR_ALLOWSMALLERDOWNSTREAMPIPESIZES = "Allow smaller downstream pipe sizes = ";
        const string STR_DESIGNALIGNMENT = "Design Alignment = ";
        const string STR_OMIT33INCHPIPES = "Omit 33-inch pipes = ";
        const string STR_OMIT27INCHPIPES = "Omit 27-inch pipes = ";
        const string STR_OMIT21INCHPIPES = "Omit 21-inch pipes = ";
        const string STR_DEFAULTPIPENVALUE = "Default Pipe n-value = ";
        const string STR_MAXPIPESIZE = "Max Pipe Size = ";
        const string STR_MINPIPESIZE = "Min Pipe Size = ";
        const string STR_MAXSLOPE = "Max Slope = ";
        const string STR_MINSLOPE = "Min Slope = ";
        const string STR_DESIGNVEL = "Design Vel = ";
        const string STR_ZEROMINCOVERATOUTFALLS = "Zero Min Cover at outfalls = ";
        const string STR_MINCOVER = "Min Cover = ";
        const string STR_RETURNPERIODINDEX = "Return Period Index = ";
        const string STR_STARTINGHGL = "Starting HGL = ";
        const string STR_TOTALNOLINES = "Total No. Lines = ";
        const string STR_SIUNITS = "SI Units? = ";
        /// <summary>
        /// Boolean tokens written as unquoted values, used here only for the SI units flag.
        /// </summary>
        const string STR_FALSE = "#FALSE#";
        const string STR_TRUE = "#TRUE#";
        const string STR_LINEDATA = "LINE DATA =============================";
        const string CONST_FILENAME = "  Filename : ";
        const string CONST_EMPTYSTRING = "  ";
        const string CONST_NODESECTION = "  Node Section";
        /// <summary>
        /// Format string with a {0} placeholder for the orifice label.
        /// </summary>
        const string CONST_ORIFICE_EXPORTED_AS_LINE_WITH_CIRCULAR_LINK = "  \"Orifice\" {0} exported as Line with \"Circular Link\".";

        /// <summary>
        /// Source of most header values written by WriteProjectData; it must be set before that
        /// method runs.
        /// </summary>
        private ProjectData m_CurrProjectData;
        private List<LinkData> m_CurrLinkDataList;
        /// <summary>
        /// Bypass links of on-sag inlets; GetOutfallNodes reads it, so it must be assigned before
        /// that call.
        /// </summary>
        private List<Link> m_ByPassLinkList; 
        private XMLMapping.XMLMapping XMLMap;
        private Dictionary<Int32, BDE_VALUES> UpdatedBDEData;
        private Dictionary<Int32, POLY_VALUES> UpdatedPolyData;
        private Dictionary<Int32, List<double>> UpdatedIDFData; 

        /// <summary>
        /// Log sink written with begin and end markers by every method here.
        /// </summary>
        private StreamWriter m_STMLogWriter;
        private Boolean m_IsCivilMappingFileFound;

        /// <summary>
        /// Starts from every node and removes each node that some link or control node leaves from,
        /// so the result holds only terminal nodes. For example, with links J1→O and J2→J1, only O
        /// is left.
        /// </summary>
        private List<Node> GetOutfallNodes()
        {
            m_STMLogWriter.WriteLine("GetOutfallNodes begin");

            List<Node> ListOfOutfallNodes = new List<Node>(m_SSADoc.Nodes);
            foreach (var link in m_SSADoc.Links)
            {
                if (ListOfOutfallNodes.Contains(link.FromNode))
                {
                    ListOfOutfallNodes.Remove(link.FromNode);
                }
                // The downstream end of a bypass link is removed whatever its own outgoing links
                // are, so an inlet fed only by a bypass is not reported as an outfall. Remove does
                // nothing if the node is already gone.
                if(m_ByPassLinkList.Contains(link))
                {
                    ListOfOutfallNodes.Remove(link.ToNode);
                }
            }
            foreach (var link in m_SSADoc.ControlNodes)
            {
                if (ListOfOutfallNodes.Contains(link.FromNode))
                {
                    ListOfOutfallNodes.Remove(link.FromNode);
                }
            }
            m_STMLogWriter.WriteLine("GetOutfallNodes end");
            return ListOfOutfallNodes;
        }
        /// <summary>
        /// Returns null, not an empty list, when the document gives no inlet collection. Only
        /// inlets located on sag with a positive bypass handle count. A handle that resolves to no
        /// link is skipped.
        /// </summary>
        private List<Link> GetByPassLinkHandles()
        {
            List<Link> ByPassLinkList = new List<Link>();

            m_STMLogWriter.WriteLine("GetByPassLinkHandles begin");

            Nodes nodes = m_SSADoc.GetNodes(NODE_TYPE.INLET);
            if (null == nodes)
            {
                m_STMLogWriter.WriteLine("GetByPassLinkHandles end");
                return null;
            }

            foreach (Inlet node in nodes)
            {
                if (INLET_LOCATION.ON_SAG == node.Location && node.PhysicalProps.ByPassLinkHandle > 0)
                {
                    Link link = m_SSADoc.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, node.PhysicalProps.ByPassLinkHandle);
                    if (null != link)
                    {
                        ByPassLinkList.Add(link);
                    }
                }
            }

            m_STMLogWriter.WriteLine("GetByPassLinkHandles end");

            return ByPassLinkList;
        }
        /// <summary>
        /// Reports whether the entity is already in any network list built so far.
        /// CreateNetworkList uses this so that a link is never placed in two networks.
        /// </summary>
        private bool CheckDuplicateLink(Entity Link)
        {
            m_STMLogWriter.WriteLine("CheckDuplicateLink begin");

            foreach (var list in m_NetworkLinkList)
            {
                if (list.Contains(Link))
                {
                    m_STMLogWriter.WriteLine("CheckDuplicateLink end");
                    return true;
                }
            }

            m_STMLogWriter.WriteLine("CheckDuplicateLink end");
            return false;
        }
        /// <summary>
        /// For the first network list that contains the entity, looks for an existing network whose
        /// LinkID matches the label of any entity in that list, compared after ReplaceAlt255. On a
        /// match, it records that network against the given outfall, with non-breaking spaces (char
        /// 160) in the ID turned into plain spaces. It adds nothing when no network matches.
        /// </summary>
        private void AddNetworkInfo(Entity Link, string OutfallID)
        {
            // Starts as a default value, so its Network stays null unless a candidate matches.
            NetworkInfo currNwrkInfo = new NetworkInfo();
            try
            {
                foreach (var EntityList in m_NetworkLinkList)
                {
                    if (EntityList.Contains(Link))
                    {
                        foreach (var item in m_ExistingNetworks)
                        {
                            NetworkInfo candidate = item;
                            Entity currLink = EntityList.FirstOrDefault(Ent => Ent.Label.ReplaceAlt255() == candidate.LinkID);
                            if (null != currLink)
                            {
                                currNwrkInfo = candidate;
                                break;
                            }
                        }
                        if (null != currNwrkInfo.Network)
                        {
                            OutfallNetWorkInfo netWorkInfo = new OutfallNetWorkInfo();
                            netWorkInfo.OutfallID = OutfallID.Replace(System.Convert.ToChar(160), ' ');
                            netWorkInfo.Network = currNwrkInfo.Network;
                            m_NetworkInfoOutfall.Add(netWorkInfo);
                        }
                        // Stops after the first list that contains the entity, even when no
                        // network was found for it.
                        break;
                    }
                }
            }
            catch
            {
                // Rethrows unchanged, keeping the original stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// Depth-first walk upstream. From the entity's upstream node, it follows each link or
        /// control node that flows into that node and adds the entity only after its upstream
        /// branch is done. The list therefore ends with the most downstream entity. For example,
        /// with L2: J2→J1, L3: J3→J1 and L1: J1→O, a call on L1 with J1 gives [L2, L3, L1], though
        /// the order of L2 and L3 follows ConnectingLinks.
        /// </summary>
        private void CreateNetworkList(Entity Link, Node FromNode, List<Entity> List, List<Link> ByPassLinks, String OutfallID)
        {
            m_STMLogWriter.WriteLine("CreateNetworkList begin");
            // Returns at once if another network or this list already holds the entity, which
            // stops repeat visits and cycles.
            if (CheckDuplicateLink(Link) || List.Contains(Link))
            {
                m_STMLogWriter.WriteLine("CreateNetworkList end");
                return;
            }
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                Link tempLink = (Link)Link;
                if (tempLink == null)
                {
                    m_STMLogWriter.WriteLine("CreateNetworkList end");
                    return;
                }
                if (tempLink.FromNode != null)
                {
                    ArrayList ConnectingLinks = tempLink.FromNode.ConnectingLinks;
                    if (ConnectingLinks != null)
                    {
                        foreach (Object Obj in ConnectingLinks)
                        {
                            Entity entity = (Entity)Obj;
                            if (entity.EntityType == ENTITY_TYPE.LINK)
                            {
                                Link currLink = (Link)entity;
                                // Skips the entity itself and every link that leaves the same
                                // node, since those are outgoing, not upstream. It also skips
                                // links already marked as checked. What is left flows into
                                // FromNode.
                                if (!(Link == currLink || currLink.FromNode == FromNode || m_CheckedLinkList.Contains(currLink)))
                                {
                                    // Bypass links are not followed, so the area beyond a bypass
                                    // is kept out of this network.
                                    if (ByPassLinks != null && true == ByPassLinks.Contains(currLink))
                                    {
                                        continue;
                                    }
                                    if (false == List.Contains(currLink))
                                    {
                                        // Marked before recursing, so a loop back to this link
                                        // goes to the else branch instead of recursing again.
                                        m_CheckedLinkList.Add(currLink);
                                        CreateNetworkList(currLink, currLink.FromNode, List, ByPassLinks, OutfallID);
                                    }
                                }
                                else if (m_CheckedLinkList.Contains(currLink))
                                {
                                    AddNetworkInfo(currLink, OutfallID);
                                }
                            }
                            else if (entity.EntityType == ENTITY_TYPE.CONTROL_NODE)
                            {
                                ControlNode ctrNode = (ControlNode)entity;
                                if (!(Link == ctrNode || ctrNode.FromNode == FromNode || m_CheckedLinkList.Contains(ctrNode)))
                                {
                                    if (false == List.Contains(ctrNode))
                                    {
                                        m_CheckedLinkList.Add(ctrNode);
                                        CreateNetworkList(ctrNode, ctrNode.FromNode, List, ByPassLinks, OutfallID);
                                    }
                                }
                                else if (m_CheckedLinkList.Contains(ctrNode))
                                {
                                    AddNetworkInfo(ctrNode, OutfallID);
                                }
                            }
                        }
                    }
                }
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
                ControlNode controlNode = (ControlNode)Link;
                if (controlNode == null)
                {
                    m_STMLogWriter.WriteLine("CreateNetworkList end");
                    return;
                }
                if (controlNode.FromNode != null)
                {
                    ArrayList ConnectingLinks = controlNode.FromNode.ConnectingLinks;
                    if (ConnectingLinks != null)
                    {
                        foreach (Object Obj in ConnectingLinks)
                        {
                            Entity entity = (Entity)Obj;
                            if (entity.EntityType == ENTITY_TYPE.LINK)
                            {
                                Link currLink = (Link)entity;
                                if (!(Link == currLink || currLink.FromNode == FromNode || m_CheckedLinkList.Contains(currLink)))
                                {
                                    if (ByPassLinks != null && true == ByPassLinks.Contains(currLink))
                                    {
                                        continue;
                                    }
                                    // Unlike the link branch, the current list is not checked
                                    // here. The duplicate check at the top of the recursive call
                                    // returns early instead.
                                    m_CheckedLinkList.Add(currLink);
                                    CreateNetworkList(currLink, currLink.FromNode, List, ByPassLinks, OutfallID);
                                }
                                else if (m_CheckedLinkList.Contains(currLink))
                                {
                                    AddNetworkInfo(currLink, OutfallID);
                                }
                            }
                            else if (entity.EntityType == ENTITY_TYPE.CONTROL_NODE)
                            {
                                ControlNode ctrNode = (ControlNode)entity;
                                if (!(controlNode == ctrNode || ctrNode.FromNode == FromNode || m_CheckedLinkList.Contains(ctrNode)))
                                {
                                    m_CheckedLinkList.Add(ctrNode);
                                    CreateNetworkList(ctrNode, ctrNode.FromNode, List, ByPassLinks, OutfallID);
                                }
                                else if (m_CheckedLinkList.Contains(ctrNode))
                                {
                                    AddNetworkInfo(ctrNode, OutfallID);
                                }
                            }
                        }
                    }
                }
            }
            // Post-order add: every upstream entity reached from here is already in the list.
            List.Add(Link);
            m_STMLogWriter.WriteLine("CreateNetworkList end");
        }
        /// <summary>
        /// Returns the links connected to the node, or null for a null node.
        /// </summary>
        private ArrayList GetFromNode(Node Node)
        {
            m_STMLogWriter.WriteLine("GetFromNode begin");

            if (null == Node)
            {
                m_STMLogWriter.WriteLine("GetFromNode end");
                return null;
            }

            m_STMLogWriter.WriteLine("GetFromNode end");
            return Node.ConnectingLinks;
        }
        /// <summary>
        /// Builds the whole header in a StringBuilder and writes it in one call, so nothing reaches
        /// the stream if reading a project value throws partway. Each line has the form "Label =
        /// ",value, and string values are quoted with any embedded quotes removed so the field
        /// quoting stays intact. The block ends with the LINE DATA marker, and WriteLine supplies
        /// its line ending.
        /// </summary>
        private void WriteProjectData(StreamWriter STMStreamWriter, int LinkCount)
        {
            m_STMLogWriter.WriteLine("WriteProjectData begin");
            try
            {
                StringBuilder JobData = new StringBuilder();

                JobData.Append("\"Storm Sewers for AutoCAD Civil 3D 2012\"");
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",\"{1}\"", CONST_PROJECTNAME, m_CurrProjectData.ProjectName.Replace("\"", "")));
                JobData.AppendLine();                
                // Only the US unit system writes #FALSE#; every other unit system writes #TRUE#.
                if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.US)
                {
                    JobData.AppendFormat(String.Format("\"{0}\",{1}", STR_SIUNITS, STR_FALSE));
                }
                else
                {
                    JobData.AppendFormat(String.Format("\"{0}\",{1}", STR_SIUNITS, STR_TRUE));
                }

                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_TOTALNOLINES, LinkCount));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_STARTINGHGL, m_CurrProjectData.StHGL));
                JobData.AppendLine();

                // A return period of zero or less is written as index 2.
                if (m_SSADoc.ProjectOptions.RetrunPeriod > 0)
                {
                    JobData.Append(String.Format("\"{0}\",{1}", STR_RETURNPERIODINDEX, m_SSADoc.ProjectOptions.RetrunPeriod));
                }
                else
                {
                    JobData.Append(String.Format("\"{0}\",{1}", STR_RETURNPERIODINDEX, 2));
                }

                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MINCOVER, m_CurrProjectData.MinCover));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_ZEROMINCOVERATOUTFALLS, m_CurrProjectData.ZeroMinCoverOutfall));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_DESIGNVEL, m_CurrProjectData.DesignVel));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MINSLOPE, m_SSADoc.ProjectOptions.MinConduitSlope));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MAXSLOPE, m_CurrProjectData.MaxSlope));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MINPIPESIZE, m_CurrProjectData.MinPipeSize));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MAXPIPESIZE, m_CurrProjectData.MaxPipeSize));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_DEFAULTPIPENVALUE, m_CurrProjectData.DefPipenVal));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_OMIT21INCHPIPES, m_CurrProjectData.Omit21InchPipe));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_OMIT27INCHPIPES, m_CurrProjectData.Omit27InchPipe));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_OMIT33INCHPIPES, m_CurrProjectData.Omit33InchPipe));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_DESIGNALIGNMENT, m_CurrProjectData.DesignAlignment));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_ALLOWSMALLERDOWNSTREAMPIPESIZES, m_CurrProjectData.AllowSmallerDownPipeSize));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_NVALUEOFINLETS, m_CurrProjectData.NValueForInlet));
                JobData.AppendLine();
                // Adds only the opening quote, since the constant carries the rest of the field
                // layout and the placeholder.
                JobData.Append(String.Format("\"" + STR_GRATEDESIGNDEPTH, m_CurrProjectData.GrateDesignDepth));
                JobData.AppendLine();
                JobData.Append(String.Format("{0}\",{1}", STR_COMPOSITEC1, m_CurrProjectData.CompositeC1));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_COMPOSITEC2, m_CurrProjectData.CompositeC2));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_COMPOSITEC3, m_CurrProjectData.CompositeC3));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",\"{1}\"", STR_MINSTARTINGDEPTH, m_CurrProjectData.MinStartingDepth.Replace("\"", "")));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_ACCUMULATEKNOWNQS, m_CurrProjectData.AccumulateQS));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_USEINLETCAPTUREDFLOWSINSYSTEM, m_CurrProjectData.UseInletCapturedFlows));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_AUTOCOMPUTEJUNCTLOSSCOEFF, m_CurrProjectData.AutoCompleteJuncLossCoieff));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_SUPRESSPIPETRAVELTIME, m_CurrProjectData.SupressPipeTravelTime));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_MINIMUMTCUSEDTOCALCINTENSITY, m_SSADoc.ProjectOptions.MinAllowableTOC.ToString().IfZeroDef(m_CurrProjectData.MinTOC.ToDoubleDef(5.0))));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_CHECKFORINLETCONTROL, m_CurrProjectData.CheckForInletControl));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_CORRECTFOREGLDISCREPANCY, m_CurrProjectData.CorrectEGLDiscrepancy));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",{1}", STR_USINGHDS5METHOD, m_CurrProjectData.UsingHDS5Method));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\",\"{1}\"", STR_CURBOPENING, m_CurrProjectData.CurbOppening.Replace("\"", "")));
                JobData.AppendLine();
                JobData.Append(String.Format("\"{0}\"", STR_LINEDATA));
                STMStreamWriter.WriteLine(JobData);

                m_STMLogWriter.WriteLine("WriteProjectData end");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Pairs each network list with the outfall node at the same index in GetOutfallNodes, so
        /// both sequences must be in the same order. Each list then gets a name line and one data
        /// line per link.
        /// </summary>
        private void ExportLinkData(StreamWriter STMStreamWriter, List<List<Entity>> NetworkLinkList)
        {
            string NetworkName;
            int NodeListIndex=0;
            NetworkInfo currNwrkInfo;
            OutfallNetWorkInfo outfallInfo;
            m_STMLogWriter.WriteLine("ExportLinkData begin");
            
            List<Node> NodeList = GetOutfallNodes();
            try
            {
                foreach (List<Entity> EntityList in NetworkLinkList)
                {
                    NetworkName = string.Empty;
                    // The name line is skipped when the outfalls run out or the list is empty, but
                    // the list's links are still written below.
                    if (NodeList.Count > NodeListIndex && EntityList.Count > 0)
                    {
                        // First choice for the name: an existing network whose LinkID matches the
                        // label of the list's first entity.
                        currNwrkInfo = m_ExistingNetworks.FirstOrDefault(NwkInfo => NwkInfo.LinkID == EntityList.FirstOrDefault().Label.ReplaceAlt255());
                        if (null != currNwrkInfo.Network)
                        {
                            NetworkName = String.Format("\"{0}{1}{2}\"", CONST_NETWORKNAME, "\",\"", currNwrkInfo.Network);
                        }
                        else
                        {
                            // Second choice: a network recorded for this outfall by AddNetworkInfo
                            // during the upstream walk.
                            outfallInfo = m_NetworkInfoOutfall.FirstOrDefault(OutInfo => OutInfo.OutfallID == NodeList[NodeListIndex].Label.ReplaceAlt255());
                            if (null != outfallInfo.Network)
                            {
                                NetworkName = String.Format("\"{0}{1}{2}\"", CONST_NETWORKNAME, "\",\"", outfallInfo.Network);
                            }
                            else
                            {
                                // Last choice: the outfall label itself. For an outfall labelled
                                // OF-1 this gives "Network Name = ","OF-1", and a storage node
                                // gives "Network Name = ","Network-OF-1".
                                if (NodeList[NodeListIndex].NodeType == NODE_TYPE.STORAGE)
                                {
                                    NetworkName = String.Format("\"{0}{1}{2}\"", CONST_NETWORKNAME, CONST_NETWORK, NodeList[NodeListIndex].Label);
                                }
                                else
                                {
                                    NetworkName = String.Format("\"{0}{1}{2}\"", CONST_NETWORKNAME, "\",\"", NodeList[NodeListIndex].Label);
                                }
                            }
                        }
                        STMStreamWriter.WriteLine(NetworkName);
                    }
                    // Advances once per list, including empty ones, so the pairing by position
                    // stays aligned.
                    NodeListIndex++;
                    foreach (Entity Link in EntityList)
                    {
                        // Each entity is written with the value GetDownstreamLinkNum returns for
                        // it, in list order, so upstream links come before the links they drain
                        // into.
                        WriteLinkData(STMStreamWriter, Link, GetDownstreamLinkNum(Link));
                    }
                }
                m_STMLogWriter.WriteLine("ExportLinkData end");
            }
            catch
            {
                throw;
            }
        }
    }
}
