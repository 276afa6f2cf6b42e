/*
 * Finds the flow diversions that exist in both the current and the previous hydraulics document
 * and records each attribute that differs between them. Diversions are paired by label through an
 * inner join, so a diversion found in only one document is never reported here, and a label
 * repeated in either list pairs every match with every other. Each differing attribute adds one
 * MODIFIED ChangedData entry to the shared m_UpdatedData list, so one diversion can yield several
 * entries. The attributes are checked in a fixed order: invert elevation, then rim elevation or
 * depth depending on m_ProjectMode, description, type, diverted link and insertion point.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    using System;
    using System.Linq;
    using Autodesk.SOLLETRO.Data;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
    using System.Collections.Generic;

    /// <summary>
    /// Base class to compare two hydraulics Modeler documents 
    /// </summary>
    public partial class CompareSSADoc
    {
        /// <summary>
        /// Compares the flow divers input from document.
        /// </summary>
        /// <param name="ExistingDocListDivider">The existing doc list divider.</param>
        /// <param name="PreviousDocListDivider">The previous doc list divider.</param>
        private void CheckFlowDiversionForModification(IEnumerable<FlowDiversion> ExistingDocListDivider, IEnumerable<FlowDiversion> PreviousDocListDivider)
        {
            // The query is deferred, so it runs against both sequences when the foreach below
            // enumerates it, and it must pair items by Label because entity handles are not used
            // to match across documents.
            var lstModifiedFlowDiversion = (from CurrDivider in ExistingDocListDivider
                                            join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                            where !(CurrDivider.InvertElevation == PrevDivider.InvertElevation)
                                            select new { CurrDivider, PrevDivider });
            // Reused by the invert, description and type loops; each iteration allocates a fresh
            // instance before adding it, so entries already added to m_UpdatedData are not
            // overwritten.
            ChangedData objUpdate = null;
                
            // Update in Invert Elevation
            foreach (var dividerData in lstModifiedFlowDiversion)
            {
                // Every entry keeps the current document's handle and label, while InitialValue
                // and FinalValue carry the previous and current values as strings.
                objUpdate = new ChangedData();
                objUpdate.Status = STATUS_TYPE.MODIFIED;
                objUpdate.EntityHandle = dividerData.CurrDivider.EntityHandle;
                objUpdate.EntityLabel = dividerData.CurrDivider.Label;
                objUpdate.EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                // The attribute enum is stored as a 16-bit integer, so consumers of m_UpdatedData
                // tell attributes apart by this numeric code.
                objUpdate.AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.INVERT_ELEVATION);
                objUpdate.FinalValue = Convert.ToString(dividerData.CurrDivider.InvertElevation);
                objUpdate.InitialValue = Convert.ToString(dividerData.PrevDivider.InvertElevation);
                objUpdate.ExistingObject = dividerData.CurrDivider;
                objUpdate.PreviousObject = dividerData.PrevDivider;
                m_UpdatedData.Add(objUpdate);
            }

            // Kept separate for the link and insertion-point loops; like objUpdate, each is
            // assigned a new ChangedData on every iteration.
            ChangedData objUpdateDiv, objUpdateMoveIn;
            Link objLink;
            // Only one of rim elevation or rim depth is compared, chosen by the project mode; any
            // other mode adds no entry for either, because the switch has no default branch.
            switch (m_ProjectMode)
            {
                // Rim elevation is compared directly with ==, so any difference at all, however
                // small, produces an entry.
                case PROJECT_MODE.ELEVATION:
                    // Update in Rim Elevation.
                    var lstModifiedListRimElevation = (from CurrDivider in ExistingDocListDivider
                                                      join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                      where !(CurrDivider.RimElevation == PrevDivider.RimElevation)
                                                      select new { CurrDivider, PrevDivider });
                    // AddRange enumerates the projection at once, so all rim entries are appended
                    // before the description check runs.
                    m_UpdatedData.AddRange(from rim in lstModifiedListRimElevation
                                           select new ChangedData
                                           {
                                               Status = STATUS_TYPE.MODIFIED,
                                               EntityHandle = rim.CurrDivider.EntityHandle,
                                               EntityLabel = rim.CurrDivider.Label,
                                               EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION,
                                               AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.RIM_ELEVATION),
                                               FinalValue = Convert.ToString(rim.CurrDivider.RimElevation),
                                               InitialValue = Convert.ToString(rim.PrevDivider.RimElevation),
                                               ExistingObject = rim.CurrDivider,
                                               PreviousObject = rim.PrevDivider
                                           });
                    break;
                // Depth is derived as rim minus invert for each side and compared exactly. For
                // example, current rim 105 and invert 100 give 5, and previous rim 104 and invert
                // 99 also give 5, so no depth entry is added even though the invert loop above
                // already reported the invert change.
                case PROJECT_MODE.DEPTH:
                    //Update in RimDepth
                    var lstModifiedListRimDepths = (from CurrDivider in ExistingDocListDivider
                                                    join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                    where !((CurrDivider.RimElevation - CurrDivider.InvertElevation) == (PrevDivider.RimElevation - PrevDivider.InvertElevation))
                                                    select new { CurrDivider, PrevDivider });
                    // The reported values are the computed depths rather than the stored
                    // elevations, and they are recorded under the MAX_DEPTH attribute code.
                    m_UpdatedData.AddRange( from rim in lstModifiedListRimDepths
                                           select new ChangedData
                                           {
                                               Status = STATUS_TYPE.MODIFIED,
                                               EntityHandle = rim.CurrDivider.EntityHandle,
                                               EntityLabel = rim.CurrDivider.Label,
                                               EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION,
                                               AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.MAX_DEPTH),
                                               FinalValue = Convert.ToString(rim.CurrDivider.RimElevation - rim.CurrDivider.InvertElevation),
                                               InitialValue = Convert.ToString(rim.PrevDivider.RimElevation - rim.PrevDivider.InvertElevation),
                                               ExistingObject = rim.CurrDivider,
                                               PreviousObject = rim.PrevDivider
                                           });
                    break;
            }

            // Update in Description
            var lstModifiedFlowDiversionDescription = (from CurrDivider in ExistingDocListDivider
                                                       join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                       where !(CurrDivider.Description == PrevDivider.Description)
                                                       select new { CurrDivider, PrevDivider });
            // Description differences are found with ==, so a change in letter case alone counts
            // as a modification.
            foreach (var dividerData in lstModifiedFlowDiversionDescription)
            {
                objUpdate = new ChangedData();
                objUpdate.Status = STATUS_TYPE.MODIFIED;
                objUpdate.EntityHandle = dividerData.CurrDivider.EntityHandle;
                objUpdate.EntityLabel = dividerData.CurrDivider.Label;
                objUpdate.EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                objUpdate.AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.DESCRIPTION);
                // Convert.ToString gives the text form of each side's description; the entry keeps
                // the previous text as InitialValue and the current text as FinalValue.
                objUpdate.FinalValue = Convert.ToString(dividerData.CurrDivider.Description);
                objUpdate.InitialValue = Convert.ToString(dividerData.PrevDivider.Description);
                objUpdate.ExistingObject = dividerData.CurrDivider;
                objUpdate.PreviousObject = dividerData.PrevDivider;
                m_UpdatedData.Add(objUpdate);
            }

            // Update in Flow diversion Type
            var lstModifiedFlowDiversionType = (from CurrDivider in ExistingDocListDivider
                                                join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                where !(CurrDivider.FlowDiversionType == PrevDivider.FlowDiversionType)
                                                select new { CurrDivider, PrevDivider });
            // The diversion type is compared with == and reported under the TYPE attribute code.
            foreach (var dividerData in lstModifiedFlowDiversionType)
            {
                objUpdate = new ChangedData();
                objUpdate.Status = STATUS_TYPE.MODIFIED;
                objUpdate.EntityHandle = dividerData.CurrDivider.EntityHandle;
                objUpdate.EntityLabel = dividerData.CurrDivider.Label;
                objUpdate.EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                objUpdate.AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.TYPE);
                // The type value is stored as its text form through Convert.ToString, so consumers
                // read a string rather than the type value itself.
                objUpdate.FinalValue = Convert.ToString(dividerData.CurrDivider.FlowDiversionType);
                objUpdate.InitialValue = Convert.ToString(dividerData.PrevDivider.FlowDiversionType);
                objUpdate.ExistingObject = dividerData.CurrDivider;
                objUpdate.PreviousObject = dividerData.PrevDivider;
                m_UpdatedData.Add(objUpdate);
            }

            // Update in Flow Diverted To Link
            var lstModifiedFlowDiversionLinkDiv = (from CurrDivider in ExistingDocListDivider
                                                join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                where !IsByPassLinkEquals(CurrDivider.DivertedLinkHandle, PrevDivider.DivertedLinkHandle)
                                                select new { CurrDivider, PrevDivider });
            // Pairs are selected by IsByPassLinkEquals on the two diverted-link handles rather
            // than by ==, and each entry reports link labels instead of raw handles.
            foreach (var dividerData in lstModifiedFlowDiversionLinkDiv)
            {
                objUpdateDiv = new ChangedData();
                objUpdateDiv.Status = STATUS_TYPE.MODIFIED;
                objUpdateDiv.EntityHandle = dividerData.CurrDivider.EntityHandle;
                objUpdateDiv.EntityLabel = dividerData.CurrDivider.Label;
                objUpdateDiv.EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                objUpdateDiv.AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.DIVERTED_LINK);
                // Each handle is resolved only in its own document: the current handle against
                // m_ExistingDocument here, and the previous handle against m_PreviousDocument
                // below.
                objLink = m_ExistingDocument.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, dividerData.CurrDivider.DivertedLinkHandle);
                if (objLink != null)
                {
                    objUpdateDiv.FinalValue = objLink.Label;
                }
                else
                {
                    // An asterisk stands in for the label when no link with that handle is found
                    // in the current document.
                    objUpdateDiv.FinalValue = "*";
                }
                objLink = null;
                // The previous document is searched by entity handle in the same way; a miss there
                // also falls back to an asterisk, so either side of the entry can read "*".
                objLink = m_PreviousDocument.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, dividerData.PrevDivider.DivertedLinkHandle);
                if (objLink != null)
                {
                    objUpdateDiv.InitialValue = objLink.Label;
                }
                else
                {
                    objUpdateDiv.InitialValue = "*";
                }
                // The entry keeps both diversion objects, so consumers can reach the full records
                // behind the two label strings.
                objUpdateDiv.ExistingObject = dividerData.CurrDivider;
                objUpdateDiv.PreviousObject = dividerData.PrevDivider;
                m_UpdatedData.Add(objUpdateDiv);
            }

            // This comparison covers the insertion point and runs last, so a diversion that was
            // moved gets its insertion-point entry after all of its other entries.
            var lstModifiedFlowDiversionMoveInPt = (from CurrDivider in ExistingDocListDivider
                                                join PrevDivider in PreviousDocListDivider on CurrDivider.Label equals PrevDivider.Label
                                                where !(CurrDivider.InsertPoint == PrevDivider.InsertPoint)
                                                select new { CurrDivider, PrevDivider });
            // Each pair whose insertion points differ under == produces one entry with the
            // INSERTION_POINT attribute code.
            foreach (var dividerData in lstModifiedFlowDiversionMoveInPt)
            {
                objUpdateMoveIn = new ChangedData();
                objUpdateMoveIn.Status = STATUS_TYPE.MODIFIED;
                objUpdateMoveIn.EntityHandle = dividerData.CurrDivider.EntityHandle;
                objUpdateMoveIn.EntityLabel = dividerData.CurrDivider.Label;
                objUpdateMoveIn.EntityType = COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                objUpdateMoveIn.AttributeType = Convert.ToInt16(FLOW_DIVERSION_ATTRIBUTES.INSERTION_POINT);
                // Both points are stored through Convert.ToString, so the recorded values are text
                // forms of the points rather than the point objects themselves.
                objUpdateMoveIn.FinalValue = Convert.ToString(dividerData.CurrDivider.InsertPoint);
                objUpdateMoveIn.InitialValue = Convert.ToString(dividerData.PrevDivider.InsertPoint);
                objUpdateMoveIn.ExistingObject = dividerData.CurrDivider;
                objUpdateMoveIn.PreviousObject = dividerData.PrevDivider;
                // This entry is appended last for its diversion, after any invert, rim or depth,
                // description, type and link entries found above.
                m_UpdatedData.Add(objUpdateMoveIn);
            }
        }
    }
}
