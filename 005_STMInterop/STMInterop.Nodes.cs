/*
 * Builds or replaces the upstream node of a link from one parsed import line, which arrives as a
 * Hashtable keyed by LINE_FIELDS. SetNodeData first picks a working node: a duplicate of a
 * template entity mapped from the line's junction part ID, or else the link's current upstream
 * node. It labels that node, looks for a stored node with the same label, and either refreshes the
 * stored node or fills the working node from the line's coordinates, elevations and known flow.
 * Then either the duplicated template's kind or the line's junction type code decides whether the
 * result is a junction or an inlet with a fixed manufacturer and type, and SetInletData fills the
 * inlet details. Where a junction or inlet is produced, any stored node with the same label is
 * removed before the new node is added to Document.Nodes and references are moved to it, and the
 * outcome is recorded in STMInteropLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.ElementUtils;
using NODE_TYPE = Autodesk.SOLLETRO.Data.NODE_TYPE;
using ENTITY_TYPE = Autodesk.SOLLETRO.Data.ENTITY_TYPE;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using System.Collections;
using System.Linq.Expressions;
using UnitMapperLib;
namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMInterop
    {
        /// <summary>
        /// Returns the node built or refreshed for this line; on most paths it is also set as
        /// CurrEntLink's upstream node. CurrLine must hold JUNCTION_TYPE and INLET_ID, plus the
        /// coordinate, elevation and KNOWN_Q fields on the paths that read them: the Hashtable
        /// indexer yields null for a missing key, and the ToString call that follows then throws.
        /// IsUpdate matters only when a node with the same label is already stored. In that case
        /// the stored node is refreshed from the line and its values are copied onto the
        /// replacement.
        /// </summary>
        private Node SetNodeData(SSADocument Document, Hashtable CurrLine, Entity CurrEntLink, bool IsUpdate)
        {
            // Working node: a duplicate of a mapped template or the link's current upstream node.
            // Line values and the label are written onto it, and it is the source for new
            // junctions and inlets.
            SSANode SSANode;
            // Template entity found through XMLMap for this line's junction part ID; it stays null
            // when the map has no entry for the ID.
            Entity CurrentEntity = null;
            string JunctionID = string.Empty;
            // True only when a mapped node template was duplicated. It sends the end of the method
            // to the template branch instead of the junction type switch, and SetInletData
            // receives it as a flag.
            bool ChangeNodeToInlet = false;
            // Stored node whose label matches the new label, or null when the document has none.
            SSANode CurrentNode = null;
            // Set from the result of Document.Nodes.Remove, so it is true only when a stored node
            // with the label was actually removed before the new inlet is added; the log receives
            // it as the update flag.
            bool NodeUpdated = false;
            double M_To_Feet = 1;
            UnitMapperLib.UnitLookupClass conversion = new UnitMapperLib.UnitLookupClass();
            if (Document.ProjectOptions.UnitSystem == Autodesk.SOLLETRO.SSA.Data.UNIT_SYSTEM.US)
            {
                M_To_Feet = conversion.ConversionFactor[UNIT_ID.LINEAR_DIMENSIONS, UNIT_SYSTEM_TYPE.METRIC,
                    UNIT_SYSTEM_TYPE.US];
            }
            else
            {
                M_To_Feet = 1;
            }


            if (CurrLine.Contains(LINE_FIELDS.JUNCTION_PART_ID))
            {
                // The ID is trimmed so surrounding spaces in the line do not stop the XMLMap
                // lookup from matching; for example " J1 " is looked up as "J1".
                JunctionID = CurrLine[LINE_FIELDS.JUNCTION_PART_ID].ToString().Trim();
            }

            if (XMLMap.m_MapCivilToSSAType.Contains(JunctionID))
            {
                CurrentEntity = XMLMap.m_MapCivilToSSAType[JunctionID] as Entity;
            }
            
            // A template is used only when it is a node entity and the line's junction type code
            // is not 6. With code 6 the link's existing upstream node is reused even if a template
            // is mapped for the ID.
            if (CurrentEntity != null && CurrentEntity.EntityType == ENTITY_TYPE.NODE && CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef() != 6)
            {
                // Edits below go to the duplicate, so the mapped template held in XMLMap is not
                // changed by this line.
                SSANode = (SSANode)SSADocument.Duplicate(CurrentEntity);
                ChangeNodeToInlet = true;
                // A template inlet listed in m_MapInletToCaptureCurve gets the handle of the curve
                // whose label the map gives. If no curve has that label, the copy keeps the
                // CurveHandle it was duplicated with.
                if (((SSANode)CurrentEntity).NodeType == NODE_TYPE.INLET && XMLMap.m_MapInletToCaptureCurve.Contains(CurrentEntity))
                {
                    Curve _capturecurve = Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, XMLMap.m_MapInletToCaptureCurve[CurrentEntity]);
                    if (_capturecurve != null)
                    {
                        ((Inlet)SSANode).CurveHandle = _capturecurve.EntityHandle;
                    }
                }
            }
            else
            {
                // Without a usable template the link's current upstream node object is edited
                // directly, so the label and field writes below change that node before it is
                // replaced.
                SSANode = (SSANode)ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE);
            }
            SSANode.Label = CurrLine[LINE_FIELDS.INLET_ID].ToString();
            // Spaces become non-breaking spaces (U+00A0), so an inlet ID "IN 5" is stored and
            // searched as "IN" + U+00A0 + "5". The lookup on the next line uses this converted
            // label, so stored labels must be in the same form to match.
            SSANode.Label = SSANode.Label.Replace(' ', '\u00A0');
            // This label match decides whether the line refreshes a stored node or creates a new
            // one. The result also drives logging, the copying of handle and values, and the
            // removal before the add.
            CurrentNode = (SSANode)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, SSANode.Label);  
            // The line is logged before anything is changed. Code 6 goes to AddHeadWallNode with
            // the label, and every other code goes to SetNodeLogInfo with the junction part ID.
            // The boolean tells the log whether a stored node already carries the label.
            if (CurrentNode != null)
            {
                if (CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef() != 6)
                {
                    SetNodeLogInfo(JunctionID, CurrLine, true);                    
                }
                else
                {
                    STMInteropLog.AddHeadWallNode(SSANode.Label, CurrLine, true);
                }
            }
            else
            {
                if (CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef() != 6)
                {
                    SetNodeLogInfo(JunctionID, CurrLine, false);
                }
                else
                {
                    STMInteropLog.AddHeadWallNode(SSANode.Label, CurrLine, false);
                }
            }

            // Update path, taken when the stored node exists, IsUpdate is set and the code is not
            // 6. The stored node is edited in place first, and its values are then copied onto the
            // working node so that the replacement keeps them.
            if (CurrentNode != null && IsUpdate == true && CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef() != 6)
            {
                CurrentNode.InsertPoint.XCoor = (CurrLine[LINE_FIELDS.X_CORD_UP].ToString().ToDoubleDef(10000));
                CurrentNode.InsertPoint.YCoor = (CurrLine[LINE_FIELDS.Y_CORD_UP].ToString().ToDoubleDef(10000));

                CurrentNode.InvertElevation = (CurrLine[LINE_FIELDS.INVERT_ELEV_UP].ToString().ToDoubleDef());


                CurrentNode.RimElevation = (CurrLine[LINE_FIELDS.GROUND_RIM_ELEV_UP].ToString().ToDoubleDef());
                // The initial water surface starts at the invert; for example, an invert of 95.2
                // gives an initial WSEL of 95.2.
                CurrentNode.IntialWSEL = CurrentNode.InvertElevation;

                // A positive known flow creates a new Inflow with its own handle and links both
                // ways: the node's ExternalInflowHandle points at the inflow, and the inflow's
                // NodeHandle points at the node. A zero or negative value adds no inflow and
                // leaves the node's existing inflow handle in place.
                if (CurrLine[LINE_FIELDS.KNOWN_Q].ToString().ToDoubleDef() > 0)
                {
                    //Create Inflow and relete it with inlet.
                    Inflow CurrentInflow = new Inflow();
                    CurrentInflow.EntityHandle = Document.GetNextHandle();
                    // The flow data is edited through a local and assigned back a few lines down,
                    // so the new baseline reaches the inflow whether DIRECT_FLOW_DATA is a value
                    // type or a reference type.
                    DIRECT_FLOW_DATA InflowData = CurrentInflow.DirectFlowData;
                    InflowData.BaselineInflow = CurrLine[LINE_FIELDS.KNOWN_Q].ToString().ToDoubleDef();
                    CurrentNode.ExternalInflowHandle = CurrentInflow.EntityHandle;
                    CurrentInflow.NodeHandle = CurrentNode.EntityHandle;
                    CurrentInflow.DirectFlowData = InflowData;
                    Document.Inflows.Add(CurrentInflow);
                }

                // A stored node that is neither a junction nor an inlet, with no template in play,
                // is returned just refreshed. It is not replaced in Document.Nodes, not re-linked
                // and not logged as added.
                if (ChangeNodeToInlet == false && CurrentNode.NodeType!=NODE_TYPE.JUNCTION && CurrentNode.NodeType!=NODE_TYPE.INLET)
                {
                    return CurrentNode;
                }

                // When both the template copy and the stored node are inlets, the copy gets a
                // fresh INLET_PHYSICAL_PROPERTIES. It carries over only the stored bypass link
                // handle and grate clogging factor, and every other physical property starts from
                // the new struct's defaults.
                if (ChangeNodeToInlet == true && SSANode.NodeType == CurrentNode.NodeType && SSANode.NodeType == NODE_TYPE.INLET)
                {
                    INLET_PHYSICAL_PROPERTIES PhysicalProps = new INLET_PHYSICAL_PROPERTIES();
                    PhysicalProps.ByPassLinkHandle = ((Inlet)CurrentNode).PhysicalProps.ByPassLinkHandle;
                    PhysicalProps.GrateCloggingFactor = ((Inlet)CurrentNode).PhysicalProps.GrateCloggingFactor;
                    ((Inlet)SSANode).PhysicalProps = PhysicalProps;
                }
                // The refreshed stored values, including the entity handle, are copied onto the
                // working node, so the node that replaces the stored one keeps its handle,
                // location, elevations and inflow link.
                SSANode.InvertElevation = CurrentNode.InvertElevation;
                SSANode.RimElevation = CurrentNode.RimElevation;
                SSANode.IntialWSEL = CurrentNode.IntialWSEL;
                SSANode.InsertPoint.XCoor = CurrentNode.InsertPoint.XCoor;
                SSANode.InsertPoint.YCoor = CurrentNode.InsertPoint.YCoor;
                SSANode.ExternalInflowHandle = CurrentNode.ExternalInflowHandle;
                SSANode.EntityHandle = CurrentNode.EntityHandle;
            }
            else
            {
                // Create path, also taken for code 6 and when IsUpdate is false. A new handle is
                // drawn only when no stored node exists and the code is not 6, and a stored node
                // hands over its own handle. With code 6 and no stored node, the working node
                // keeps the handle it already had.
                if (CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef() != 6 && CurrentNode == null)
                {
                    SSANode.EntityHandle = Document.GetNextHandle();
                }
                else if (CurrentNode != null)
                {
                    SSANode.EntityHandle = CurrentNode.EntityHandle;
                }
                    
                // Unlike the update path, the line's values are written onto the working node
                // here, and the stored node is left as it is.
                SSANode.InsertPoint.XCoor = (CurrLine[LINE_FIELDS.X_CORD_UP].ToString().ToDoubleDef(10000));
                SSANode.InsertPoint.YCoor = (CurrLine[LINE_FIELDS.Y_CORD_UP].ToString().ToDoubleDef(10000));
                SSANode.InvertElevation = (CurrLine[LINE_FIELDS.INVERT_ELEV_UP].ToString().ToDoubleDef());
                SSANode.RimElevation = (CurrLine[LINE_FIELDS.GROUND_RIM_ELEV_UP].ToString().ToDoubleDef());
                SSANode.IntialWSEL = SSANode.InvertElevation;
                // This is the same inflow creation as in the update path, but it is bound to the
                // working node's handle. That handle was settled just above, so the inflow points
                // at the handle the new node will carry.
                if (CurrLine[LINE_FIELDS.KNOWN_Q].ToString().ToDoubleDef() > 0)
                {
                    //Create Inflow and relete it with inlet.
                    Inflow CurrentInflow = new Inflow();
                    CurrentInflow.EntityHandle = Document.GetNextHandle();
                    DIRECT_FLOW_DATA InflowData = CurrentInflow.DirectFlowData;
                    InflowData.BaselineInflow = CurrLine[LINE_FIELDS.KNOWN_Q].ToString().ToDoubleDef();
                    SSANode.ExternalInflowHandle = CurrentInflow.EntityHandle;
                    CurrentInflow.NodeHandle = SSANode.EntityHandle;
                    CurrentInflow.DirectFlowData = InflowData;
                    Document.Inflows.Add(CurrentInflow);
                }
            }
            // An empty INLET_ID falls back to "Node" plus the link label, so a link "P-12" gives
            // "NodeP-12". The stored-node lookup above ran with the empty label, so this fallback
            // label was never searched for.
            if (SSANode.Label.Length == 0)
            {
                SSANode.Label = "Node" + CurrEntLink.Label;
            }

            // Template branch: the duplicated template's NodeType decides the result, and the
            // junction type code is not consulted here.
            if (ChangeNodeToInlet == true)
            {
                // Inlet template: the copy replaces the link's upstream node, and SetInletData
                // then fills its inlet details.
                if (SSANode.NodeType == NODE_TYPE.INLET)
                {
                    Inlet NewInlet = null;
                    NewInlet = SSANode as Inlet;
                    NewInlet.EntityHandle = SSANode.EntityHandle;
                    // The old upstream node is read from the link before SetNodeByPosition
                    // replaces it. Swapping these two calls would hand the new inlet to
                    // UpdateToNodeRefrences as both the old node and the new one.
                    ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), NewInlet);
                    ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, NewInlet, NODEPOSITION.UPSTREAM_NODE);
                    // This is the log entry of an inlet already added under this label, or null if
                    // none has been added; it is passed to SetInletData with the line.
                    InletInfo info = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(NewInlet.Label));

                    // SetInletData runs before the stored node is removed and the inlet is added,
                    // so the document still holds the stored node while it runs.
                    SetInletData(Document, CurrLine, NewInlet, CurrEntLink, ChangeNodeToInlet,info);

                    if (CurrentNode != null)
                    {
                        // The stored node is removed by label through a fresh lookup, and
                        // NodeUpdated records whether that removal succeeded.
                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, CurrentNode.Label));
                    }

                    // The inlet is added only after the stored node of the same label has been
                    // removed, so the two are not both in Document.Nodes.
                    Document.Nodes.Add(NewInlet);
                    UpdateNodeRefrences(Document, NewInlet);


                    // The fourth AddInlet argument is true only for median ditch inlets. Under
                    // each of these checks the if and else branches make the same call, so only
                    // the median ditch test changes what is logged.
                    if (NewInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                    {
                        if (NodeUpdated)
                        {
                            STMInteropLog.AddInlet(NewInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                        }
                        else
                        {
                            STMInteropLog.AddInlet(NewInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                        }
                    }
                    else
                    {
                        if (NodeUpdated)
                        {
                            STMInteropLog.AddInlet(NewInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                        }
                        else
                        {
                            STMInteropLog.AddInlet(NewInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                        }
                    }

                    // Returns the template inlet, which now sits in Document.Nodes and at the
                    // link's upstream end.
                    return NewInlet;
                }
                else
                {
                    // Non-inlet template: the stored node with this label is dropped and logged as
                    // a junction, with true only when a node was actually removed. When there is
                    // no stored node, nothing is logged here.
                    if (CurrentNode != null)
                    {
                        if (Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, CurrentNode.Label)))
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true);
                        }
                        else
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false);
                        }
                    }
                    // A junction's surcharge elevation starts at its rim; for example, a rim of
                    // 102.5 gives a surcharge of 102.5.
                    if (SSANode is Junction) ((Junction)SSANode).SurchargeElevation = SSANode.RimElevation;
                    // On this path the node is added before the link's references are switched,
                    // and UpdateNodeRefrences is not called.
                    Document.Nodes.Add(SSANode);
                    ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), SSANode);
                    ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, SSANode, NODEPOSITION.UPSTREAM_NODE);
                    return SSANode;
                }
            }
            else
            {
                // Non-template branch: the junction type code from the line chooses the node.
                // Codes 0, 5, 6 and any unlisted code give a junction; 1, 3 and 7 give an
                // FHWA_HEC_22 combinational inlet; 2 gives an FHWA_HEC_22 grate rectangular inlet;
                // 4 gives a GUTTER_FLOW_CURVE grate rectangular inlet; and 8 gives an FHWA_HEC_22
                // median ditch inlet.
                switch (CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef())
                {
                    case 0:
                    case 5:
                    case 6:
                        SSANode.NodeType = NODE_TYPE.JUNCTION;
                        // The junction is built from the working node, and the handle is assigned
                        // again explicitly so it matches the one settled above.
                        Junction Junction = new Junction(SSANode);
                        Junction.EntityHandle = SSANode.EntityHandle;
                        Junction.SurchargeElevation = Junction.RimElevation;
                        // Removal by label feeds the log: true means a stored node of that label
                        // was replaced, and false means the junction is new.
                        if (Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, Junction.Label)))
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true);
                        }
                        else
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false);
                        }
                        Document.Nodes.Add(Junction);
                        // The old upstream node is read from the link before the link is pointed
                        // at the new junction, so references move from the old node to the new
                        // one.
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), Junction);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, Junction, NODEPOSITION.UPSTREAM_NODE);
                        return Junction;
                    case 1:
                        Inlet InletLocal = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        #region Add conditionals here for new import types
                        // Source of the inlet: a stored inlet is copied, and its manufacturer and
                        // type are overridden only when they are not already FHWA_HEC_22
                        // combinational. A stored node of another kind is converted with those
                        // settings, and with no stored node the working node is converted. When a
                        // stored node exists it is the source, so its fields, not the line values
                        // written onto the working node on the create path, are what the inlet
                        // starts from before SetInletData.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                // change to another input
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.FHWA_HEC_22 
                                    || ((Inlet)CurrentNode).Type != INLET_TYPE.COMBINATIONAL)
                                {
                                    InletLocal = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                        Type = INLET_TYPE.COMBINATIONAL
                                    };
                                }
                                else
                                {
                                    InletLocal = new Inlet((Inlet)CurrentNode);
                                }
                            }
                            else
                            {
                                InletLocal = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                    Type = INLET_TYPE.COMBINATIONAL
                                };
                            }
                        }
                        else
                        {
                            InletLocal = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                Type = INLET_TYPE.COMBINATIONAL
                            };
                        }
                        #endregion
                        // The handle comes from the working node, which on both the update and
                        // create paths already holds the stored node's handle whenever one exists.
                        InletLocal.EntityHandle = SSANode.EntityHandle;
                        // The link and its references are moved to the inlet before SetInletData
                        // runs, so the inlet being filled is already the link's upstream node.
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), InletLocal);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, InletLocal, NODEPOSITION.UPSTREAM_NODE);
                        // Null when no inlet with this label has been logged yet.
                        InletInfo info = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(InletLocal.Label));
                        // ChangeNodeToInlet is always false in this branch, so SetInletData is
                        // told that no template was used.
                        SetInletData(Document, CurrLine, InletLocal, CurrEntLink, ChangeNodeToInlet, info);

                        // Removal happens after SetInletData and just before the add. NodeUpdated
                        // is true only when a stored node of this label was there to remove, and
                        // it is logged as the update flag.
                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, InletLocal.Label));
                        Document.Nodes.Add(InletLocal);
                        UpdateNodeRefrences(Document, InletLocal);
                        // The type was set to COMBINATIONAL just above, so this median ditch test
                        // is true only if SetInletData changed the type.
                        if (InletLocal.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(InletLocal.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(InletLocal.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(InletLocal.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(InletLocal.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        // Returns the new inlet, which is now both in Document.Nodes and at the
                        // link's upstream end.
                        return InletLocal;
                    case 2:
                        Inlet IColIn1 = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        // Code 2 uses the same source rules as code 1, with grate rectangular as
                        // the target type. A stored FHWA_HEC_22 grate rectangular inlet is copied
                        // without overrides.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.FHWA_HEC_22 ||
                                    ((Inlet)CurrentNode).Type != INLET_TYPE.GRATE_RECTANGULAR)
                                {
                                    IColIn1 = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                        Type = INLET_TYPE.GRATE_RECTANGULAR
                                    };
                                }
                                else
                                {
                                    IColIn1 = new Inlet((Inlet)CurrentNode);
                                }
                                 
                            }
                            else
                            {
                                IColIn1 = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                    Type = INLET_TYPE.GRATE_RECTANGULAR
                                };
                            }
                        }
                        else
                        {
                            IColIn1 = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                Type = INLET_TYPE.GRATE_RECTANGULAR
                            };
                        }
                        // Steps run in the same order as for code 1: set the handle, re-point
                        // references and link, call SetInletData, remove the stored node, add the
                        // inlet, update references, then log.
                        IColIn1.EntityHandle = SSANode.EntityHandle;
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), IColIn1);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, IColIn1, NODEPOSITION.UPSTREAM_NODE);
                        InletInfo info1 = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(IColIn1.Label));
                        SetInletData(Document, CurrLine, IColIn1, CurrEntLink, ChangeNodeToInlet, info1);

                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, IColIn1.Label));
                        Document.Nodes.Add(IColIn1);
                        UpdateNodeRefrences(Document, IColIn1);
                        // The type was set to grate rectangular above, so the median ditch flag is
                        // true only if SetInletData changed it.
                        if (IColIn1.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(IColIn1.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(IColIn1.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(IColIn1.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(IColIn1.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        return IColIn1;
                    case 3:
                        Inlet CombinationInlet = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        // Code 3 produces the same manufacturer and type as codes 1 and 7, through
                        // the same source rules and steps.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.FHWA_HEC_22 ||
                                    ((Inlet)CurrentNode).Type != INLET_TYPE.COMBINATIONAL)
                                {
                                    CombinationInlet = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                        Type = INLET_TYPE.COMBINATIONAL
                                    };
                                }
                                else
                                {
                                    CombinationInlet = new Inlet((Inlet)CurrentNode);
                                }
                            }
                            else
                            {
                                CombinationInlet = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                    Type = INLET_TYPE.COMBINATIONAL
                                };
                            }
                        }
                        else
                        {
                            CombinationInlet = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                Type = INLET_TYPE.COMBINATIONAL
                            };
                        }
                        // As with the other inlet codes, the handle is taken from the working node
                        // before the link and references are moved.
                        CombinationInlet.EntityHandle = SSANode.EntityHandle;
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), CombinationInlet);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, CombinationInlet, NODEPOSITION.UPSTREAM_NODE);
                        InletInfo info2 = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(CombinationInlet.Label));
                        SetInletData(Document, CurrLine, CombinationInlet, CurrEntLink, ChangeNodeToInlet, info2);

                        // NodeUpdated again reflects whether a stored node of this label existed
                        // at removal time.
                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, CombinationInlet.Label));
                        Document.Nodes.Add(CombinationInlet);
                        UpdateNodeRefrences(Document, CombinationInlet);
                        if (CombinationInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(CombinationInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(CombinationInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(CombinationInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(CombinationInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        return CombinationInlet;
                    case 4:
                        Inlet CurveInlet = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        // Code 4 differs in manufacturer: a stored inlet is kept without overrides
                        // only if it is already GUTTER_FLOW_CURVE grate rectangular, and every
                        // other source is set to that pair.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.GUTTER_FLOW_CURVE ||
                                    ((Inlet)CurrentNode).Type != INLET_TYPE.GRATE_RECTANGULAR)
                                {
                                    CurveInlet = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.GUTTER_FLOW_CURVE,
                                        Type = INLET_TYPE.GRATE_RECTANGULAR
                                    };
                                }
                                else
                                {
                                    CurveInlet = new Inlet((Inlet)CurrentNode);
                                }
                            }
                            else
                            {
                                CurveInlet = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.GUTTER_FLOW_CURVE,
                                    Type = INLET_TYPE.GRATE_RECTANGULAR
                                };
                            }
                        }
                        else
                        {
                            CurveInlet = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.GUTTER_FLOW_CURVE,
                                Type = INLET_TYPE.GRATE_RECTANGULAR
                            };
                        }
                        // From here the steps match the other inlet codes: handle, link,
                        // SetInletData, removal, add, references, log.
                        CurveInlet.EntityHandle = SSANode.EntityHandle;
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), CurveInlet);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, CurveInlet, NODEPOSITION.UPSTREAM_NODE);
                        InletInfo info3 = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(CurveInlet.Label));
                        SetInletData(Document, CurrLine, CurveInlet, CurrEntLink, ChangeNodeToInlet, info3);

                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, CurveInlet.Label));
                        Document.Nodes.Add(CurveInlet);
                        UpdateNodeRefrences(Document, CurveInlet);
                        if (CurveInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(CurveInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(CurveInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(CurveInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(CurveInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        return CurveInlet;
                    case 7:
                        Inlet GridGeneralInlet = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        // Code 7 builds an FHWA_HEC_22 combinational inlet, the same target as
                        // codes 1 and 3.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.FHWA_HEC_22 ||
                                    ((Inlet)CurrentNode).Type != INLET_TYPE.COMBINATIONAL)
                                {
                                    GridGeneralInlet = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                        Type = INLET_TYPE.COMBINATIONAL
                                    };
                                }
                                else
                                {
                                    GridGeneralInlet = new Inlet((Inlet)CurrentNode);
                                }
                            }
                            else
                            {
                                GridGeneralInlet = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                    Type = INLET_TYPE.COMBINATIONAL
                                };
                            }
                        }
                        else
                        {
                            GridGeneralInlet = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                Type = INLET_TYPE.COMBINATIONAL
                            };
                        }
                        // The handle, link and reference steps are identical to those for codes 1
                        // and 3.
                        GridGeneralInlet.EntityHandle = SSANode.EntityHandle;
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), GridGeneralInlet);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, GridGeneralInlet, NODEPOSITION.UPSTREAM_NODE);
                        InletInfo info7 = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(GridGeneralInlet.Label));
                        SetInletData(Document, CurrLine, GridGeneralInlet, CurrEntLink, ChangeNodeToInlet, info7);

                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, GridGeneralInlet.Label));
                        Document.Nodes.Add(GridGeneralInlet);
                        UpdateNodeRefrences(Document, GridGeneralInlet);
                        if (GridGeneralInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(GridGeneralInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(GridGeneralInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(GridGeneralInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(GridGeneralInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        return GridGeneralInlet;
                    case 8:
                        Inlet SlopinGrateInlet = null;
                        SSANode.NodeType = NODE_TYPE.INLET;

                        // Code 8 targets MEDIAN_DITCH, so unless SetInletData changes the type,
                        // the log's median ditch flag below is true.
                        if (CurrentNode != null)
                        {
                            if (CurrentNode.NodeType == NODE_TYPE.INLET)
                            {
                                if (((Inlet)CurrentNode).Manufacturer != INLET_MANUFACTURE.FHWA_HEC_22 ||
                                    ((Inlet)CurrentNode).Type != INLET_TYPE.MEDIAN_DITCH)
                                {
                                    SlopinGrateInlet = new Inlet((Inlet)CurrentNode)
                                    {
                                        Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                        Type = INLET_TYPE.MEDIAN_DITCH
                                    };
                                }
                                else
                                {
                                    SlopinGrateInlet = new Inlet((Inlet)CurrentNode);
                                }
                            }
                            else
                            {
                                SlopinGrateInlet = new Inlet(CurrentNode)
                                {
                                    Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                    Type = INLET_TYPE.MEDIAN_DITCH
                                };
                            }
                        }
                        else
                        {
                            SlopinGrateInlet = new Inlet(SSANode)
                            {
                                Manufacturer = INLET_MANUFACTURE.FHWA_HEC_22,
                                Type = INLET_TYPE.MEDIAN_DITCH
                            };
                        }

                        // The handle is settled before the link and references are moved, as in
                        // the other inlet codes.
                        SlopinGrateInlet.EntityHandle = SSANode.EntityHandle;
                        ElementUtils.ElementUtils.UpdateToNodeRefrences(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE), SlopinGrateInlet);
                        ElementUtils.ElementUtils.SetNodeByPosition(CurrEntLink, SlopinGrateInlet, NODEPOSITION.UPSTREAM_NODE);
                        InletInfo info4 = STMInteropLog.ListAddedInlet.FirstOrDefault(c => c.ID.Equals(SlopinGrateInlet.Label));
                        SetInletData(Document, CurrLine, SlopinGrateInlet, CurrEntLink, ChangeNodeToInlet, info4);

                        // The stored node of the same label is removed only now, after
                        // SetInletData has run on the new inlet.
                        NodeUpdated = Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, SlopinGrateInlet.Label));
                        Document.Nodes.Add(SlopinGrateInlet);
                        UpdateNodeRefrences(Document, SlopinGrateInlet);
                        // This is the only inlet code whose own assignments make this test true.
                        if (SlopinGrateInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(SlopinGrateInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(SlopinGrateInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true, false, NodeUpdated);
                            }
                        }
                        else
                        {
                            if (NodeUpdated)
                            {
                                STMInteropLog.AddInlet(SlopinGrateInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                            else
                            {
                                STMInteropLog.AddInlet(SlopinGrateInlet.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false, false, NodeUpdated);
                            }
                        }
                        return SlopinGrateInlet;
                    default:
                        // Any code not listed above yields a junction. Unlike codes 0, 5 and 6,
                        // this path re-points references only through UpdateNodeRefrences and does
                        // not call SetNodeByPosition on the link.
                        SSANode.NodeType = NODE_TYPE.JUNCTION;
                        Junction JunctionLocal = new Junction(SSANode);
                        JunctionLocal.EntityHandle = SSANode.EntityHandle;
                        // Surcharge starts at the rim here as well, so a rim of 88.0 gives a
                        // surcharge of 88.0.
                        JunctionLocal.SurchargeElevation = JunctionLocal.RimElevation;
                        // True in the log means a stored node with this label was removed and
                        // replaced, and false means the junction was added fresh.
                        if (Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_LABEL, JunctionLocal.Label)))
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), true);
                        }
                        else
                        {
                            STMInteropLog.AddJunction(SSANode.Label, GetSTMNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), GetLogImportNodeType(CurrLine[LINE_FIELDS.JUNCTION_TYPE].ToString().ToIntDef()), false);
                        }
                        Document.Nodes.Add(JunctionLocal);
                        UpdateNodeRefrences(Document, JunctionLocal);
                        // Returns the junction built for an unlisted code after it has been added
                        // to Document.Nodes.
                        return JunctionLocal;
                }
            }
        }
    }
}
