/*
 * Finds junctions that exist in both the current and the previous document and records each
 * attribute that differs between the two as a MODIFIED entry in the shared m_UpdatedData list.
 * Junctions are paired by Label, and each attribute is checked by its own join. Invert elevation,
 * description and insert point are always checked. Rim elevation or depth is checked only
 * according to m_ProjectMode. A junction that changed in several attributes yields one entry per
 * attribute, appended in the order invert, rim or depth, description, insert point.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    public partial class CompareSSADoc: ICompareSSADoc
    {
        #region Private Methods
        
        /// <summary>
        /// Both sequences are enumerated once per query, up to four times in all, so they should
        /// give the same items on each pass. Added, removed or renamed junctions produce nothing
        /// here, because only labels present on both sides are paired.
        /// </summary>
        private void CheckJunctionsForModification(IEnumerable<Junction> ExistingDocListJunctions, IEnumerable<Junction> PreviousDocListJunctions)
        {
            // An inner join on Label pairs the junctions. If a label appears twice on either side,
            // every pairing of those duplicates is compared and can be reported.
            var modifiedJunctions = from currJun in ExistingDocListJunctions
                                    join prevJun in PreviousDocListJunctions on currJun.Label equals prevJun.Label
                                    where currJun.InvertElevation != prevJun.InvertElevation
                                    select new { CurrJun = currJun, PrevJun = prevJun };

            foreach (var result in modifiedJunctions)
            {
                // AttributeType 0 marks an invert elevation change. Both values are stored as
                // text, and both junction objects are kept for later use.
                var modJunction = new ChangedData
                {
                    Status = STATUS_TYPE.MODIFIED,
                    EntityHandle = result.CurrJun.EntityHandle,
                    EntityLabel = result.CurrJun.Label,
                    EntityType = COMPARABLE_ENTITY_TYPE.JUNCTION,
                    AttributeType = 0,
                    FinalValue = result.CurrJun.InvertElevation.ToString(),
                    InitialValue = result.PrevJun.InvertElevation.ToString(),
                    ExistingObject = result.CurrJun,
                    PreviousObject = result.PrevJun
                };

                m_UpdatedData.Add(modJunction);
            }

            // In ELEVATION mode the rim elevation itself is compared. In DEPTH mode the
            // rim-minus-invert depth is compared. In any other mode neither check runs.
            if (m_ProjectMode == PROJECT_MODE.ELEVATION)
            {
                var modifiedjuncts1 = from currJun in ExistingDocListJunctions
                                      join prevJun in PreviousDocListJunctions on currJun.Label equals prevJun.Label
                                      where currJun.RimElevation != prevJun.RimElevation
                                      select new { CurrJun = currJun, PrevJun = prevJun };

                // This Select runs lazily and is enumerated only when AddRange consumes it.
                // AttributeType 1 marks a rim elevation change.
                var changedjuncts1 = modifiedjuncts1.Select(results1 => new ChangedData
                {
                    Status = STATUS_TYPE.MODIFIED,
                    EntityHandle = results1.CurrJun.EntityHandle,
                    EntityLabel = results1.CurrJun.Label,
                    EntityType = COMPARABLE_ENTITY_TYPE.JUNCTION,
                    AttributeType = 1,
                    FinalValue = results1.CurrJun.RimElevation.ToString(),
                    InitialValue = results1.PrevJun.RimElevation.ToString(),
                    ExistingObject = results1.CurrJun,
                    PreviousObject = results1.PrevJun
                });

                m_UpdatedData.AddRange(changedjuncts1);

            }
            else if (m_ProjectMode == PROJECT_MODE.DEPTH)
            {
                // Depth is rim minus invert, so a junction moved as a whole is not reported here.
                // For example, rim 105 and invert 100 now against 106 and 101 before give a depth
                // of 5 both times, so no depth entry is made, although the invert check above
                // still reports it.
                var modifiedjuncts2 = from currJun in ExistingDocListJunctions
                                      join prevJun in PreviousDocListJunctions on currJun.Label equals prevJun.Label
                                      where (currJun.RimElevation - currJun.InvertElevation) != (prevJun.RimElevation - prevJun.InvertElevation)
                                      select new { CurrJun = currJun, PrevJun = prevJun };

                // AttributeType 2 marks a depth change. The recorded values are the computed
                // depths, not the raw elevations.
                var changedjuncts2 = modifiedjuncts2.Select(results2 => new ChangedData
                {
                    Status = STATUS_TYPE.MODIFIED,
                    EntityHandle = results2.CurrJun.EntityHandle,
                    EntityLabel = results2.CurrJun.Label,
                    EntityType = COMPARABLE_ENTITY_TYPE.JUNCTION,
                    AttributeType = 2,
                    FinalValue = (results2.CurrJun.RimElevation - results2.CurrJun.InvertElevation).ToString(),
                    InitialValue = (results2.PrevJun.RimElevation - results2.PrevJun.InvertElevation).ToString(),
                    ExistingObject = results2.CurrJun,
                    PreviousObject = results2.PrevJun
                });

                m_UpdatedData.AddRange(changedjuncts2);
            }

            // Descriptions are compared as strings, so a null and an empty description count as
            // different.
            var modifiedjuncts = from currJun in ExistingDocListJunctions
                                 join prevJun in PreviousDocListJunctions on currJun.Label equals prevJun.Label
                                 where currJun.Description != prevJun.Description
                                 select new { CurrJun = currJun, PrevJun = prevJun };


            foreach (var result in modifiedjuncts)
            {
                // AttributeType 3 carries the description text unchanged as the final and initial
                // value.
                var modifiedJunction = new ChangedData
                {
                    Status = STATUS_TYPE.MODIFIED,
                    EntityHandle = result.CurrJun.EntityHandle,
                    EntityLabel = result.CurrJun.Label,
                    EntityType = COMPARABLE_ENTITY_TYPE.JUNCTION,
                    AttributeType = 3,
                    FinalValue = result.CurrJun.Description,
                    InitialValue = result.PrevJun.Description,
                    ExistingObject = result.CurrJun,
                    PreviousObject = result.PrevJun
                };
                
                m_UpdatedData.Add(modifiedJunction);
            }

            // InsertPoint is compared with the != operator of its type, and any difference is
            // reported.
            var changedjuncts3 = from currJun in ExistingDocListJunctions
                                 join prevJun in PreviousDocListJunctions on currJun.Label equals prevJun.Label
                                 where currJun.InsertPoint != prevJun.InsertPoint
                                 select new { CurrJun = currJun, PrevJun = prevJun };

            foreach (var result in changedjuncts3)
            {
                // AttributeType 4 marks an insert point change, with each point rendered through
                // its ToString.
                var changedLateralInflow = new ChangedData
                {
                    Status = STATUS_TYPE.MODIFIED,
                    EntityHandle = result.CurrJun.EntityHandle,
                    EntityLabel = result.CurrJun.Label,
                    EntityType = COMPARABLE_ENTITY_TYPE.JUNCTION,
                    AttributeType = 4,
                    FinalValue = (result.CurrJun.InsertPoint).ToString(),
                    InitialValue = (result.PrevJun.InsertPoint).ToString(),
                    ExistingObject = result.CurrJun,
                    PreviousObject = result.PrevJun
                };

                m_UpdatedData.Add(changedLateralInflow);
            }

        }
        #endregion
    }
}
