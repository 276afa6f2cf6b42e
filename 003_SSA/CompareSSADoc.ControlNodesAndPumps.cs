/*
 * Finds what changed in control nodes between the existing and the previous document, and records
 * each change as a ChangedData entry in the shared m_UpdatedData list.
 * CheckControlNodesForModification splits both documents' control nodes by type into pumps,
 * outlets, weirs and orifices, and hands each pair of sets to its own check. For pumps, existing
 * and previous pumps are paired by label and compared on from node, to node and description.
 * IsSameUpstreanRoadwayLinks separately decides whether two lists of link handles name the same
 * links, by looking up their labels in each document.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;

using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;



namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    public partial class CompareSSADoc : ICompareSSADoc
    {
        #region Private Members   

        /// <summary>
        /// Method to validate the Upstream roadway links are matching in Existing and Previous Scenario
        /// </summary>
        /// <param name="CurrUpStreamRoadwayLinks">Upstream roadway link handles of the existing document</param>
        /// <param name="PrevUpStreamRoadwayLinks">Upstream roadway link handles of the previous document</param>
        /// <returns>True if both lists hold links with the same labels in the same order</returns>
        private bool IsSameUpstreanRoadwayLinks(List<long> CurrUpStreamRoadwayLinks, List<long> PrevUpStreamRoadwayLinks)
        {
            // Handles are only meaningful inside their own document, so each side is resolved
            // against its own document's Links and compared by label.
            Link existLink, prevLink;

            // When only one list is null, neither branch matches and the method falls through to
            // return false.
            if ((CurrUpStreamRoadwayLinks != null) && (PrevUpStreamRoadwayLinks != null))
            {
                // Lists of different lengths can never match, so this is decided before any
                // lookup.
                if (CurrUpStreamRoadwayLinks.Count != PrevUpStreamRoadwayLinks.Count)
                {
                    return false;
                }

                // Comparison is positional, so order matters. Current handles [10, 11] with labels
                // "L1", "L2" and previous handles [20, 21] with labels "L1", "L2" give true. The
                // same previous labels in the order "L2", "L1" give false at index 0.
                for (int LinkIndex = 0; LinkIndex < CurrUpStreamRoadwayLinks.Count; LinkIndex++)
                {
                    existLink = m_ExistingDocument.Links.FirstOrDefault(Link => Link.EntityHandle == CurrUpStreamRoadwayLinks[LinkIndex]);
                    prevLink = m_PreviousDocument.Links.FirstOrDefault(Link => Link.EntityHandle == PrevUpStreamRoadwayLinks[LinkIndex]);

                    // A handle with no matching link gives a null label, so two handles missing
                    // from their documents at the same index count as equal.
                    if (existLink?.Label != prevLink?.Label)
                    {
                        return false;
                    }
                }

                return true;
            }
            else if ((CurrUpStreamRoadwayLinks == null) && (PrevUpStreamRoadwayLinks == null))
            {
                // Two null lists are treated as the same set of links.
                return true;
            }

            return false;
        }


        /// <summary>
        /// Pulls each control node type out of both documents and passes the typed pairs to the
        /// matching check. Every check appends its findings to m_UpdatedData.
        /// </summary>
        private void CheckControlNodesForModification(IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> ExistDocControlNodes, IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> PreviousDocControlNode)
        {
            // Only the existing list is tested here. When it is empty there is nothing to pair by
            // label, so no check runs.
            if ((ExistDocControlNodes == null) || (ExistDocControlNodes.Count() == 0))
            {
                return;
            }

            // Filtering on ControlNodeType decides which concrete class each node is cast to
            // below. Cast is deferred, so a node of another class would only throw when the check
            // enumerates it.
            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> existPumpNode = ExistDocControlNodes.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.PUMP);
            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> prevPumpNode = PreviousDocControlNode.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.PUMP);
            // Pumps are checked first, then outlets, weirs and orifices. Each type's records are
            // appended in that order.
            CheckPumpForModification(existPumpNode.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump>(), prevPumpNode.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump>());


            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> existoutLetNode = ExistDocControlNodes.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.OUTLET);
            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> prevoutLetNode = PreviousDocControlNode.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.OUTLET);
            CheckOutletForModification(existoutLetNode.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet>(), prevoutLetNode.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Outlet>());


            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> existWeir = ExistDocControlNodes.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.WEIR);
            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> prevWeir = PreviousDocControlNode.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.WEIR);
            CheckWeirForModification(existWeir.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir>(), prevWeir.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Weir>());


            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> existOrifice = ExistDocControlNodes.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.ORIFICE);
            IEnumerable<Autodesk.SOLLETRO.Data.ControlNode> prevOrifice = PreviousDocControlNode.Where(CurrNode => CurrNode.ControlNodeType == CONTROL_NODE_TYPE.ORIFICE);
            CheckOrificeForModification(existOrifice.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice>(), prevOrifice.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Orifice>());
        }


        /// <summary>
        /// Method to check for the pump modification
        /// </summary>
        /// <param name="ExistDocPumpList">Pumps of the existing document</param>
        /// <param name="PreviousDocPumpList">Pumps of the previous document</param>
        private void CheckPumpForModification(IEnumerable<Pump> ExistDocPumpList, IEnumerable<Pump> PreviousDocPumpList)
        {
            // The inner join pairs each existing pump with every previous pump of the same label.
            // Pumps present in only one document produce no pair, and duplicate labels produce one
            // pair per combination. A from node counts as changed if its label or its node type
            // differs, so a node of a different type with the same label is still reported.
            var FromNodeChangedPump = from CurrPump in ExistDocPumpList.Join(PreviousDocPumpList, CurrPump => CurrPump.Label, PrevPump => PrevPump.Label, (CurrPump, PrevPump) => new { CurrPump, PrevPump })
                                      where CurrPump.CurrPump.FromNode.Label != CurrPump.PrevPump.FromNode.Label || CurrPump.CurrPump.FromNode.NodeType != CurrPump.PrevPump.FromNode.NodeType
                                      select new { CurrPump.CurrPump, CurrPump.PrevPump };

            foreach (var differedPump in FromNodeChangedPump)
            {
                // Each record keeps both pump objects and both node labels, so a consumer can show
                // the old and new value and reach either entity.
                ChangedData oUpdatedData = new ChangedData();
                oUpdatedData.Status = STATUS_TYPE.MODIFIED;
                oUpdatedData.EntityHandle = differedPump.CurrPump.EntityHandle;
                oUpdatedData.EntityLabel = differedPump.CurrPump.Label;
                oUpdatedData.EntityType = COMPARABLE_ENTITY_TYPE.PUMP;
                oUpdatedData.AttributeType = (short)PUMP_ATTRIBUTES.FROM_NODE;
                oUpdatedData.FinalValue = differedPump.CurrPump.FromNode.Label;
                oUpdatedData.InitialValue = differedPump.PrevPump.FromNode.Label;
                oUpdatedData.ExistingObject = differedPump.CurrPump;
                oUpdatedData.PreviousObject = differedPump.PrevPump;
                m_UpdatedData.Add(oUpdatedData);
            }

            // The join is built again for the to-node check. A pump whose from node and to node
            // both changed yields two separate records, one per attribute.
            var ToNodeChangedPump = from CurrPump in ExistDocPumpList.Join(PreviousDocPumpList, CurrPump => CurrPump.Label, PrevPump => PrevPump.Label, (CurrPump, PrevPump) => new { CurrPump, PrevPump })
                                    where CurrPump.CurrPump.ToNode.Label != CurrPump.PrevPump.ToNode.Label || CurrPump.CurrPump.ToNode.NodeType != CurrPump.PrevPump.ToNode.NodeType
                                    select new { CurrPump.CurrPump, CurrPump.PrevPump };

            foreach (var differedPump in ToNodeChangedPump)
            {
                ChangedData oUpdatedData = new ChangedData();
                oUpdatedData.Status = STATUS_TYPE.MODIFIED;
                oUpdatedData.EntityHandle = differedPump.CurrPump.EntityHandle;
                oUpdatedData.EntityLabel = differedPump.CurrPump.Label;
                oUpdatedData.EntityType = COMPARABLE_ENTITY_TYPE.PUMP;
                oUpdatedData.AttributeType = (short)PUMP_ATTRIBUTES.TO_NODE;
                oUpdatedData.FinalValue = differedPump.CurrPump.ToNode.Label;
                oUpdatedData.InitialValue = differedPump.PrevPump.ToNode.Label;
                oUpdatedData.ExistingObject = differedPump.CurrPump;
                oUpdatedData.PreviousObject = differedPump.PrevPump;
                m_UpdatedData.Add(oUpdatedData);
            }

            // Descriptions are compared with string inequality, so a null description and an empty
            // one count as different.
            var DescriptionChangedPump = from CurrPump in ExistDocPumpList.Join(PreviousDocPumpList, CurrPump => CurrPump.Label, PrevPump => PrevPump.Label, (CurrPump, PrevPump) => new { CurrPump, PrevPump })
                                         where CurrPump.CurrPump.Description != CurrPump.PrevPump.Description
                                         select new { CurrPump.CurrPump, CurrPump.PrevPump };


            // Description changes are appended last. For pumps, m_UpdatedData therefore holds all
            // from-node changes, then all to-node changes, then all description changes.
            foreach (var differedPump in DescriptionChangedPump)
            {
                ChangedData oUpdatedData = new ChangedData();
                oUpdatedData.Status = STATUS_TYPE.MODIFIED;
                oUpdatedData.EntityHandle = differedPump.CurrPump.EntityHandle;
                oUpdatedData.EntityLabel = differedPump.CurrPump.Label;
                oUpdatedData.EntityType = COMPARABLE_ENTITY_TYPE.PUMP;
                oUpdatedData.AttributeType = (short)PUMP_ATTRIBUTES.DESCRIPTION;
                // FinalValue always holds the existing document's value and InitialValue the
                // previous document's value, matching the two node checks above.
                oUpdatedData.FinalValue = differedPump.CurrPump.Description;
                oUpdatedData.InitialValue = differedPump.PrevPump.Description;
                oUpdatedData.ExistingObject = differedPump.CurrPump;
                oUpdatedData.PreviousObject = differedPump.PrevPump;
                m_UpdatedData.Add(oUpdatedData);
            }
        }

        #endregion
    }
}
