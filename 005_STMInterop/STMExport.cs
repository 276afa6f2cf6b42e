/*
 * Exports the drainage model held in an SSADocument to a .STM storm sewer file, then writes a
 * readable log of how elements were counted and converted. ExportSTMFile drives the run. It stores
 * the document in m_SSADoc, clears the shared network lists and opens the trace writer
 * m_STMLogWriter, which every method here writes begin/end lines to. It then builds one entity
 * list per outfall, passes those lists to the link-index and writer steps, and finally calls
 * CreateSTMExportLog. That log reads the same m_SSADoc and trace writer, so it can only run inside
 * an export, after both are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Text;
using System.Threading;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.STMInterop;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    // This Class is use to create Hydraflow command (.STM).
    public partial class STMExport
    {
        // private variable declaration

        SSADocument m_SSADoc = null;
        /// <summary>
        /// Set from the document's DocTempPath at the start of each export; the default-data
        /// template "STMProjectFile.stm" is looked up by appending its name directly to this value.
        /// </summary>
        string m_TempPath = string.Empty;
        List<LinkInfo> m_ListLinkInfo = null;

        /// <summary>
        /// Holds one entity list per outfall node, built and reversed in ExportSTMFile and then
        /// handed as a whole to SetLinkInfo and ExportLinkData.
        /// </summary>
        List<List<SOLLETRO.Data.Entity>> m_NetworkLinkList = new List<List<Entity>>();

        /// <summary>
        /// Cleared at the start of every export, together with m_NetworkLinkList and
        /// m_NetworkInfoOutfall, so a second export on the same instance does not see entities from
        /// the first.
        /// </summary>
        List<SOLLETRO.Data.Entity> m_CheckedLinkList = new List<Entity>();
        List<NetworkInfo> m_ExistingNetworks = new List<NetworkInfo>();
        List<OutfallNetWorkInfo> m_NetworkInfoOutfall = new List<OutfallNetWorkInfo>();


        // Create STM Export log
        private void CreateSTMExportLog(string LogFilePath, string STMFilepath)
        {
            StreamWriter objLogWriter = null;
            List<Junction> lstJunctions = null;
            Areas areas = null;
            List<Outfall> lstOutfalls = null;
            List<Inlet> lstInlets = null;
            List<StorageNode> lstStorageNodes = null;
            Links links = null;
            List<FlowDiversion> lstFlowDiversions = null;
            ControlNodes controlNodes = null;
            ControlNodes orificeNodes = null;
            ControlNodes weirNodes = null;
            ControlNodes outletNodes = null;

            int OutletLinks;
            String OutletLinkList;
            OpenChannel OpenLink;
            Pipe PipeLink;
            Culvert CulvertLink;
            bool isElementEstExport = false;
            bool isTOCEstExport = false;
            bool isTransformedLinkExport = false;
            bool isSummarySectionExport = false;
            bool isModifyNodeExport = false;
            double subbasinarea = 0.0;
            double weightedrunoff = 0.0;
            double timeofconc = 0.0;
            string OldLabel = string.Empty;
            IEnumerable<Subbasin> LSubbasins = null;
         
            // Records the builder length just before each optional section, so that section can be
            // cut out again if nothing under its header was written.
            int TempDataLength = 0;
            StringBuilder STMLog = new StringBuilder();
            m_STMLogWriter.WriteLine("CreateSTMExportLog begin");
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(LogFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                }

                if (File.Exists(LogFilePath))
                {
                    File.Delete(LogFilePath);
                }

                // The whole log is built in STMLog and written in one call near the end, so this
                // file stays empty if anything fails before then.
                objLogWriter = new StreamWriter(LogFilePath, false, Encoding.Default);

                // Headings are underlined with ReturnCharacterLine, which makes the rule exactly
                // as long as the heading text.
                STMLog.AppendLine(Properties.Resources.rsHydraflowStormSewersExportLogFile);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsHydraflowStormSewersExportLogFile,'-'));
                
                STMLog.AppendLine();
                STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsFilename, Path.GetFileName(STMFilepath)));
                
                STMLog.AppendLine();
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsExported, '*'));
                STMLog.AppendLine(Properties.Resources.rsElementsExported);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsElementsExported, '*'));


                // Each collection is fetched once and reused by the sections below; the count
                // lines check them for null before use.
                lstJunctions = m_SSADoc.GetJunctions();
                areas = m_SSADoc.Areas;
                lstOutfalls = m_SSADoc.GetOutfallNodes();
                lstInlets = m_SSADoc.GetInletNodes();
                links = m_SSADoc.Links;
                lstFlowDiversions = m_SSADoc.GetFlowDiversionNodes();
                orificeNodes = m_SSADoc.GetControlNodes(CONTROL_NODE_TYPE.ORIFICE);
                weirNodes = m_SSADoc.GetControlNodes(CONTROL_NODE_TYPE.WEIR);
                outletNodes = m_SSADoc.GetControlNodes(CONTROL_NODE_TYPE.OUTLET);
                // controlNodes is filled with pump nodes only; it is reported and iterated as
                // pumps below.
                controlNodes = m_SSADoc.GetControlNodes(CONTROL_NODE_TYPE.PUMP);
                lstStorageNodes = m_SSADoc.GetStorageNodes();
               

                // A count line is written only when its collection is non-null and non-empty, so
                // an empty model leaves the Elements Exported heading with no lines under it.
                if (areas != null)
                {
                    if (areas.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfSubbasins, areas.Count));
                        isElementEstExport = true;
                    }
                }

                if (lstJunctions != null)
                {
                    if (lstJunctions.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfJunctions, lstJunctions.Count));
                        isElementEstExport = true;
                    }
                }

                if (lstOutfalls != null)
                {
                    if (lstOutfalls.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfOutfalls, lstOutfalls.Count));
                        isElementEstExport = true;
                    }
                }

                if (lstStorageNodes != null)
                {
                    if (lstStorageNodes.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfStorageNodes, lstStorageNodes.Count));
                        isElementEstExport = true;
                    }
                }

                if (links != null)
                {
                    if (links.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfChannelPipes, links.Count));
                        isElementEstExport = true;
                    }
                }

                if (lstInlets != null)
                {
                    if (lstInlets.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfInlets, lstInlets.Count));
                        isElementEstExport = true;
                    }
                }

                if (lstFlowDiversions != null)
                {
                    if (lstFlowDiversions.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfFlowDiversions, lstFlowDiversions.Count));
                        isElementEstExport = true;
                    }
                }

                if (controlNodes != null)
                {
                    if (controlNodes.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfPumps, controlNodes.Count));
                        isElementEstExport = true;
                    }
                }

                if (orificeNodes != null)
                {
                    if (orificeNodes.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfOrifices, orificeNodes.Count));
                        isElementEstExport = true;
                    }
                }

                if (outletNodes != null)
                {
                    if (outletNodes.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfOutlets, outletNodes.Count));
                        isElementEstExport = true;
                    }
                }

                if (weirNodes != null)
                {
                    if (weirNodes.Count > 0)
                    {
                        STMLog.AppendLine(string.Format("{0}{1}", Properties.Resources.rsExportNumberOfWeirs, weirNodes.Count));
                        isElementEstExport = true;
                    }
                }

                // remember current length of string for future reference
                TempDataLength = STMLog.Length;

                // The Summary header is appended provisionally; if no TOC or multi-outlet entry
                // sets isTOCEstExport, everything from TempDataLength onward, header included, is
                // removed again.
                STMLog.AppendLine();
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '*'));
                STMLog.AppendLine(Properties.Resources.rsSummary);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '*'));

                // This message does not set isTOCEstExport, so it is dropped along with the
                // section when no TOC or multi-outlet line follows.
                if (m_IsCivilMappingFileFound == false)
                {
                    STMLog.AppendLine(string.Format(Properties.Resources.rsCouldNotFindMappingDefinitionFile, GetCivilMappingDefinitionFile()));
                }

                // Each of the five listed methods is reported as exported as the user method; any
                // other method adds no line here.
                switch (m_SSADoc.ProjectOptions.TimeofConc)
                {
                    case TOC_METHOD.TR55_SHEET_FLOW:
                    case TOC_METHOD.KIRPICH:
                    case TOC_METHOD.NRCS_UPLAND_OVERLAND_FLOW:
                    case TOC_METHOD.USER_DEFINED:
                    case TOC_METHOD.WEIGHTED_SUB:
                        STMLog.AppendLine(string.Format(Properties.Resources.rsTimeOfConcentrationMethodIsAndExportedAs, m_SSADoc.ProjectOptions.TimeofConc, Properties.Resources.rsTOCMethodUser));
                        isTOCEstExport = true;
                        break;
                }

                // Every node is checked, and only nodes with more than one outgoing link or
                // control node are reported. For example, a node feeding L1 and L2 gives the list
                // "L1,L2" with a count of 2.
                foreach (Node objCurrNode in m_SSADoc.Nodes)
                {
                    // A ref argument must be definitely assigned, so the counter is set before
                    // each call; GetOutletLinkList then overwrites it.
                    OutletLinks = 0;
                    OutletLinkList = GetOutletLinkList(objCurrNode, ref OutletLinks);
                    if (OutletLinks > 1)
                    {
                        STMLog.AppendLine(string.Format(Properties.Resources.rsNodeHaveOutletLinksSoLinksAreExportedAs, objCurrNode.Label, OutletLinks,OutletLinkList));
                        isTOCEstExport = true;
                    }
                }

                // Deleting TOC Section if nothing is written in file
                if (!isTOCEstExport)
                {
                    // Cuts the builder back to the mark. For example, with a mark of 480 and a
                    // current length of 560, Remove(480, 80) deletes only the header that was just
                    // added.
                    STMLog.Remove(TempDataLength, STMLog.Length - TempDataLength);
                }

                // remember current length of string for future reference
                TempDataLength = STMLog.Length;
                // The link section is provisional in the same way and is kept only if a conversion
                // line below sets isTransformedLinkExport.
                STMLog.AppendLine();
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsLinkSection, '-'));
                STMLog.AppendLine(Properties.Resources.rsLinkSection);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsLinkSection, '-'));
                // Every open channel and every direct link is reported, but pipes and culverts
                // only for the shapes listed below; links of any other type or shape add nothing.
                foreach (SSALink objCurLink in m_SSADoc.Links)
                {
                    switch (objCurLink.Type)
                    {
                        case CONVEYANCE_TYPE.OPEN_CHANNEL:
                            // The as-cast returns null when the object is not of the class its
                            // Type suggests, and in that case nothing is logged for the link.
                            OpenLink = objCurLink as OpenChannel;
                            if (OpenLink != null)
                            {
                                STMLog.AppendLine(string.Format(Properties.Resources.rsLinkOfTypeOpenChannelExportedAsLineWith, objCurLink.Label));
                                isTransformedLinkExport = true;
                            }
                            break;

                        case CONVEYANCE_TYPE.PIPE:
                            PipeLink = objCurLink as Pipe;
                            if (PipeLink != null)
                            {
                                // Pipe shapes not in this list fall through the switch and produce
                                // no log line.
                                switch (PipeLink.ShapeType)
                                {
                                    case PIPE_SHAPE_TYPE.ARCH_STANDARD:
                                    case PIPE_SHAPE_TYPE.ARCH_STEEL_CORRUGATED_PLATE:
                                    case PIPE_SHAPE_TYPE.BOXCULVERT:
                                    case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                    case PIPE_SHAPE_TYPE.STANDARD:
                                    case PIPE_SHAPE_TYPE.STEEL_CORRUGATED_PLATE:
                                    case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_UNCONFINED:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_TRAPEZOIDAL:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_BOTTOM:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_DITCH:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_OVERBANK:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_TRIANGULAR:
                                    case PIPE_SHAPE_TYPE.CHANNEL_FLOOR_TRAPEZOIDAL_SECTION:
                                        STMLog.AppendLine(string.Format(Properties.Resources.rsLinkOfTypePipeExportedAsLineWithCircular, objCurLink.Label));
                                        isTransformedLinkExport = true;
                                        break;
                                }
                            }
                            break;

                        case CONVEYANCE_TYPE.CULVERT:
                            CulvertLink = objCurLink as Culvert;
                            if (CulvertLink != null)
                            {
                                switch (CulvertLink.ShapeType)
                                {
                                    case CULVERT_SHAPE_TYPE.CHANNEL_FLOOR_CULVERT_OPEN:
                                    case CULVERT_SHAPE_TYPE.CHANNEL_FLOOR_CULVERT_FULL_AREA:
                                        STMLog.AppendLine(string.Format(Properties.Resources.rsLinkOfTypeCulvertExportedAsLineWithCircular, objCurLink.Label));
                                        isTransformedLinkExport = true;
                                        break;
                                }
                            }
                            break;

                        case CONVEYANCE_TYPE.DIRECT:
                            STMLog.AppendLine(string.Format(Properties.Resources.rsLinkOfTypeDirectExportedAsLineWithCircular, objCurLink.Label));              
                            isTransformedLinkExport = true;
                            break;
                    }
                }

                // Each orifice, weir and pump is reported as converted; the foreach casts every
                // element of the collection to the named control node class.
                if (orificeNodes != null)
                {
                    foreach (Orifice objCurOrifice in orificeNodes)
                    {
                        STMLog.AppendLine(string.Format(Properties.Resources.rsOrificeExportedAsLineWithCircularLink, objCurOrifice.Label));
                        isTransformedLinkExport = true;
                    }
                }

                if (weirNodes != null)
                {
                    foreach (Weir ObjCurWeir in weirNodes)
                    {
                        STMLog.AppendLine(string.Format(Properties.Resources.rsWeirExportedAsLineWithCircularLink, ObjCurWeir.Label));
                        isTransformedLinkExport = true;
                    }
                }

                if (controlNodes != null)
                {
                    foreach (Pump objPump in controlNodes)
                    {
                        STMLog.AppendLine(string.Format(Properties.Resources.rsPumpExportedAsLineWithCircularLink, objPump.Label));
                        isTransformedLinkExport = true;
                    }
                }

                // Cuts the link section, header included, if no link or control node was reported.
                if (!isTransformedLinkExport)
                {
                    STMLog.Remove(TempDataLength, STMLog.Length - TempDataLength);
                 }
                // remember current length of string for future reference
                TempDataLength = STMLog.Length;
                // This second Summary block uses '-' rules, unlike the '*' summary above, and
                // holds the merged-subbasin lines.
                STMLog.AppendLine();
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '-'));
                STMLog.AppendLine(Properties.Resources.rsSummary);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsSummary, '-'));

              

                // A node with two or more subbasins is reported as one equivalent subbasin. Labels
                // are joined with commas, areas are summed, the runoff coefficient is
                // area-weighted and the largest TOC is kept. For example, areas 2.0 at 0.5 and 3.0
                // at 0.8 give an area of 5.0 and a coefficient of (1.0+2.4)/5.0 = 0.68.
                foreach (Node objCurrNode in m_SSADoc.Nodes)
                {
                    LSubbasins = null;
                    LSubbasins = GetSubbasin(objCurrNode);
                    if (LSubbasins == null)
                        continue;
                    else
                    {
                        if (LSubbasins.Count() < 2)
                            continue;
                        else
                        {
                            // The totals and the label list are reset for each node so values from
                            // one node never carry into the next.
                            subbasinarea = 0.0;
                            weightedrunoff = 0.0;
                            timeofconc = 0.0;
                            isSummarySectionExport = true;
                            OldLabel = string.Empty;
                            foreach (Subbasin objTempObj in LSubbasins)
                            {
                                OldLabel = OldLabel + objTempObj.Label + ",";
                                subbasinarea = subbasinarea + objTempObj.AreaMeasured;
                                weightedrunoff = weightedrunoff + objTempObj.AreaMeasured * objTempObj.GetWeightedRunoffCoeff();
                                // Keeps the longest time of concentration rather than a sum or an
                                // average; values 10 and 15 give 15.
                                if (timeofconc < objTempObj.TimeofConc)
                                    timeofconc = objTempObj.TimeofConc;
                            }

                            // These are doubles, so a total area of zero gives NaN instead of
                            // throwing.
                            weightedrunoff = weightedrunoff / subbasinarea;
                            // Drops the trailing comma; the list always has at least two labels
                            // here, so the string is never empty.
                            OldLabel = OldLabel.Remove(OldLabel.Length - 1, 1);

                            // Both branches pass the same format and values, so the unit system
                            // does not change this line.
                            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.US)
                            {
                                STMLog.AppendLine(string.Format(Properties.Resources.rsSubbasinsAreExportedAsOneEquivalentSubbassin, OldLabel, subbasinarea, weightedrunoff, timeofconc));
                            }
                            else
                            {
                                STMLog.AppendLine(string.Format(Properties.Resources.rsSubbasinsAreExportedAsOneEquivalentSubbassin, OldLabel, subbasinarea, weightedrunoff, timeofconc));

                            }

                        }
                    }
                }

                // Cuts the merged-subbasin block if no node had two or more subbasins.
                if (!isSummarySectionExport)
                {
                    STMLog.Remove(TempDataLength, STMLog.Length - TempDataLength);
                }

                // remember current length of string for future reference
                TempDataLength = STMLog.Length;
                // The node section lists storage nodes and flow diversions converted to manhole
                // inlets, and is removed if there are none.
                STMLog.AppendLine();
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsNodeSection, '-'));
                STMLog.AppendLine(Properties.Resources.rsNodeSection);
                STMLog.AppendLine(ReturnCharacterLine(Properties.Resources.rsNodeSection, '-'));

                foreach (StorageNode objCurrStorageNode in lstStorageNodes)
                {
                    STMLog.AppendLine(string.Format(Properties.Resources.rsStorageNodeExportedAsManholeInletType, objCurrStorageNode.Label));
                    isModifyNodeExport = true;
                }

                foreach (FlowDiversion lstobjFlowDiversion in lstFlowDiversions)
                {
                    STMLog.AppendLine(string.Format(Properties.Resources.rsFlowDiversionExportedAsManholeInletType, lstobjFlowDiversion.Label));
                    isModifyNodeExport = true;
                }

                if (!isModifyNodeExport)
                {
                    STMLog.Remove(TempDataLength, STMLog.Length - TempDataLength);
                }

                // The end marker is appended whether or not any optional section survived.
                STMLog.AppendLine();
                STMLog.AppendLine(Properties.Resources.rsEndOfFile);

                // STMLog goes through the object overload of WriteLine, which writes its text;
                // Close then flushes it to disk.
                objLogWriter.WriteLine(STMLog);
                objLogWriter.Close();
                m_STMLogWriter.WriteLine("CreateSTMExportLog end");
            }
            catch
            {
                // Rethrows the original exception with its stack trace kept, so the caller sees
                // the real failure.
                throw;
            }
    
        }

        // Get outlet-link list
        string GetOutletLinkList(Node FromNode, ref int NumOutLetLink)
        {
            // Only entities leaving the node are counted: links or control nodes in
            // ConnectingLinks whose FromNode is this node. Entries of any other entity type are
            // skipped.
            string OutletLinkList = string.Empty;
            ArrayList objArray;
            int intOutletLinks = 0;

            m_STMLogWriter.WriteLine("GetOutletLinkList begin");

            objArray = FromNode.ConnectingLinks;
            foreach (Entity objEntity in objArray)
            {
                if (objEntity.EntityType == ENTITY_TYPE.LINK)
                {
                    SSALink objLink = objEntity as SSALink;
                    if (objLink != null)
                    {
                        if (objLink.FromNode == FromNode)
                        {
                            OutletLinkList = OutletLinkList + objLink.Label + ",";
                            ++intOutletLinks;
                        }
                    }
                }
                else if (objEntity.EntityType == ENTITY_TYPE.CONTROL_NODE)
                {
                    ControlNode objControlnode = objEntity as ControlNode;
                    if (objControlnode != null)
                    {
                        if (objControlnode.FromNode == FromNode)
                        {
                            OutletLinkList = OutletLinkList + objControlnode.Label + ",";
                            ++intOutletLinks;
                        }
                    }
                }
            }

            // Trims the trailing comma; when no outlet was found the list stays empty and the
            // count is 0.
            if (OutletLinkList.Length > 0)
            {
                OutletLinkList = OutletLinkList.Remove(OutletLinkList.Length - 1, 1);
            }

            // The count goes back through the ref parameter while the labels are the return value,
            // so callers get both from one pass.
            NumOutLetLink = intOutletLinks;

            m_STMLogWriter.WriteLine("GetOutletLinkList end");
            return OutletLinkList;
        }

        // Return a line of the given symbol as long as the given text
        private string ReturnCharacterLine(string DataString, char Symbol)
        {
            m_STMLogWriter.WriteLine("ReturnCharacterLine begin");
            string stringLine = CONST_EMPTYSTRING;
            // Appends one Symbol to CONST_EMPTYSTRING for each character of DataString, so a
            // 7-character heading gets seven symbols added.
            for (int i = 0; i < DataString.Length; i++)
            {
                stringLine = stringLine + Symbol;
            }
            m_STMLogWriter.WriteLine("ReturnCharacterLine end");
            return stringLine;
        }

        // create STM file name
        private string CreateSTMFileName()
        {
            string STMFilename = string.Empty;
            m_STMLogWriter.WriteLine("CreateSTMFileName begin");
            STMFilename = "STM Export ";
            // The parts are not zero-padded, the time uses milliseconds in place of seconds, and
            // each part reads DateTime.Now separately, so the parts may come from slightly
            // different instants.
            STMFilename = STMFilename + string.Format("{0}-{1}-{2} {3}{4}{5}.log", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Millisecond);
            m_STMLogWriter.WriteLine("CreateSTMFileName end");
            return STMFilename;
        }

        /// <summary>
        /// Creates .STM file.
        /// </summary>
        /// <param name="SSADocument">Instance of the SOLLETROProject.</param>
        /// <param name="STMFilepath">File path to which .STM file is to be saved.</param>
        /// <returns>WRITE_ERROR_CODES</returns>
        public WRITE_ERROR_CODES ExportSTMFile(SSADocument SSADocument, string STMFilepath)
        {
            List<Node> OutfallNodeList;
            List<Entity> NetworkList;
            StreamWriter objSTMWriter = null;
            string strErrors = string.Empty;
            StringBuilder strSTMText;
            int intTotalNoOflinks = 0;
            try
            {
                //Setting App culture
                SSA.Data.Utils.SetThreadCulture(Thread.CurrentThread);

                // The document is stored first because every helper, including the log writer,
                // reads m_SSADoc and not a parameter.
                m_SSADoc = SSADocument;
                m_NetworkLinkList.Clear();
                m_CheckedLinkList.Clear();
                m_NetworkInfoOutfall.Clear();

                // Define path for log file
                m_STMLogWriter = new StreamWriter(Path.Combine(Path.GetDirectoryName(m_SSADoc.FilePath), "STMLog.log"), false, Encoding.Default);
 

                // The trace file STMLog.log opened just above sits beside the document and is
                // overwritten on every run. The finally block closes it on every path, early
                // returns included.
                m_STMLogWriter.WriteLine("ExportSTMFile begin");

                // define working directory
                m_TempPath = m_SSADoc.DocTempPath;
                strSTMText = new StringBuilder();

                // if SSADocument is null then return from Export method
                if (m_SSADoc == null)
                {
                    // Returning inside try still runs finally, so the trace writer is closed.
                    return WRITE_ERROR_CODES.SUCCESS;
                }


                // Checking existing of folder if not then directory will be created;

                if (!Directory.Exists(Path.GetDirectoryName(STMFilepath)))
                {
                    // The target folder is created when missing, because the StreamWriter below
                    // cannot create folders.
                    Directory.CreateDirectory(Path.GetDirectoryName(STMFilepath));
                }

                if (File.Exists(STMFilepath))
                {
                    File.Delete(STMFilepath);
                }

                // Reading mapping file
                ReadMappingDefinitions();
                
                //Reading file in write mode
                objSTMWriter = new StreamWriter(STMFilepath, false, Encoding.Default);

                // By now the .STM file has been opened and truncated, so this early SUCCESS return
                // leaves it empty after the warning.
                if (m_SSADoc.Links.Count == 0 && m_SSADoc.ControlNodes.Count == 0)
                {
                   MessageBox.Show(Properties.Resources.rsDrainageSystemDoesNotHaveAnyOutfallNodeCon, Properties.Resources.rsCaptionAutodeskStormSanitaryAnalysis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                   return WRITE_ERROR_CODES.SUCCESS;
                }

               // The bypass link handles are fetched before any network is built, because
               // CreateNetworkList receives them for every outfall.
               m_ByPassLinkList = GetByPassLinkHandles();

                // Retrieve outfalls from drainage system
                OutfallNodeList = GetOutfallNodes();

                // Read default data from template .stm file
                ReadDefaultSTMData(m_TempPath + "STMProjectFile.stm");

                // A network list list composed of links and nodes.
                // Prepare network list list for every outfall node.
                foreach (Node Outfall in OutfallNodeList)
                {
                    // List of links and nodes for each outfall network.
                    NetworkList = new List<Entity>();

                    // A node must have atleast 1 outlet link.
                    if (Outfall.ConnectingLinks.Count > 0)
                    {
                        // Prepare input network list.
                        foreach (Entity objOutLetLink in Outfall.ConnectingLinks)
                        {
                            // The same NetworkList is passed for every entity connected to this
                            // outfall, so all of its branches are gathered in one list tagged with
                            // the outfall label.
                            CreateNetworkList(objOutLetLink, Outfall, NetworkList, m_ByPassLinkList, Outfall.Label);
                        }
                    }
                   
                    // Counts every entry, links and nodes alike, across all outfalls; the total
                    // goes to WriteProjectData. An outfall with no connections still adds an empty
                    // list.
                    intTotalNoOflinks = intTotalNoOflinks + NetworkList.Count;
                    // Reversing network list so that
                    // the first link in list will be
                    // discharging outfall link
                    NetworkList.Reverse();

                    // add network list to list of networks
                    // which each containing links and nodes.
                    m_NetworkLinkList.Add(NetworkList);
                }

                // Checked after the loop, which does nothing when there are no outfalls. Unlike
                // the no-links case, this path returns UNHANDLED_EXCEPTION.
                if (OutfallNodeList.Count == 0)
                {
                    MessageBox.Show(Properties.Resources.rsDrainageSystemDoesNotHaveAnyOutfallNode, Properties.Resources.rsCaptionAutodeskStormSanitaryAnalysis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return WRITE_ERROR_CODES.UNHANDLED_EXCEPTION;
                }


                // Set and get Indexes of links of outfall network
                SetLinkInfo(m_NetworkLinkList);

                //exporting project data
                WriteProjectData(objSTMWriter, intTotalNoOflinks);

                // The order of the writer calls below is the order of the sections in the file:
                // project data, link data, IDF data, then the end marker.
                ExportLinkData(objSTMWriter, m_NetworkLinkList);

                //exporting Intensity Duration frequency data
                WriteIDFData(objSTMWriter);

                // strSTMText holds only the closing blank line and end marker written after the
                // IDF data.
                strSTMText.AppendLine();
                strSTMText.Append(Properties.Resources.rsEndOfFile);

                // Write text to STM file.
                objSTMWriter.WriteLine(strSTMText);

                //Creating log for STM Export
                CreateSTMExportLog(Path.Combine(Path.GetDirectoryName(m_SSADoc.FilePath), "STM Export.log"), STMFilepath);

               
                // The export log was written while m_SSADoc and the trace writer were still set,
                // which CreateSTMExportLog needs.
                m_STMLogWriter.WriteLine("ExportSTMFile end");

 
            }
            finally
            {
                // objSTMWriter is still null when the method returns before it is opened, so it is
                // closed only when it was created.
                if (objSTMWriter != null)
                    objSTMWriter.Close();
                 m_STMLogWriter.Close();
            }

            // Reached only when no early return or exception occurred, after both writers have
            // been closed.
            return WRITE_ERROR_CODES.SUCCESS;
        }
    }
}
