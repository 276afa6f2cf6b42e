/*
 * Records which stormwater elements an STM import added or updated, then writes a plain-text
 * import log summarising them. Import code fills the static lists through the Add* methods and
 * sets the TOC counters and the mapping-file flag. WriteLogFile later prunes the lists against
 * each other by ID, counts the records, and builds each log section in a StringBuilder before
 * writing it to a file in one step. Each Add* method replaces an earlier record with the same ID.
 * All lists keep their contents across log writes until Clear is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using System.Windows.Forms;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Microsoft.Win32;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    /// <summary>
    /// All state is static and shared by every caller in the process, and no locking is done. One
    /// import run's records must be written and then cleared before the next run begins, or the
    /// next log will include them.
    /// </summary>
    public static class STMInteropLog
    {
        #region Local members
        /// <summary>
        /// Two spaces that prefix every rule line from ReturnCharacterLine, so a rule is always two
        /// characters longer than the text it underlines.
        /// </summary>
        const string CONST_EMPTY_STRING = "  ";
        /// <summary>
        /// Subbasin records, each with the node it connects to. Counted as added or updated by
        /// their IsUpdated flag and listed in the subbasin section.
        /// </summary>
        static List<SubbassinInfo> m_ListAddedSubbasin = new List<SubbassinInfo>();
        /// <summary>
        /// Junction records from AddJunction. FilterElementLists drops any whose ID matches a head
        /// wall node or an XML-mapped node before counting.
        /// </summary>
        static List<JunctionInfo> m_ListAddedJunction = new List<JunctionInfo>();
        static List<InletInfo> m_ListAddedInlet = new List<InletInfo>();
        /// <summary>
        /// Bypass links carry no update flag and are never pruned by FilterElementLists, so every
        /// entry counts as an added link and gets its own line in the link section.
        /// </summary>
        static List<AddedBypassLink> m_ListAddedBypassLinks = new List<AddedBypassLink>();
        /// <summary>
        /// Per-link time-of-concentration records. FilterElementLists prunes entries whose link ID
        /// matches an XML-mapped link, and WriteLogFile reports only those whose method differs
        /// from the document's project setting.
        /// </summary>
        static List<LinkTOCMethod> m_ListLinkTOCMethod = new List<LinkTOCMethod>();
        /// <summary>
        /// Starts false, so the summary reports a missing mapping definition file unless a caller
        /// sets the flag to true before writing.
        /// </summary>
        static bool m_IsCivilMappingFileFound = false;
        static List<XMLMappedLinkInfo> m_ListXMLMappedLinks = new List<XMLMappedLinkInfo>();
        static List<XMLMappedControlNodeInfo> m_ListXMLMappedControlNode = new List<XMLMappedControlNodeInfo>();
        static List<XMLMappedNodeInfo> m_ListXMLMappedNode = new List<XMLMappedNodeInfo>();
        /// <summary>
        /// Head wall links win over every other link list during filtering: a mapped link, control
        /// node or conveyance link with the same ID is dropped.
        /// </summary>
        static List<HeadWallLinkInfo> m_ListHeadWallLinks = new List<HeadWallLinkInfo>();
        /// <summary>
        /// Head wall nodes win over mapped nodes, added inlets and added junctions with the same
        /// ID. All of them count as junctions, whatever else they are.
        /// </summary>
        static List<HeadWallNodeInfo> m_ListHeadWallNode = new List<HeadWallNodeInfo>();
        static List<ConveynceLinkInfo> m_ListConveynceLinkInfo = new List<ConveynceLinkInfo>();
        /// <summary>
        /// Set by callers to the number of elements using each TOC method. Clear does not reset
        /// these counters, so callers must zero them themselves between runs.
        /// </summary>
        static int m_CountTOCUser = 0;
        static int m_CountTOCFAA = 0;
        static int m_CountTOCTR55 = 0;
        /// <summary>
        /// Quoted method text chosen by SetProjectTOCMethod during WriteLogFile. It is null until
        /// the first log write and is later reused in per-link TOC lines.
        /// </summary>
        static string m_ProjectTOCMethod;


        #endregion Local members

        #region Public Properties
        /// <summary>
        /// SetProjectTOCMethod only tests this counter and its siblings for "greater than zero" or
        /// "equal to zero". For example, FAA = -1 fails both the FAA test and the TR55-only test,
        /// so the project method falls through to User.
        /// </summary>
        public static int CountTOCUser
        {
            get { return m_CountTOCUser; }
            set { m_CountTOCUser = value; }
        }
        public static int CountTOCFAA
        {
            get { return m_CountTOCFAA; }
            set { m_CountTOCFAA = value; }
        }
        public static int CountTOCTR55
        {
            get { return m_CountTOCTR55; }
            set { m_CountTOCTR55 = value; }
        }
        /// <summary>
        /// Overwritten by every WriteLogFile call. A value set by a caller before writing is
        /// replaced before the link section reads it.
        /// </summary>
        public static string ProjectTOCMethod
        {
            get { return m_ProjectTOCMethod; }
            set { m_ProjectTOCMethod = value; }
        }

        /// Property used to tell if the Civil mapping definition file was found or not
        public static bool IsCivilMappingFileFound
        {
            get { return m_IsCivilMappingFileFound; }
            set { m_IsCivilMappingFileFound = value; }
        }

        #endregion Public Properties

        #region Local Properties

        /// <summary>
        /// Each getter returns the live list, not a copy. A setter replaces the backing field, so
        /// later Add* calls, filtering and Clear all act on the list supplied.
        /// </summary>
        internal static List<SubbassinInfo> ListAddedSubbasin
        {
            get { return STMInteropLog.m_ListAddedSubbasin; }
            set { STMInteropLog.m_ListAddedSubbasin = value; }
        }
        internal static List<InletInfo> ListAddedInlet
        {
            get { return STMInteropLog.m_ListAddedInlet; }
            set { STMInteropLog.m_ListAddedInlet = value; }
        }
        internal static List<LinkTOCMethod> ListLinkTOCMethod
        {
            get { return STMInteropLog.m_ListLinkTOCMethod; }
            set { STMInteropLog.m_ListLinkTOCMethod = value; }
        }
        #endregion Local Properties

        #region Local methods

        /// <summary>
        /// Method for creating a line with Particular simbol
        /// </summary>
        /// <param name="DataString">Revreferance String</param>
        /// <param name="Symbol">Symbol</param>
        /// <returns></returns>
        private static string ReturnCharacterLine(string DataString, char Symbol)
        {
            // The rule starts with the two-space indent and gets one symbol per character of
            // DataString. For example, a seven-character heading with '*' gives "  *******", nine
            // characters in all. A null DataString throws when its Length is read.
            string strLine = CONST_EMPTY_STRING;
            for (int i = 0; i < DataString.Length; i++)
                strLine += Symbol;
            return strLine;
        }
        /// <summary>
        /// Method for geting Civil 3D defination file
        /// </summary>
        /// <returns></returns>
        private static string GetCivilMappingDefinitionFile()
        {
            string MapFile = string.Empty;
            // Looks first in the native 64-bit registry view under HKLM, then in the WOW6432Node
            // view. If neither key exists, MapFile stays empty and the log line shows an empty
            // path.
            RegistryKey AppSDK_HKLM_STMTool_Key = Registry.LocalMachine.OpenSubKey("Software\\Autodesk\\SSA\\R6.0\\Civil");
            if (ReferenceEquals(null, AppSDK_HKLM_STMTool_Key))
            {
                AppSDK_HKLM_STMTool_Key = Registry.LocalMachine.OpenSubKey("Software\\WOW6432Node\\Autodesk\\SSA\\R6.0\\Civil");
            }
            if (!ReferenceEquals(null, AppSDK_HKLM_STMTool_Key))
            {
                // Reads the mapping definition path stored under the value name
                // MappingDefinitionLocation and converts it to a string for the log message.
                MapFile = AppSDK_HKLM_STMTool_Key.GetValue("MappingDefinitionLocation").ToString();
            }
            return MapFile;
        }
        /// <summary>
        /// Method for set the method of Project TOC
        /// </summary>
        /// <returns>returning true once the project time of conc line is written</returns>
        private static bool SetProjectTOCMethod(StringBuilder NewStringBuilder)
        {
            // Builds a comma-separated list of every method whose counter is positive, each
            // quoted, in the fixed order FAA, TR55, User. For example, FAA = 2, TR55 = 0, User = 5
            // gives "FAA","User", with the resource texts in place of those labels.
            string STMCommaSeperatedTOCMethodsNew = "";
            bool IsExecuted = false;
            if (CountTOCFAA > 0)
            {
                STMCommaSeperatedTOCMethodsNew = string.Format("\"{0}\"", Properties.Resources.rsTOCMethodFAA);
            }
            if (CountTOCTR55 > 0)
            {
                // A comma is added only when an earlier method is already in the list, so a single
                // method gives a list with no separators.
                if (STMCommaSeperatedTOCMethodsNew != string.Empty)
                {
                    STMCommaSeperatedTOCMethodsNew += ",";
                }
                STMCommaSeperatedTOCMethodsNew += string.Format("\"{0}\"", Properties.Resources.rsTOCMethodTR55);
            }
            if (CountTOCUser > 0)
            {
                if (STMCommaSeperatedTOCMethodsNew != string.Empty)
                {
                    STMCommaSeperatedTOCMethodsNew += ",";
                }
                STMCommaSeperatedTOCMethodsNew += string.Format("\"{0}\"", Properties.Resources.rsTOCMethodUser);
            }

            // The project method is FAA only when FAA is used and TR55 is not, and TR55 only in
            // the reverse case. Every other mix, including both in use or neither, falls to User.
            // For example, FAA = 2 and TR55 = 1 selects User even when the User counter is 0.
            if (CountTOCFAA > 0 && CountTOCTR55 == 0)
            {
                // The format's first argument is the chosen method and its second is the full list
                // of methods found, so one log line states both.
                NewStringBuilder.AppendLine(string.Format
                (Properties.Resources.rsTimeOfConcentrationMethodSetToFollowingTimeOfConc, string.Format("\"{0}\"", Properties.Resources.rsTOCMethodFAA), STMCommaSeperatedTOCMethodsNew));
                ProjectTOCMethod = string.Format("\"{0}\"", Properties.Resources.rsTOCMethodFAA);
                IsExecuted = true;
            }
            else if (CountTOCTR55 > 0 && CountTOCFAA == 0)
            {
                NewStringBuilder.AppendLine(string.Format
                (Properties.Resources.rsTimeOfConcentrationMethodSetToFollowingTimeOfConc, string.Format("\"{0}\"", Properties.Resources.rsTOCMethodTR55), STMCommaSeperatedTOCMethodsNew));
                ProjectTOCMethod = string.Format("\"{0}\"", Properties.Resources.rsTOCMethodTR55);
                IsExecuted = true;
            }
            else
            {
                NewStringBuilder.AppendLine(string.Format
                (Properties.Resources.rsTimeOfConcentrationMethodSetToFollowingTimeOfConc, string.Format("\"{0}\"", Properties.Resources.rsTOCMethodUser), STMCommaSeperatedTOCMethodsNew));
                ProjectTOCMethod = string.Format("\"{0}\"", Properties.Resources.rsTOCMethodUser);
                IsExecuted = true;
            }
            // Every branch sets IsExecuted, so the caller's summary flag is true whenever this
            // method returns.
            return IsExecuted;

        }
        /// <summary>
        /// Method for geting attribute values
        /// </summary>
        /// <param name="ElementHashTable">Hashtable</param>
        /// <param name="Attrib">attribute key value</param>
        /// <returns>returning back attribute values</returns>
        private static string GetAttributeVal(Hashtable ElementHashTable, object Attrib)
        {
            // A missing key yields null from the Hashtable indexer, which this method turns into
            // an empty string, so absent attributes print as blank text, not as an error.
            object CurrItemValue = ElementHashTable[Attrib];
            if (CurrItemValue != null)
            {
                // Underscores become spaces before title-casing. For example, "box_culvert"
                // becomes "box culvert", and ToTitleCase then adjusts its capitals.
                CurrItemValue = CurrItemValue.ToString().Replace('_', ' ');
                CurrItemValue = CurrItemValue.ToString().ToTitleCase();
                return CurrItemValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Prunes the shared lists so that an ID held by several element kinds is logged and
        /// counted from one list only. The precedence is head wall, then XML-mapped, then added
        /// inlet, junction and conveyance records. IDs are compared after ReplaceAlt255 on both
        /// sides, so IDs that differ only in what that method rewrites count as the same element.
        /// The lists are changed in place, and a second call removes nothing further.
        /// </summary>
        private static void FilterElementLists()
        {
            #region Link Check

            // This runs before the mapped-link loop. A link ID found in both the head wall and the
            // mapped link lists is already gone when that loop runs, so it does not remove the
            // matching link TOC entry.
            foreach (var CurrHeadWallLink in m_ListHeadWallLinks)
            {
                m_ListXMLMappedLinks.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallLink.ID.ReplaceAlt255());
                m_ListXMLMappedControlNode.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallLink.ID.ReplaceAlt255());
                m_ListConveynceLinkInfo.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallLink.ID.ReplaceAlt255());
            }

            // Head wall nodes take their IDs out of the mapped nodes as well as the inlet and
            // junction records, so a head wall node never also shows as a mapped or added node.
            foreach (var CurrHeadWallNode in m_ListHeadWallNode)
            {
                m_ListXMLMappedNode.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallNode.ID.ReplaceAlt255());
                m_ListAddedInlet.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallNode.ID.ReplaceAlt255());
                m_ListAddedJunction.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrHeadWallNode.ID.ReplaceAlt255());
            }

            // An XML-mapped node also hides any added inlet or junction with the same ID. The
            // node's own mapped line replaces the inlet or junction line in the node section.
            foreach (var CurrXMLMappedNode in m_ListXMLMappedNode)
            {
                //Remove any nodes that match the link name from nodes
                m_ListAddedInlet.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrXMLMappedNode.ID.ReplaceAlt255());
                //Remove any nodes that match the link name from nodes
                m_ListAddedJunction.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrXMLMappedNode.ID.ReplaceAlt255());
            }
            // A mapped link takes out the plain conveyance record with the same ID, so the link is
            // counted once in the pipe and channel totals.
            foreach (var CurrLink in m_ListXMLMappedLinks)
            {
                //Remove any links that match the link in link TOC
                m_ListConveynceLinkInfo.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrLink.ID.ReplaceAlt255());

                // TOC records are matched on LinkID rather than ID. A mapped link's TOC difference
                // is therefore not reported in the link section.
                m_ListLinkTOCMethod.RemoveAll(Element => Element.LinkID.ReplaceAlt255() == CurrLink.ID.ReplaceAlt255());
            }

            // Control nodes share IDs with links, so a conveyance record that matches a mapped
            // control node is dropped and counted only as a weir, orifice, outlet or pump.
            foreach (var CurrLink in m_ListXMLMappedControlNode)
            {
                //Remove any links that match the link in link TOC
                m_ListConveynceLinkInfo.RemoveAll(Element => Element.ID.ReplaceAlt255() == CurrLink.ID.ReplaceAlt255());
            }


            #endregion Link Check
        }
        /// <summary>
        /// Counts records with the update flag false for one node kind, reading the lists as they
        /// stand after filtering. Any NODE_TYPE outside the five cases returns 0.
        /// </summary>
        private static int GetCountAddedNodes(NODE_TYPE Type)
        {
            int CountNode = 0;
            switch (Type)
            {
                case NODE_TYPE.JUNCTION:
                    // The junction total adds mapped JUNCTION nodes, added junction records and
                    // every head wall node. For example, 2 mapped + 3 added + 1 head wall, all
                    // new, gives 4 + 2 = 6.
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.JUNCTION && Cnode.IsUpdate == false) + m_ListAddedJunction.Count(Cnode => Cnode.IsUpdated == false) + m_ListHeadWallNode.Count(Cnode => Cnode.IsUpdate == false);
                    break;
                case NODE_TYPE.OUTFALL:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.OUTFALL && Cnode.IsUpdate == false);
                    break;
                case NODE_TYPE.STORAGE:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.STORAGE && Cnode.IsUpdate == false);
                    break;
                case NODE_TYPE.FLOW_DIVERSION:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.FLOW_DIVERSION && Cnode.IsUpdate == false);
                    break;
                case NODE_TYPE.INLET:
                    // The inlet total adds mapped INLET nodes and added inlet records. Head wall
                    // nodes are not included here because they are counted as junctions.
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.INLET && Cnode.IsUpdate == false) + m_ListAddedInlet.Count(Cnode => Cnode.IsUpdated == false);
                    break;
            }
            return CountNode;
        }
        /// <summary>
        /// Mirror of GetCountAddedNodes for records whose update flag is true. The same lists are
        /// summed per kind, so the added and updated totals for a kind together cover every
        /// surviving record of it.
        /// </summary>
        private static int GetCountUpdatedNodes(NODE_TYPE Type)
        {
            int CountNode = 0;
            switch (Type)
            {
                case NODE_TYPE.JUNCTION:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.JUNCTION && Cnode.IsUpdate == true) + m_ListAddedJunction.Count(Cnode => Cnode.IsUpdated == true) + m_ListHeadWallNode.Count(Cnode => Cnode.IsUpdate == true);
                    break;
                case NODE_TYPE.OUTFALL:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.OUTFALL && Cnode.IsUpdate == true); ;
                    break;
                case NODE_TYPE.STORAGE:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.STORAGE && Cnode.IsUpdate == true);
                    break;
                case NODE_TYPE.FLOW_DIVERSION:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.FLOW_DIVERSION && Cnode.IsUpdate == true);
                    break;
                case NODE_TYPE.INLET:
                    CountNode = m_ListXMLMappedNode.Count(Cnode => Cnode.Type == NODE_TYPE.INLET && Cnode.IsUpdate == true) + m_ListAddedInlet.Count(Cnode => Cnode.IsUpdated == true);
                    break;
            }
            return CountNode;
        }
        /// <summary>
        /// Subbasins have a single list and are not filtered, so a subbasin counts once as either
        /// added or updated according to its last AddSubbasin call.
        /// </summary>
        private static int GetCountAddedSubbasins()
        {
            //Add up all dif subbasins
            int CountNode = 0;
            CountNode = m_ListAddedSubbasin.Count(Sub => Sub.IsUpdated == false);
            return CountNode;
        }
        private static int GetCountUpdatedSubbasins()
        {
            //Add up all dif subbasins
            int CountNode = 0;
            CountNode = m_ListAddedSubbasin.Count(Sub => Sub.IsUpdated == true);
            return CountNode;
        }
        /// <summary>
        /// Sums new links from four lists: bypass links (all of them), head wall links, mapped
        /// links and conveyance records. Filtering has already removed the IDs shared between the
        /// last three.
        /// </summary>
        private static int GetCountAddedLinks()
        {
            int CountNode = 0;
            CountNode = m_ListAddedBypassLinks.Count() + m_ListHeadWallLinks.Count(Lnk => Lnk.IsUpdate == false) + m_ListXMLMappedLinks.Count(Lnk => Lnk.IsUpdate == false) + m_ListConveynceLinkInfo.Count(Lnk => Lnk.IsUpdate == false);
            return CountNode;
        }
        private static int GetCountUpdatedLinks()
        {
            int CountNode = 0;
            // Bypass links are left out because they have no update flag. For example, 3 bypass
            // links and 2 updated mapped links count as 3 added and 2 updated.
            CountNode = m_ListHeadWallLinks.Count(Lnk => Lnk.IsUpdate == true) + m_ListXMLMappedLinks.Count(Lnk => Lnk.IsUpdate == true) + m_ListConveynceLinkInfo.Count(Lnk => Lnk.IsUpdate == true);
            return CountNode;
        }
        /// <summary>
        /// Control nodes of one type come only from the mapped control-node list, split by their
        /// update flag in this method and GetCountAddedControlNodes.
        /// </summary>
        private static int GetCountUpdatedControlNodes(CONTROL_NODE_TYPE Type)
        {
            int CountNode = 0;
            CountNode = m_ListXMLMappedControlNode.Count(CNode => CNode.Type == Type && CNode.IsUpdate == true);
            return CountNode;
        }
        private static int GetCountAddedControlNodes(CONTROL_NODE_TYPE Type)
        {
            int CountNode = 0;
            CountNode = m_ListXMLMappedControlNode.Count(CNode => CNode.Type == Type && CNode.IsUpdate == false);
            return CountNode;
        }
        #endregion Local methods

        #region Public Methods
        /// <summary>
        /// Method for clering lists
        /// </summary>
        public static void Clear()
        {
            // Empties every element list, but leaves the TOC counters, ProjectTOCMethod and
            // IsCivilMappingFileFound unchanged. Callers must reset those separately for a fresh
            // run.
            m_ListAddedSubbasin.Clear();
            m_ListAddedJunction.Clear();
            m_ListAddedInlet.Clear();
            m_ListAddedBypassLinks.Clear();
            m_ListLinkTOCMethod.Clear();
            m_ListXMLMappedLinks.Clear();
            m_ListXMLMappedControlNode.Clear();
            m_ListXMLMappedNode.Clear();
            m_ListHeadWallLinks.Clear();
            m_ListHeadWallNode.Clear();
            m_ListConveynceLinkInfo.Clear();
        }

        /// <summary>
        /// Method for adding Subbasin
        /// </summary>
        /// <param name="SubbasinID">SubbasinID</param>
        /// <param name="ConnectredNodeID">Node ID That is connected to subbasin </param>
        /// <param name="IsUpdated"></param>
        public static void AddSubbasin(string SubbasinID, string ConnectredNodeID, Boolean IsUpdated)
        {
            // Each Add* method follows this upsert pattern. The first record with an equal ID is
            // removed, then the new one is appended. The last call for an ID wins, and its record
            // moves to the end of the list, which sets its position in the log. The null test
            // expects FirstOrDefault to give an element with a null ID when nothing matches.
            var NewSub = new SubbassinInfo { ID = SubbasinID, ConnectedNode = ConnectredNodeID, IsUpdated = IsUpdated };
            if (m_ListAddedSubbasin.FirstOrDefault(SubBassin => SubBassin.ID == NewSub.ID).ID != null)
                m_ListAddedSubbasin.Remove(m_ListAddedSubbasin.FirstOrDefault(SubBassin => SubBassin.ID == NewSub.ID));
            m_ListAddedSubbasin.Add(NewSub);
        }
        ///<summary>
        /// Method to add Junction
        ///</summary>
        ///<param name="JunctionID">Junction ID</param>
        ///<param name="LogSTMType">STM file</param>
        ///<param name="LogImportType">Import Type</param>

        public static void AddJunction(string JunctionID, string LogSTMType, string LogImportType, Boolean IsUpdated)
        {
            // InitDefault runs before the fields are set, so any field not assigned below keeps
            // whatever default it supplies.
            var NewJunctionInfo = new JunctionInfo();
            NewJunctionInfo.InitDefault();

            NewJunctionInfo.ID = JunctionID;
            NewJunctionInfo.LogSTMType = LogSTMType;
            NewJunctionInfo.LogImportType = LogImportType;
            NewJunctionInfo.IsUpdated = IsUpdated;
            if (m_ListAddedJunction.FirstOrDefault(CNode => CNode.ID == NewJunctionInfo.ID).ID != null)
                m_ListAddedJunction.Remove(m_ListAddedJunction.FirstOrDefault(CNode => CNode.ID == NewJunctionInfo.ID));
            m_ListAddedJunction.Add(NewJunctionInfo);
        }
        ///<summary>
        /// Method to add Inlet
        ///</summary>
        ///<param name="InletID">Inlet ID</param>
        ///<param name="STMNodeType">STM Type</param>
        ///<param name="LogImportType">Import Type</param>
        ///<param name="IsMedianSag">Is median sag inlet</param>
        ///<param name="IsCaptureSag">IsCaptureSag</param>
        ///<param name="IsUpdated">if Node is Imported or updated</param>

        public static void AddInlet(string InletID, string STMNodeType, string LogImportType, Boolean IsMedianSag, Boolean IsCaptureSag, Boolean IsUpdated)
        {
            // IsMedian_Sag and IsCapture_Sag decide which lines the node section writes for this
            // inlet. Both can be true at once, and the inlet then gets two location lines.
            var NewInletInfo = new InletInfo();
            NewInletInfo.InitDefault();

            NewInletInfo.ID = InletID;
            NewInletInfo.STMNodeType = STMNodeType;
            NewInletInfo.LogImportType = LogImportType;
            NewInletInfo.IsMedian_Sag = IsMedianSag;
            NewInletInfo.IsCapture_Sag = IsCaptureSag;
            NewInletInfo.IsUpdated = IsUpdated;
            if (m_ListAddedInlet.FirstOrDefault(CNode => CNode.ID == NewInletInfo.ID).ID != null)
                m_ListAddedInlet.Remove(m_ListAddedInlet.FirstOrDefault(CNode => CNode.ID == NewInletInfo.ID));
            m_ListAddedInlet.Add(NewInletInfo);
        }

        ///<summary>
        /// Method to add Bypass Link
        ///</summary>
        ///<param name="ByPassLinkID">ByPassLinkID</param>
        ///<param name="ConnectedInletID">Connected Inlet name</param>
        ///<param name="Section">section</param>
        public static void AddByPassLink(string ByPassLinkID, string ConnectedInletID, string Section)
        {
            // The section text is stored only for the log line. Re-adding a bypass ID replaces its
            // inlet and section, not adds a second line.
            var NewAddedBypassLink = new AddedBypassLink();
            NewAddedBypassLink.ID = ByPassLinkID;
            NewAddedBypassLink.NodeID = ConnectedInletID;
            NewAddedBypassLink.Section = Section;
            if (m_ListAddedBypassLinks.FirstOrDefault(CNode => CNode.ID == NewAddedBypassLink.ID).ID != null)
                m_ListAddedBypassLinks.Remove(m_ListAddedBypassLinks.FirstOrDefault(CNode => CNode.ID == NewAddedBypassLink.ID));
            m_ListAddedBypassLinks.Add(NewAddedBypassLink);
        }
        /// <summary>
        /// Method to Write log File
        /// </summary>
        /// <param name="CurrDoc">Current SSA Document</param>
        /// <param name="STMFilePath">STM file path</param>
        /// <param name="Path">Log file path</param>
        public static void WriteLogFile(SSADocument CurrDoc, string STMFilePath, string Path)
        {
            // Builds the whole log in memory and writes it with one WriteLine at the end. A
            // failure while building leaves any existing file already truncated, because the
            // writer opens it before the text is built.
            StreamWriter sw = null;
            StringBuilder CurrBuilder = new StringBuilder();
            int CountBuilderLength;
            bool IsEntered1stSecondry = false;
            bool IsEntered2ndSecondry = false;
            bool IsEntered3rdSecondry = false;
            bool IsEntered4thSecondry = false;
            bool IsEntered5thSecondry = false;
            try
            {
                // Filtering must run first. Every count and section below reads the pruned lists,
                // and a shared ID would otherwise be counted or listed more than once.
                FilterElementLists();
                // Writes StormSTM.log inside the given folder, replacing any existing file (append
                // is false), using the system's default ANSI encoding.
                sw = new StreamWriter(System.IO.Path.Combine(Path, "StormSTM.log"), false, Encoding.Default);
                CurrBuilder.AppendLine(Properties.Resources.rsHydraflowStormSewersImportLogFile);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsHydraflowStormSewersImportLogFile, '-'));
                CurrBuilder.AppendLine();
                // Only the file name of the STM path is logged, not its folder.
                CurrBuilder.AppendLine(Properties.Resources.rsFilename + System.IO.Path.GetFileName(STMFilePath));
                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsImported, '*'));
                CurrBuilder.AppendLine(Properties.Resources.rsElementsImported);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsImported, '*'));

                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfSubbasins, GetCountAddedSubbasins()));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfJunctions, GetCountAddedNodes(NODE_TYPE.JUNCTION)));
                // The imported-outfalls line uses the total outfall count of the whole document,
                // not the count of added mapped outfalls. The updated-outfalls line further down
                // uses the mapped list.
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOutfalls, CurrDoc.GetOutfallNodes().Count));


                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfInlets, GetCountAddedNodes(NODE_TYPE.INLET)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfStorageNodes, GetCountAddedNodes(NODE_TYPE.STORAGE)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfFlowDiversions, GetCountAddedNodes(NODE_TYPE.FLOW_DIVERSION)));
                // The channel/pipe figure includes bypass, head wall, mapped and conveyance links
                // together. Culverts and direct links are therefore counted here too.
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfChannelPipes, GetCountAddedLinks()));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfWeirs, GetCountAddedControlNodes(CONTROL_NODE_TYPE.WEIR)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOrifces, GetCountAddedControlNodes(CONTROL_NODE_TYPE.ORIFICE)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOutlets, GetCountAddedControlNodes(CONTROL_NODE_TYPE.OUTLET)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfPumps, GetCountAddedControlNodes(CONTROL_NODE_TYPE.PUMP)));
                CurrBuilder.AppendLine();
                // Each later section records the builder length before writing its heading. If the
                // section gets no entries, Remove cuts the builder back to this mark, so an empty
                // section leaves no heading behind.
                CountBuilderLength = CurrBuilder.Length;
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsUpdated, '*'));
                CurrBuilder.AppendLine(Properties.Resources.rsElementsUpdated);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsUpdated, '*'));

                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfSubbasins, GetCountUpdatedSubbasins()));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfJunctions, GetCountUpdatedNodes(NODE_TYPE.JUNCTION)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOutfalls, GetCountUpdatedNodes(NODE_TYPE.OUTFALL)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfInlets, GetCountUpdatedNodes(NODE_TYPE.INLET)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfStorageNodes, GetCountUpdatedNodes(NODE_TYPE.STORAGE)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfFlowDiversions, GetCountUpdatedNodes(NODE_TYPE.FLOW_DIVERSION)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfChannelPipes, GetCountUpdatedLinks()));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfWeirs, GetCountUpdatedControlNodes(CONTROL_NODE_TYPE.WEIR)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOrifces, GetCountUpdatedControlNodes(CONTROL_NODE_TYPE.ORIFICE)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfOutlets, GetCountUpdatedControlNodes(CONTROL_NODE_TYPE.OUTLET)));
                CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNumberOfPumps, GetCountUpdatedControlNodes(CONTROL_NODE_TYPE.PUMP)));
                CurrBuilder.AppendLine();


                // Marks the start of the summary section, so the summary can be cut back to this
                // point as a whole.
                CountBuilderLength = CurrBuilder.Length;
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '*'));
                CurrBuilder.AppendLine(Properties.Resources.rsSummary);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '*'));
                // When the mapping definition file was not found, the summary names the path read
                // from the registry so the user can see where it was expected.
                if (!m_IsCivilMappingFileFound)
                {
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsCouldNotFindMappingDefinitionFile, GetCivilMappingDefinitionFile()));
                }
                // This call also sets ProjectTOCMethod, which the link section uses below, so it
                // must come before that section.
                IsEntered1stSecondry = SetProjectTOCMethod(CurrBuilder);
                // The IDF source file name in this line is a fixed literal, not a value read from
                // the document.
                CurrBuilder.AppendLine(Properties.Resources.rsIDFCurveImportedFrom + "\"" + "sampleFHA.IDF" + "\".");
                // IDEDATA curves are reported with the FHA label, and every other IDF curve type
                // with the Poly label.
                if (CurrDoc.ProjectOptions.IDFCurveType == IDF_CURVE_TYPE.IDEDATA)
                {
                    CurrBuilder.AppendLine(Properties.Resources.rsIDFMethodIs + "\"" + Properties.Resources.rsIDFFHA + "\".");
                    IsEntered1stSecondry = true;
                }
                else
                {
                    CurrBuilder.AppendLine(Properties.Resources.rsIDFMethodIs + "\"" + Properties.Resources.rsIDFPoly + "\".");
                    IsEntered1stSecondry = true;
                }
                if (IsEntered1stSecondry == false)
                {
                    CurrBuilder.Remove(CountBuilderLength, CurrBuilder.Length - CountBuilderLength);
                }

                // The link section starts with a blank line inside the cut-back range, so an empty
                // section removes its spacing line as well.
                CountBuilderLength = CurrBuilder.Length;

                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsLinkSection, '-'));
                CurrBuilder.AppendLine(Properties.Resources.rsLinkSection);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsLinkSection, '-'));

                foreach (LinkTOCMethod CurrLinkTOCMethod in m_ListLinkTOCMethod)
                {
                    // Only links whose own TOC method differs from the document's project setting
                    // get a line, showing the project method and the link's own method text.
                    if (CurrLinkTOCMethod.CurrLinkTOCMethod != CurrDoc.ProjectOptions.TimeofConc)
                    {
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkTimeOfConcentrationSetToTimeOfConc, CurrLinkTOCMethod.LinkID, ProjectTOCMethod, CurrLinkTOCMethod.StrCurrLinkTOCMethod));
                        IsEntered2ndSecondry = true;
                    }
                }
                foreach (AddedBypassLink Link in m_ListAddedBypassLinks)
                {
                    // Each bypass link is listed with its inlet and cross-section, and this alone
                    // is enough to keep the link section.
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkCreatedAsBypassLinkForInletWithIrregularCrossSection, Link.ID, Link.NodeID, Link.Section));
                    IsEntered2ndSecondry = true;
                }
                string strImportupdateType;
                foreach (XMLMappedLinkInfo CurrLink in m_ListXMLMappedLinks)
                {
                    // The imported or updated wording is chosen per record from its update flag
                    // and fills the second placeholder of each link format.
                    if (!CurrLink.IsUpdate)
                    {
                        strImportupdateType = Properties.Resources.rsImportedAs;
                    }
                    else
                    {
                        strImportupdateType = Properties.Resources.rsUpdatedAs;
                    }

                    // Each conveyance type has its own resource format. Trailing empty arguments
                    // are ignored by string.Format when the text has fewer placeholders. A type
                    // outside these four cases writes no line but still sets the section flag
                    // below.
                    switch (CurrLink.Type)
                    {
                        case CONVEYANCE_TYPE.OPEN_CHANNEL:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkX0X1X2OpenChannelUsingPartIDForX3, CurrLink.ID, strImportupdateType, GetAttributeVal(CurrLink.LinkAtributes, XML_SSA_OPEN_CHANNEL_ATTRIBUTE.ss_name), CurrLink.Description, string.Empty, string.Empty));
                            break;
                        case CONVEYANCE_TYPE.PIPE:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkX0X1X2PipeUsingPartIDForX3, CurrLink.ID, strImportupdateType, GetAttributeVal(CurrLink.LinkAtributes, XML_SSA_PIPE_ATTRIBUTE.ss_name), CurrLink.Description, string.Empty, string.Empty));
                            break;
                        case CONVEYANCE_TYPE.CULVERT:
                            // Culvert lines also show rise and span, read from the attribute table
                            // with underscores turned into spaces and title-cased.
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkX0X1X2CulvertX3X4UsingPartIDForX5, CurrLink.ID, strImportupdateType, GetAttributeVal(CurrLink.LinkAtributes, XML_SSA_CULVERT_ATTRIBUTE.ss_name), GetAttributeVal(CurrLink.LinkAtributes, XML_SSA_CULVERT_ATTRIBUTE.ss_rise), GetAttributeVal(CurrLink.LinkAtributes, XML_SSA_CULVERT_ATTRIBUTE.ss_span), CurrLink.Description, string.Empty, string.Empty));
                            break;
                        case CONVEYANCE_TYPE.DIRECT:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsLinkX0X1DirectLinkUsingPartIDForX2, CurrLink.ID, strImportupdateType, CurrLink.Description, string.Empty, string.Empty, string.Empty));
                            break;
                    }
                    IsEntered2ndSecondry = true;
                }
                if (!IsEntered2ndSecondry)
                {
                    CurrBuilder.Remove(CountBuilderLength, CurrBuilder.Length - CountBuilderLength);
                }
                // The control-node section follows the same mark, heading, entries and cut-back
                // pattern as the link section.
                CountBuilderLength = CurrBuilder.Length;
                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsControlNodeSection, '-'));
                CurrBuilder.AppendLine(Properties.Resources.rsControlNodeSection);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsControlNodeSection, '-'));
                foreach (XMLMappedControlNodeInfo currctlnode in m_ListXMLMappedControlNode)
                {
                    if (!currctlnode.IsUpdate)
                    {
                        strImportupdateType = Properties.Resources.rsImportedAs;
                    }
                    else
                    {
                        strImportupdateType = Properties.Resources.rsUpdatedAs;
                    }

                    // Pump, orifice and weir lines include the part name from the attribute table.
                    // Outlet lines carry only the ID, the wording and the description.
                    switch (currctlnode.Type)
                    {



                        case CONTROL_NODE_TYPE.PUMP:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsX0X1X2PumpUsingPartIDForX3, currctlnode.ID, strImportupdateType, GetAttributeVal(currctlnode.LinkAtributes, XML_SSA_PUMP_ATTRIBUTE.ss_name), currctlnode.Description, string.Empty));
                            break;
                        case CONTROL_NODE_TYPE.ORIFICE:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsX0X1X2OrificeUsingPartIDForX3, currctlnode.ID, strImportupdateType, GetAttributeVal(currctlnode.LinkAtributes, XML_SSA_ORIFICE_ATTRIBUTE.ss_name), currctlnode.Description, string.Empty));
                            break;
                        case CONTROL_NODE_TYPE.WEIR:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsX0X1X2WeirUsingPartIDForX3, currctlnode.ID, strImportupdateType, GetAttributeVal(currctlnode.LinkAtributes, XML_SSA_WEIR_ATTRIBUTE.ss_name), currctlnode.Description, string.Empty));
                            break;
                        case CONTROL_NODE_TYPE.OUTLET:
                            // The outlet format has no part-name argument, so the description
                            // fills the third placeholder.
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsX0X1UsingPartIDForX2, currctlnode.ID, strImportupdateType, currctlnode.Description, string.Empty));
                            break;
                    }
                    IsEntered3rdSecondry = true;
                }
                if (!IsEntered3rdSecondry)
                {
                    CurrBuilder.Remove(CountBuilderLength, CurrBuilder.Length - CountBuilderLength);
                }



                // The subbasin section lists each record with the outlet node it connects to,
                // worded as created or updated by its flag.
                CountBuilderLength = CurrBuilder.Length;
                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsSubbasinSection, '-'));
                CurrBuilder.AppendLine(Properties.Resources.rsSubbasinSection);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsSubbasinSection, '-'));
                foreach (SubbassinInfo currsubbasin in m_ListAddedSubbasin)
                {
                    if (currsubbasin.IsUpdated)
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsSubbasinX0UpdatedAndConnectedWithOutletNod, currsubbasin.ID, currsubbasin.ConnectedNode));
                    else
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsSubbasinCreatedAndConnectedWithOutletNode, currsubbasin.ID, currsubbasin.ConnectedNode));
                    IsEntered4thSecondry = true;
                }
                if (!IsEntered4thSecondry)
                {
                    CurrBuilder.Remove(CountBuilderLength, CurrBuilder.Length - CountBuilderLength);
                }


                // The node section gathers junction records, inlet records and XML-mapped nodes
                // under one heading. It is removed only if all three lists are empty.
                CountBuilderLength = CurrBuilder.Length;
                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsNodeSection, '-'));
                CurrBuilder.AppendLine(Properties.Resources.rsNodeSection);
                CurrBuilder.AppendLine(ReturnCharacterLine(Properties.Resources.rsNodeSection, '-'));

                foreach (JunctionInfo CurrJunctionInfo in m_ListAddedJunction)
                {
                    // Junction lines show the SSA type chosen on import and the type recorded in
                    // the STM file.
                    if (CurrJunctionInfo.IsUpdated)
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0UpdatedAsX1InletTypeWasX2InSTMFile, CurrJunctionInfo.ID, CurrJunctionInfo.LogImportType, CurrJunctionInfo.LogSTMType));
                    else
                    CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeImportedAsInletTypeWasInSTMFile, CurrJunctionInfo.ID, CurrJunctionInfo.LogImportType, CurrJunctionInfo.LogSTMType));
                    IsEntered5thSecondry = true;
                }

                foreach (InletInfo CurrInletInfo in m_ListAddedInlet)
                {
                    // Capture-sag inlets skip the general type line and are reported only through
                    // the location line below. Every other inlet gets the type line.
                    if (!CurrInletInfo.IsCapture_Sag)
                    {
                        if (CurrInletInfo.IsUpdated)
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0UpdatedAsX1InletTypeWasX2InSTMFile, CurrInletInfo.ID, CurrInletInfo.LogImportType, CurrInletInfo.STMNodeType));
                        else
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeImportedAsInletTypeWasInSTMFile, CurrInletInfo.ID, CurrInletInfo.LogImportType, CurrInletInfo.STMNodeType));
                        IsEntered5thSecondry = true;
                    }
                    // A median-sag inlet gets a location line in addition to its type line, so it
                    // appears twice in the node section.
                    if (CurrInletInfo.IsMedian_Sag)
                    {
                        if (CurrInletInfo.IsUpdated)
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0UpdatedWithLocationOnGradeInletLocat, CurrInletInfo.ID, CurrInletInfo.STMNodeType));
                        else
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.NodeImportedWithLocationOnGradeInletLocation, CurrInletInfo.ID, CurrInletInfo.STMNodeType));
                        IsEntered5thSecondry = true;

                    }

                    // The capture-sag location line uses the same updated wording as the
                    // median-sag case, but its own resource for newly imported nodes.
                    if (CurrInletInfo.IsCapture_Sag)
                    {
                        if (CurrInletInfo.IsUpdated)
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0UpdatedWithLocationOnGradeInletLocat, CurrInletInfo.ID, CurrInletInfo.STMNodeType));
                        else
                        CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeImportedWithLocationOnGradeInletLocation, CurrInletInfo.ID, CurrInletInfo.STMNodeType));
                        IsEntered5thSecondry = true;
                    }
                }


                // Mapped nodes left after filtering are listed last. Their position follows the
                // list order that the upserts produced.
                foreach (XMLMappedNodeInfo CurrNode in m_ListXMLMappedNode)
                {
                    if (!CurrNode.IsUpdate)
                    {
                        strImportupdateType = Properties.Resources.rsImportedAs;
                    }
                    else
                    {
                        strImportupdateType = Properties.Resources.rsUpdatedAs;
                    }
                    switch (CurrNode.Type)
                    {
                        case NODE_TYPE.JUNCTION:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0X1JunctionUsingPartIDForX2, CurrNode.ID, strImportupdateType, CurrNode.Description, string.Empty));
                            break;
                        case NODE_TYPE.OUTFALL:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0X1X2OutfallUsingPartIDForX3, CurrNode.ID, strImportupdateType, GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_OUTFALL_ATTRIBUTE.ss_name), CurrNode.Description, string.Empty));
                            break;
                        case NODE_TYPE.STORAGE:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0X1X2StorageUsingPartIDForX3, CurrNode.ID, strImportupdateType, GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_STORAGE_ATTRIBUTE.ss_name), CurrNode.Description, string.Empty));
                            break;
                        case NODE_TYPE.FLOW_DIVERSION:
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0X1X2FlowDiversionUsingPartIDForX3, CurrNode.ID, strImportupdateType, GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_FLOW_DIVERSION_ATTRIBUTE.ss_name), CurrNode.Description, string.Empty));
                            break;
                        case NODE_TYPE.INLET:
                            // Inlet lines take three attributes in the order subtype, name,
                            // location, each underscore-free and title-cased. A missing attribute
                            // prints as empty text.
                            CurrBuilder.AppendLine(string.Format(Properties.Resources.rsNodeX0X1X2X3X4InletUsingPartIDForX5, CurrNode.ID, strImportupdateType, GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_INLET_ATTRIBUTE.ss_subType), GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_INLET_ATTRIBUTE.ss_name), GetAttributeVal(CurrNode.LinkAtributes, XML_SSA_INLET_ATTRIBUTE.ss_location), CurrNode.Description, string.Empty));
                            break;
                    }
                    IsEntered5thSecondry = true;
                }
                // If no junction, inlet or mapped node was listed, the builder is cut back to the
                // section mark. The end-of-file text then follows the previous section directly.
                if (!IsEntered5thSecondry)
                {
                    CurrBuilder.Remove(CountBuilderLength, CurrBuilder.Length - CountBuilderLength);
                }
                CurrBuilder.AppendLine();
                CurrBuilder.AppendLine(Properties.Resources.rsEndOfFile);
                // WriteLine receives the StringBuilder as an object and writes its ToString
                // result, with one more line break.
                sw.WriteLine(CurrBuilder);
                sw.Close();
            }
            catch
            {
                // Exceptions are rethrown unchanged, keeping their original stack trace, so
                // callers see the same failure that occurred while building or writing.
                throw;
            }
        }

       
        /// <summary>
        /// Method for adding XMLMappedLink
        /// </summary>
        /// <param name="ID">Link's id</param>
        /// <param name="Desc">Link's Description</param>
        /// <param name="Attrib">Link's attribute from STM file</param>
        /// <param name="Type">CONVEYANCE_TYPE</param>
        /// <param name="IsUpdate">Used to tell if the Link is added in SSA or only updated</param>
        public static void AddXMLMappedLink(string ID, string Desc, Hashtable Attrib, CONVEYANCE_TYPE Type, Boolean IsUpdate)
        {
            // Mapped links keep their attribute table, and GetAttributeVal reads part names, rise
            // and span from it when the link section is written.
            var CurrLink = new XMLMappedLinkInfo();
            CurrLink.InitDefault();

            CurrLink.ID = ID;
            CurrLink.Description = Desc;
            CurrLink.LinkAtributes = Attrib;
            CurrLink.Type = Type;
            CurrLink.IsUpdate = IsUpdate;
            // Replaces an earlier mapped link with the same ID, so an element seen first as new
            // and later as updated is logged with its last flag only.
            if (m_ListXMLMappedLinks.FirstOrDefault(CNode => CNode.ID == CurrLink.ID).ID != null)
                m_ListXMLMappedLinks.Remove(m_ListXMLMappedLinks.FirstOrDefault(CNode => CNode.ID == CurrLink.ID));
            m_ListXMLMappedLinks.Add(CurrLink);
        }
        /// <summary>
        /// Method for conveynce Link info
        /// </summary>
        /// <param name="ID">Link ID</param>
        /// <param name="IsUpdate"></param>
        public static void AddConveynceLink(string ID, Boolean IsUpdate)
        {
            // Conveyance records carry only an ID and an update flag. They count toward the
            // channel/pipe totals but write no line of their own in any section.
            ConveynceLinkInfo CurrLink = new ConveynceLinkInfo();
            CurrLink.Initdefault();
            CurrLink.ID = ID;
            CurrLink.IsUpdate = IsUpdate;
            if (m_ListConveynceLinkInfo.FirstOrDefault(CNode => CNode.ID == CurrLink.ID).ID != null)
                m_ListConveynceLinkInfo.Remove(m_ListConveynceLinkInfo.FirstOrDefault(CNode => CNode.ID == CurrLink.ID));
            m_ListConveynceLinkInfo.Add(CurrLink);
        }
        /// <summary>
        /// Method for added Control node info in list
        /// </summary>
        /// <param name="ID">Mapped Node ID</param>
        /// <param name="Desc">Mapped Node Description</param>
        /// <param name="Attrib">Mapped Node Attribute's hashtable</param>
        /// <param name="Type">Control Node Type</param>
        /// <param name="IsUpdate">is the node udate or new created</param>
        public static void AddXMLMappedControlNode(string ID, string Desc, Hashtable Attrib, CONTROL_NODE_TYPE Type, Boolean IsUpdate)
        {
            // The record's Type decides which control-node count it adds to and which format its
            // log line uses.
            var CurrControlLink = new XMLMappedControlNodeInfo();
            CurrControlLink.InitDefault();

            CurrControlLink.ID = ID;
            CurrControlLink.Description = Desc;
            CurrControlLink.LinkAtributes = Attrib;
            CurrControlLink.Type = Type;
            CurrControlLink.IsUpdate = IsUpdate;
            if (m_ListXMLMappedControlNode.FirstOrDefault(CNode => CNode.ID == CurrControlLink.ID).ID != null)
                m_ListXMLMappedControlNode.Remove(m_ListXMLMappedControlNode.FirstOrDefault(CNode => CNode.ID == CurrControlLink.ID));
            m_ListXMLMappedControlNode.Add(CurrControlLink);
        }
        /// <summary>
        /// Method for added  Mapping NOde
        /// </summary>
        /// <param name="ID">node id</param>
        /// <param name="Desc">node desc</param>
        /// <param name="Attrib">node attribute's hashtable</param>
        /// <param name="Type">node type</param>
        /// <param name="IsUpdate">is the node udate or new created</param>
        public static void AddXMLMappedNode(string ID, string Desc, Hashtable Attrib, NODE_TYPE Type, Boolean IsUpdate)
        {
            // The attribute table stored here is read for part names, and for inlets also subtype
            // and location, when the node section is written.
            var CurrNode = new XMLMappedNodeInfo();
            CurrNode.InitDefault();

            CurrNode.ID = ID;
            CurrNode.Description = Desc;
            CurrNode.LinkAtributes = Attrib;
            CurrNode.Type = Type;
            CurrNode.IsUpdate = IsUpdate;
            if (m_ListXMLMappedNode.FirstOrDefault(CNode => CNode.ID == CurrNode.ID).ID != null)
                m_ListXMLMappedNode.Remove(m_ListXMLMappedNode.FirstOrDefault(CNode => CNode.ID == CurrNode.ID));
            m_ListXMLMappedNode.Add(CurrNode);
        }

        /// <summary>
        /// Method to add Head Wall Node in List
        /// </summary>
        /// <param name="ID">Head wall Node's ID</param>
        /// <param name="Attrib">Atributes from STM File</param>
        /// <param name="IsUpdate">Is the node is updated or not</param>
        public static void AddHeadWallNode(string ID, Hashtable Attrib, Boolean IsUpdate)
        {
            // A head wall node counts as a junction in both totals and removes same-ID mapped
            // nodes, inlets and junctions during filtering. It gets no line in the node section.
            var NewHeadWallNode = new HeadWallNodeInfo();
            NewHeadWallNode.InitDefault();

            NewHeadWallNode.ID = ID;
            NewHeadWallNode.LinkAtributes = Attrib;
            NewHeadWallNode.IsUpdate = IsUpdate;
            if (m_ListHeadWallNode.FirstOrDefault(CNode => CNode.ID == NewHeadWallNode.ID).ID != null)
                m_ListHeadWallNode.Remove(m_ListHeadWallNode.FirstOrDefault(CNode => CNode.ID == NewHeadWallNode.ID));
            m_ListHeadWallNode.Add(NewHeadWallNode);
        }
        /// <summary>
        /// Method to add Head Wall Link IN List
        /// </summary>
        /// <param name="ID">Head Wall Link ID</param>
        /// <param name="Attrib">Atributes from STM File</param>
        /// <param name="IsUpdate">Is the node is updated or not</param>
        public static void AddHeadWallLink(string ID, Hashtable Attrib, Boolean IsUpdate)
        {
            // A head wall link counts toward the channel/pipe totals and removes same-ID mapped
            // links, control nodes and conveyance records during filtering. It gets no line in the
            // link section.
            var NewHeadWallLink = new HeadWallLinkInfo();
            NewHeadWallLink.InitDefault();

            NewHeadWallLink.ID = ID;
            NewHeadWallLink.LinkAtributes = Attrib;
            NewHeadWallLink.IsUpdate = IsUpdate;
            if (m_ListHeadWallLinks.FirstOrDefault(CNode => CNode.ID == NewHeadWallLink.ID).ID != null)
                m_ListHeadWallLinks.Remove(m_ListHeadWallLinks.FirstOrDefault(CNode => CNode.ID == NewHeadWallLink.ID));
            m_ListHeadWallLinks.Add(NewHeadWallLink);
        }
        #endregion Public Methods
    }
}
