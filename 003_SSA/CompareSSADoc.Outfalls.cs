/*
 * Records which outfalls changed between the previous and the existing document, by pairing
 * outfalls with the same Label and appending a MODIFIED ChangedData record to the shared
 * m_UpdatedData list for each attribute that differs. Five attribute checks run in a fixed order:
 * invert elevation, then either water elevation or water depth depending on m_ProjectMode, then
 * description, insertion point and outfall type. Records are therefore grouped by attribute, not
 * by outfall, and one outfall can yield several records. Outfalls whose Label exists in only one
 * document are never reported here.
 */
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    ///  The class  <see cref="CompareSSADoc"/> compares the features of the previous and the existing document to identify updated features of the existing document
    public partial class CompareSSADoc : ICompareSSADoc
    {
        /// <summary>
        /// Both sequences are enumerated once per check, five times in all. Each record keeps the
        /// text of both values plus references to both outfall objects.
        /// </summary>
        private void CheckOutfallForModification(IEnumerable<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall> ExistingDocListOutfall, IEnumerable<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall> PreviousDocListOutfall)
        {
            // The inner join pairs outfalls by Label. An unmatched label yields no pair. A label
            // that repeats in both lists yields one pair for each combination, so duplicates can
            // produce repeated records.
            var matchedList = from CurrOutfall in ExistingDocListOutfall
                              join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                              where CurrOutfall.InvertElevation != PrevOutfall.InvertElevation
                              select new { CurrOutfall = CurrOutfall, PrevOutfall = PrevOutfall };
            foreach (var instance in matchedList)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = instance.CurrOutfall.EntityHandle;
                changedData.EntityLabel = instance.CurrOutfall.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL;
                // The outfall attribute enum is cast to short to fit the AttributeType field, with
                // EntityType OUTFALL marking which enum it is.
                changedData.AttributeType = (short)OUTFALL_ATTRIBUTES.INVERT_ELEVATION;
                // Values are stored as the text ToString produces, so FinalValue and InitialValue
                // hold strings, not numbers.
                changedData.FinalValue = instance.CurrOutfall.InvertElevation.ToString();
                changedData.InitialValue = instance.PrevOutfall.InvertElevation.ToString();
                changedData.ExistingObject = instance.CurrOutfall;
                changedData.PreviousObject = instance.PrevOutfall;
                this.m_UpdatedData.Add(changedData);
            }
            // m_ProjectMode decides whether the water surface is reported as an absolute elevation
            // or as a depth above the invert, and only one of the two checks runs.
            if (m_ProjectMode == PROJECT_MODE.ELEVATION)
            {
                // In ELEVATION mode the water elevations are compared directly, whether or not the
                // invert has moved.
                var matchedListWithHGL = from CurrOutfall in ExistingDocListOutfall
                                         join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                                         where CurrOutfall.WaterElevation != PrevOutfall.WaterElevation
                                         select new ChangedData()
                                         {
                                             Status = STATUS_TYPE.MODIFIED,
                                             EntityHandle = CurrOutfall.EntityHandle,
                                             EntityLabel = CurrOutfall.Label,
                                             EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL,
                                             AttributeType = (short)OUTFALL_ATTRIBUTES.WATER_SURFACE_ELEVATION,
                                             FinalValue = CurrOutfall.WaterElevation.ToString(),
                                             InitialValue = PrevOutfall.WaterElevation.ToString(),
                                             ExistingObject = CurrOutfall,
                                             PreviousObject = PrevOutfall
                                         };
                // AddRange enumerates the query, so the ChangedData objects are created at this
                // point.
                this.m_UpdatedData.AddRange(matchedListWithHGL);
            }
            else
            {
                // Any mode other than ELEVATION compares depth, meaning water elevation minus
                // invert elevation. For example, water 105 over invert 100 gives depth 5. Water
                // 104 over invert 99 also gives 5, so no depth record is made even though both
                // elevations differ. The invert change is still reported by the first check.
                var matchedListWithHGLDepth = from CurrOutfall in ExistingDocListOutfall
                                              join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                                              where (((CurrOutfall.WaterElevation - CurrOutfall.InvertElevation) != (PrevOutfall.WaterElevation - PrevOutfall.InvertElevation)))
                                              select new ChangedData()
                                              {
                                                  Status = STATUS_TYPE.MODIFIED,
                                                  EntityHandle = CurrOutfall.EntityHandle,
                                                  EntityLabel = CurrOutfall.Label,
                                                  EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL,
                                                  AttributeType = (short)OUTFALL_ATTRIBUTES.WATER_DEPTH,
                                                  FinalValue = (CurrOutfall.WaterElevation - CurrOutfall.InvertElevation).ToString(),
                                                  InitialValue = (PrevOutfall.WaterElevation - PrevOutfall.InvertElevation).ToString(),
                                                  ExistingObject = CurrOutfall,
                                                  PreviousObject = PrevOutfall
                                              };

                this.m_UpdatedData.AddRange(matchedListWithHGLDepth);
            }

            // Description differences are reported with the descriptions themselves as the values,
            // without a ToString call.
            var matchedListWithDesc = from CurrOutfall in ExistingDocListOutfall
                                      join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                                      where CurrOutfall.Description != PrevOutfall.Description
                                      select new { CurrOutfall = CurrOutfall, PrevOutfall = PrevOutfall };
            foreach (var instance in matchedListWithDesc)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = instance.CurrOutfall.EntityHandle;
                changedData.EntityLabel = instance.CurrOutfall.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL;
                changedData.AttributeType = (short)OUTFALL_ATTRIBUTES.DESCRIPTION;
                changedData.FinalValue = instance.CurrOutfall.Description;
                changedData.InitialValue = instance.PrevOutfall.Description;
                changedData.ExistingObject = instance.CurrOutfall;
                changedData.PreviousObject = instance.PrevOutfall;
                this.m_UpdatedData.Add(changedData);
            }

            // The location check relies on whatever inequality the InsertPoint type defines.
            var matchedListWithLocation = from CurrOutfall in ExistingDocListOutfall
                                          join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                                          where CurrOutfall.InsertPoint != PrevOutfall.InsertPoint
                                          select new { CurrOutfall = CurrOutfall, PrevOutfall = PrevOutfall };
            foreach (var instance in matchedListWithLocation)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = instance.CurrOutfall.EntityHandle;
                changedData.EntityLabel = instance.CurrOutfall.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL;
                changedData.AttributeType = (short)OUTFALL_ATTRIBUTES.INSERTION_POINT;
                // Points are recorded as their ToString text, so the record's format depends on
                // that type.
                changedData.FinalValue = instance.CurrOutfall.InsertPoint.ToString();
                changedData.InitialValue = instance.PrevOutfall.InsertPoint.ToString();
                changedData.ExistingObject = instance.CurrOutfall;
                changedData.PreviousObject = instance.PrevOutfall;
                this.m_UpdatedData.Add(changedData);
            }

            // This check reports a change in OutfallType. The stored values are the ToString text
            // of each type.
            var matchedListWithManKey = from CurrOutfall in ExistingDocListOutfall
                                        join PrevOutfall in PreviousDocListOutfall on CurrOutfall.Label equals PrevOutfall.Label
                                        where CurrOutfall.OutfallType != PrevOutfall.OutfallType
                                        select new ChangedData()
                                        {
                                            Status = STATUS_TYPE.MODIFIED,
                                            EntityHandle = CurrOutfall.EntityHandle,
                                            EntityLabel = CurrOutfall.Label,
                                            EntityType = COMPARABLE_ENTITY_TYPE.OUTFALL,
                                            AttributeType = (short)OUTFALL_ATTRIBUTES.TYPE,
                                            FinalValue = CurrOutfall.OutfallType.ToString(),
                                            InitialValue = PrevOutfall.OutfallType.ToString(),
                                            ExistingObject = CurrOutfall,
                                            PreviousObject = PrevOutfall
                                        };
            // This is the last check, so the outfall type records come after all other outfall
            // records in m_UpdatedData.
            this.m_UpdatedData.AddRange(matchedListWithManKey);
        }

    }
}
