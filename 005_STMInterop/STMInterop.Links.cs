/*
 * Turns each row of LineCollection into a link or control node of the SSA document in two passes.
 * The first pass builds an entity per row (a Culvert when the junction type is "6", otherwise a
 * Pipe, then finished by GetLink) and gives it handles and a label. When updating, it takes over
 * the handle, vertices and end nodes of the element that already has that label, then adds it to
 * Links or ControlNodes and logs it. The second pass finds each added element again by its ACAD
 * handle and writes its geometry, hydraulic values and connections: the downstream element's
 * upstream node, or a new free outfall, becomes its downstream node, and SetNodeData supplies its
 * upstream node. The passes must run in this order because a downstream reference can point at any
 * row, including a later one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.SSA.STMInterop.Properties;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    ///<summary>
    ///Contains methods for Interoperability
    /// </summary>
    public partial class STMInterop
    {
        /// <summary>
        /// Set the Link Data
        /// </summary>
        /// <param name="Document">SWM6Document	object</param>
        /// <param name="IsUpdateDoc">Bool to check for Updation or Addition.True for Document Updation</param>        
        private void SetLinkData(SSADocument Document, bool IsUpdateDoc)
        {
            // Rise and span read in the second pass and passed to SetShape as { rise, span }.
            double vYSym, vXSym;
            Entity vLinkEntity = null;
            Entity vLinkEntityExisting = null;
            SSALink vLink = null;
            string CAYLinkPart = string.Empty;
            // Set when an element with the row's label already exists. It is declared outside the
            // loop and cleared only at the end of the update branch, so its value and LinkName
            // carry into the rows that follow.
            bool ChangeNodePosition = false;
            string LinkName = string.Empty;
            bool IsNodeHeadWall = false;
            bool IsLinkFound;
            bool IsNodeRemoved = false;
            int iCounter;

            LinkTOCMethod mLinkTOCMethod;
            Hashtable mRowHashtable;

            // Only the first TotalLinks rows of LineCollection are read here, by position through
            // ElementAt, while the second pass walks the whole collection.
            for (iCounter = 0; iCounter < TotalLinks; iCounter++)
            {
                // Per-row state is reset before each row so that a part or match from the previous
                // row is not reused.
                IsLinkFound = false;
                CAYLinkPart = string.Empty;
                vLinkEntityExisting = null;
                mRowHashtable = LineCollection.ElementAt(iCounter);

                mLinkTOCMethod = new LinkTOCMethod();
                mLinkTOCMethod.InitDefault();
                // LINE_ID must be present: the Hashtable indexer returns null for a missing key,
                // and calling ToString on it throws.
                mLinkTOCMethod.LinkID = mRowHashtable[LINE_FIELDS.LINE_ID].ToString().Trim();

                // Only the presence of a key is tested, not its value. USER wins over TR55_M,
                // which wins over FAA_M, and when none is present the method set by InitDefault
                // stays.
                if (mRowHashtable.ContainsKey(LINE_FIELDS.USER))
                {
                    mLinkTOCMethod.CurrLinkTOCMethod = TOC_METHOD.USER_DEFINED;
                    mLinkTOCMethod.StrCurrLinkTOCMethod = string.Format("\"{0}\"", Resources.rsTOCMethodUser);
                }
                else if (mRowHashtable.ContainsKey(LINE_FIELDS.TR55_M))
                {
                    mLinkTOCMethod.CurrLinkTOCMethod = TOC_METHOD.TR55;
                    mLinkTOCMethod.StrCurrLinkTOCMethod = string.Format("\"{0}\"", Resources.rsTOCMethodTR55);
                }
                else if (mRowHashtable.ContainsKey(LINE_FIELDS.FAA_M))
                {
                    mLinkTOCMethod.CurrLinkTOCMethod = TOC_METHOD.FAA;
                    mLinkTOCMethod.StrCurrLinkTOCMethod = string.Format("\"{0}\"", Resources.rsTOCMethodFAA);
                }

                // Every row is logged, including rows with no method key.
                STMInteropLog.ListLinkTOCMethod.Add(mLinkTOCMethod);

                if (mRowHashtable.Contains(LINE_FIELDS.LINE_PART_ID))
                {
                    CAYLinkPart = mRowHashtable[LINE_FIELDS.LINE_PART_ID].ToString().Trim();
                }

                // When the part has no entry in the map, vLinkEntityExisting stays null and
                // GetLink receives null as its template.
                if (XMLMap.m_MapCivilToSSAType.Contains(CAYLinkPart))
                {
                    vLinkEntityExisting = XMLMap.m_MapCivilToSSAType[CAYLinkPart] as Entity;
                }

                // Only the exact text "6" after trimming selects a culvert, so "06" produces a
                // Pipe.
                if (mRowHashtable[LINE_FIELDS.JUNCTION_TYPE].ToString().Trim() == "6")
                {
                    //6 - CAY_Structure i.e. SWM6 type - Culvert
                    vLinkEntity = new Culvert();
                    IsNodeHeadWall = true;
                }
                else
                {
                    //Other than 6 all CAY_open_channel i.e. SWM6 type - Pipe
                    vLinkEntity = new Pipe();
                    IsNodeHeadWall = false;
                }

                //Name is updated for SOLLETRO Loading bug
                vLinkEntity.Label = mRowHashtable[LINE_FIELDS.LINE_ID].ToString().Trim();
                vLinkEntity.Label = vLinkEntity.Label.Replace(' ', (char)160);

                // Control nodes are searched first. A control node match sets both IsLinkFound and
                // ChangeNodePosition, while a link match sets only ChangeNodePosition. So
                // IsLinkFound means the existing element is a control node.
                if (Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, vLinkEntity.Label) == null)
                {
                    if (Document.GetLink(LINK_SEARCH_ON.ON_LABEL, vLinkEntity.Label) != null)
                    {
                        LinkName = vLinkEntity.Label;
                        ChangeNodePosition = true;
                    }
                }
                else
                {
                    IsLinkFound = true;
                    LinkName = vLinkEntity.Label;
                    ChangeNodePosition = true;
                }

                // Update the Simple Attributres and Vertices
                vLinkEntity = GetLink(Document, vLinkEntity, vLinkEntityExisting, mRowHashtable, IsNodeHeadWall, IsLinkFound);

                // The flag passed to the log marks rows whose label matched an existing element.
                if (IsNodeHeadWall)
                {
                    if (ChangeNodePosition)
                    {
                        STMInteropLog.AddHeadWallLink(vLinkEntity.Label, mRowHashtable, true);
                    }
                    else
                    {
                        STMInteropLog.AddHeadWallLink(vLinkEntity.Label, mRowHashtable, false);
                    }
                }
                else
                {
                    if (ChangeNodePosition)
                    {
                        STMInteropLog.AddConveynceLink(vLinkEntity.Label, true);
                    }
                    else
                    {
                        STMInteropLog.AddConveynceLink(vLinkEntity.Label, false);
                    }
                }

                // The handle comes from LINE_NO, so "17" gives "17". An unparsable value falls
                // back to GetNextHandle() + TotalLinks. The second pass finds the element again
                // through this handle.
                vLinkEntity.ACADHandle = mRowHashtable[LINE_FIELDS.LINE_NO].ToString().ToIntDef((int)Document.GetNextHandle() + TotalLinks).ToString();
                // A fresh entity handle, replaced below by the existing element's handle when an
                // update matches a label.
                vLinkEntity.EntityHandle = Document.GetNextHandle();

                if (vLinkEntity.Label.Length == 0)
                {
                    // Fallback label, so LINE_NO "17" gives "STMLink-17".
                    vLinkEntity.Label = "STMLink-" + vLinkEntity.ACADHandle;
                }

                //Reset back to avoid IM name updation
                if (IsUpdateDoc && ChangeNodePosition)
                {
                    // The label is set back to the matched name so that the element replaces,
                    // rather than duplicates, the one already in the document.
                    vLinkEntity.Label = LinkName;
                    // The handle, vertices and both end nodes are copied from the existing control
                    // node or link, so the new entity takes its identity and position in the
                    // network.
                    if (IsLinkFound)
                    {
                        vLinkEntity.EntityHandle = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, LinkName).EntityHandle;
                        ElementUtils.ElementUtils.SetVertices(vLinkEntity, Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, LinkName).ListVertices);
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, LinkName).FromNode, NODEPOSITION.UPSTREAM_NODE);
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, LinkName).ToNode, NODEPOSITION.DOWNSTREAM_NODE);
                    }
                    else
                    {
                        vLinkEntity.EntityHandle = Document.GetLink(LINK_SEARCH_ON.ON_LABEL, LinkName).EntityHandle;
                        ElementUtils.ElementUtils.SetVertices(vLinkEntity, Document.GetLink(LINK_SEARCH_ON.ON_LABEL, LinkName).Vertices);
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, Document.GetLink(LINK_SEARCH_ON.ON_LABEL, LinkName).FromNode, NODEPOSITION.UPSTREAM_NODE);
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, Document.GetLink(LINK_SEARCH_ON.ON_LABEL, LinkName).ToNode, NODEPOSITION.DOWNSTREAM_NODE);
                    }

                    // Removal comes after the copying, which still needs the lookup by label, and
                    // before the Add below. This keeps the old element as the only one carrying
                    // LinkName. IsNodeRemoved records whether Remove found it, and that result
                    // decides the log flag.
                    if (!IsLinkFound)
                    {
                        IsNodeRemoved = Document.Links.Remove(Document.GetLink(LINK_SEARCH_ON.ON_LABEL, LinkName));
                    }
                    else
                    {
                        IsNodeRemoved = Document.ControlNodes.Remove(Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, LinkName));
                    }

                    ChangeNodePosition = false;
                    // A placeholder upstream node replaces the FromNode copied above. SetNodeData
                    // supplies the real one at the end of the second pass, while the copied
                    // downstream node stays until then.
                    SSANode StartNodeTemp = new SSANode();
                    ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, StartNodeTemp, NODEPOSITION.UPSTREAM_NODE);

                    // EntityType picks the collection. An entity of any other type is not added to
                    // the document.
                    if (vLinkEntity.EntityType == ENTITY_TYPE.LINK)
                    {
                        Document.Links.Add((Link)vLinkEntity);
                        if (IsNodeRemoved)
                        {
                            // True logs the row as replacing an existing link; false logs it as an
                            // addition.
                            SetLinkLogInfo(CAYLinkPart, mRowHashtable, true);
                        }
                        else
                        {
                            SetLinkLogInfo(CAYLinkPart, mRowHashtable, false);
                        }
                    }
                    else if (vLinkEntity.EntityType == ENTITY_TYPE.CONTROL_NODE)
                    {
                        Document.ControlNodes.Add((ControlNode)vLinkEntity);
                        if (IsNodeRemoved)
                        {
                            SetControlNodeLogInfo(CAYLinkPart, mRowHashtable, true);
                        }
                        else
                        {
                            SetControlNodeLogInfo(CAYLinkPart, mRowHashtable, false);
                        }
                    }
                }
                else
                {
                    // When the row adds a new element, it gets the same placeholder upstream node
                    // and is always logged as an addition.
                    SSANode StartNodeTemp = new SSANode();
                    ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntity, StartNodeTemp, NODEPOSITION.UPSTREAM_NODE);

                    if (vLinkEntity.EntityType == ENTITY_TYPE.LINK)
                    {
                        Document.Links.Add((Link)vLinkEntity);
                        SetLinkLogInfo(CAYLinkPart, mRowHashtable, false);
                    }
                    else if (vLinkEntity.EntityType == ENTITY_TYPE.CONTROL_NODE)
                    {
                        Document.ControlNodes.Add((ControlNode)vLinkEntity);
                        SetControlNodeLogInfo(CAYLinkPart, mRowHashtable, false);
                    }
                }
            }

            CONVEYANCE_PHYSICAL_PROPERTIES physicalProps;
            int iCulvertCode;
            Outfall EndNode;

            //Setting Downstream Node
            foreach (Hashtable mLine in LineCollection)
            {
                long nLineNoDS;
                vLinkEntityExisting = null;
                // Same parse and fallback as the ACAD handle set in the first pass. A row whose
                // element cannot be found by this handle is skipped.
                nLineNoDS = mLine[LINE_FIELDS.LINE_NO].ToString().ToIntDef((int)Document.GetNextHandle() + TotalLinks);
                if (Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, nLineNoDS) != null)
                {
                    vLinkEntityExisting = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, nLineNoDS);
                }
                else if (Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, nLineNoDS) != null)
                {
                    vLinkEntityExisting = Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, nLineNoDS);
                }
                if (vLinkEntityExisting == null)
                {
                    continue;
                }
                Entity DSNode;
                // DOWNSTREAM_LINE_NO defaults to 0 when unparsable, and links are searched before
                // control nodes. When no element has the handle, DSNode stays null and an outfall
                // is created below.
                DSNode = Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, mLine[LINE_FIELDS.DOWNSTREAM_LINE_NO].ToString().ToIntDef(0));
                if (DSNode == null)
                {
                    DSNode = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, mLine[LINE_FIELDS.DOWNSTREAM_LINE_NO].ToString().ToIntDef(0));
                }

                if (vLinkEntityExisting.EntityType == ENTITY_TYPE.LINK)
                {
                    // vLink is the same object as vLinkEntityExisting, so SetShape keeps the
                    // element's current ShapeType and only its dimensions change.
                    vLink = (SSALink)vLinkEntityExisting;
                    // The properties are edited in a local and assigned back to
                    // vLink.PhysicalProps once all fields are set.
                    physicalProps = vLink.PhysicalProps;
                    // Defaults: length 400, both inverts 0.
                    physicalProps.Length = mLine[LINE_FIELDS.LINE_LENGTH].ToString().ToDoubleDef(400d);
                    //Setting the Nmaps
                    physicalProps.InletInvertElevation = mLine[LINE_FIELDS.INVERT_ELEV_UP].ToString().ToDoubleDef(0d);
                    physicalProps.OutletInvertElevation = mLine[LINE_FIELDS.INVERT_ELEV_DN].ToString().ToDoubleDef(0d);
                    // Rise and span default to 1. RISE "2" with SPAN "0" gives { 2, 1 }.
                    vYSym = mLine[LINE_FIELDS.RISE].ToString().ToDoubleDef(1d);
                    vXSym = mLine[LINE_FIELDS.SPAN].ToString().ToDoubleDef(1d);
                    if (vXSym <= 0) vXSym = 1d; // as GetLink does: a circular line's span may be 0

                    // After the span correction only the rise can fail this test. A rise of "0" or
                    // "-2" leaves the shape unchanged.
                    if (vYSym > 0 && vXSym > 0)
                    {
                        switch (vLink.Type)
                        {
                            case CONVEYANCE_TYPE.CULVERT:
                                // The culvert code is read before SetShape and written back after
                                // it only when it is zero or more.
                                iCulvertCode = ((Culvert)vLink).CulvertCode;
                                ((Culvert)vLink).SetShape(((Culvert)vLinkEntityExisting).ShapeType, new double[]{vYSym, vXSym});
                                if (!(iCulvertCode < 0))
                                {
                                    ((Culvert)vLink).CulvertCode = iCulvertCode;
                                }
                                break;

                            case CONVEYANCE_TYPE.OPEN_CHANNEL:
                                ((OpenChannel)vLink).SetShape(((OpenChannel)vLinkEntityExisting).ShapeType, new double[] {vYSym, vXSym});
                                break;

                            case CONVEYANCE_TYPE.PIPE:
                                ((Pipe)vLink).SetShape(((Pipe)vLinkEntityExisting).ShapeType, new double[] { vYSym, vXSym });
                                break;

                            // Any other conveyance type keeps its shape.
                            default:
                                //Tunnel not supported by XMLmap

                                break;
                        }
                    }

                    // Barrels default to 1 and Manning's n defaults to 0.015.
                    vLink.NumberOfBarrels = mLine[LINE_FIELDS.NO_BARRELS].ToString().ToIntDef(1);

                    physicalProps.ManningRoughness = mLine[LINE_FIELDS.N_VALUE].ToString().ToDoubleDef(0.015);

                    // When updating, the downstream node is always rewritten. When adding, a
                    // downstream node already present on the link is kept.
                    if (IsUpdateDoc)
                    {
                        if (DSNode != null)
                        {
                            // Taking the downstream element's upstream node joins the two elements
                            // at a shared node.
                            vLink.ToNode = ElementUtils.ElementUtils.GetNodeByPosition(DSNode, NODEPOSITION.UPSTREAM_NODE);
                        }
                        else
                        {
                            //Creating get node if downstream doesn't exist in the XML file
                            EndNode = new Outfall();
                            EndNode.EntityHandle = Document.GetNextHandle();
                            // The outfall is labelled "Out-1" plus the link label, so link "P1"
                            // gets "Out-1P1". Any node already holding that label is removed
                            // first, so a repeated import leaves one outfall per label.
                            EndNode.Label = "Out-1" + vLinkEntityExisting.Label;
                            RemoveNodeAtOutfall(Document, vLinkEntityExisting);
                            Node existNode = Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label);
                            if (existNode != null)
                            {
                                Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label));
                            }
                            vLink.ToNode = EndNode;
                            EndNode.NodeType = NODE_TYPE.OUTFALL;
                            // The outfall is placed at the downstream coordinates, each defaulting
                            // to 10000, and takes the link's outlet invert.
                            EndNode.InsertPoint.XCoor = mLine[LINE_FIELDS.X_CORD_DN].ToString().ToDoubleDef(10000d);
                            EndNode.InsertPoint.YCoor = mLine[LINE_FIELDS.Y_CORD_DN].ToString().ToDoubleDef(10000d);
                            EndNode.InvertElevation = physicalProps.OutletInvertElevation;
                            EndNode.OutfallType = OUTFALL_TYPE.FREE;
                            Document.Nodes.Add(EndNode);
                        }
                    }
                    else if (!IsUpdateDoc)
                    {
                        // When adding, the downstream node is resolved only if none is set yet,
                        // using the same shared-node or outfall rule as the update path.
                        if (vLink.ToNode == null)
                        {
                            if (DSNode != null)
                            {
                                vLink.ToNode = ElementUtils.ElementUtils.GetNodeByPosition(DSNode, NODEPOSITION.UPSTREAM_NODE);
                            }
                            else
                            {
                                EndNode = new Outfall();
                                EndNode.EntityHandle = Document.GetNextHandle();
                                EndNode.Label = "Out-1" + vLinkEntityExisting.Label;
                                RemoveNodeAtOutfall(Document, vLinkEntityExisting);
                                Node existNode = Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label);
                                if (existNode != null)
                                {
                                    Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label));
                                }
                                vLink.ToNode = EndNode;
                                EndNode.NodeType = NODE_TYPE.OUTFALL;
                                EndNode.InsertPoint.XCoor = mLine[LINE_FIELDS.X_CORD_DN].ToString().ToDoubleDef(10000d);
                                EndNode.InsertPoint.YCoor = mLine[LINE_FIELDS.Y_CORD_DN].ToString().ToDoubleDef(10000d);
                                EndNode.InvertElevation = physicalProps.OutletInvertElevation;
                                EndNode.OutfallType = OUTFALL_TYPE.FREE;
                                Document.Nodes.Add(EndNode);
                            }
                        }
                    }
                    // Writes back the edited physical properties.
                    vLink.PhysicalProps = physicalProps;
                }
                else
                {
                    ((ControlNode)vLinkEntityExisting).InvertElevation = mLine[LINE_FIELDS.INVERT_ELEV_UP].ToString().ToDoubleDef(0d);
                    if (vLinkEntityExisting is SSA.Data.Hydraulics.ControlNodes.Weir) ((SSA.Data.Hydraulics.ControlNodes.Weir)vLinkEntityExisting).CrestInvertElevation = ((ControlNode)vLinkEntityExisting).InvertElevation;
                    if (vLinkEntityExisting is SSA.Data.Hydraulics.ControlNodes.Orifice) ((SSA.Data.Hydraulics.ControlNodes.Orifice)vLinkEntityExisting).CrestElevation = ((ControlNode)vLinkEntityExisting).InvertElevation;
                    // A control node's downstream node is set whether or not the document is being
                    // updated.
                    if (DSNode != null)
                    {
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntityExisting, ElementUtils.ElementUtils.GetNodeByPosition(DSNode, NODEPOSITION.UPSTREAM_NODE), NODEPOSITION.DOWNSTREAM_NODE);
                    }
                    else
                    {
                        EndNode = new Outfall();
                        EndNode.EntityHandle = Document.GetNextHandle();
                        // Outfall built as for links, except that its invert comes from
                        // INVERT_ELEV_UP.
                        EndNode.Label = "Out-1" + vLinkEntityExisting.Label;
                        RemoveNodeAtOutfall(Document, vLinkEntityExisting);
                        Node existNode = Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label);
                        if (existNode != null)
                        {
                            Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, EndNode.Label));
                        }
                        ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntityExisting, EndNode, NODEPOSITION.DOWNSTREAM_NODE);
                        EndNode.NodeType = NODE_TYPE.OUTFALL;
                        EndNode.InsertPoint.XCoor = mLine[LINE_FIELDS.X_CORD_DN].ToString().ToDoubleDef(10000d);
                        EndNode.InsertPoint.YCoor = mLine[LINE_FIELDS.Y_CORD_DN].ToString().ToDoubleDef(10000d);
                        EndNode.InvertElevation = mLine[LINE_FIELDS.INVERT_ELEV_UP].ToString().ToDoubleDef(0d);
                        EndNode.OutfallType = OUTFALL_TYPE.FREE;
                        Document.Nodes.Add(EndNode);
                    }
                }

                // The placeholder upstream node set in the first pass is replaced by the node
                // SetNodeData returns for this row, for both links and control nodes.
                ElementUtils.ElementUtils.SetNodeByPosition(vLinkEntityExisting, SetNodeData(Document, mLine, vLinkEntityExisting, IsUpdateDoc), NODEPOSITION.UPSTREAM_NODE);
                // Subbasin data is applied last, after both end nodes are in place.
                SetSubbasinData(Document, mLine, vLinkEntityExisting, IsUpdateDoc);
            }
        }
    }
}
