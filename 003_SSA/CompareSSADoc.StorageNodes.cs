/*
 * Finds storage nodes whose attributes changed between the current and the previous document.
 * Nodes are paired by Label through LINQ inner joins, and each attribute that differs adds one
 * MODIFIED ChangedData record to m_UpdatedData. Invert elevation, description, storage type and
 * insertion point are checked in every mode, while rim elevation or rim depth is checked according
 * to m_ProjectMode. A node that changed in several attributes yields one record per attribute,
 * appended in the order of the checks, and a label present in only one list yields nothing here.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    public partial class CompareSSADoc : ICompareSSADoc
    {
        /// <summary>
        /// Each check runs its own join, so both sequences are enumerated once per check and must
        /// be safe to enumerate repeatedly. An inner join emits every matching pair, so a label
        /// that appears twice in either list produces a record for each pairing.
        /// </summary>
        private void CheckStorageNodeForModification(IEnumerable<StorageNode> ExistingDocListStorage, IEnumerable<StorageNode> PreviousDocListStorage)
        {
            // The != test applies no tolerance, so any difference in invert elevation, however
            // small, produces a record.
            var joinStnode = from CurrStorage in ExistingDocListStorage
                             join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                             where CurrStorage.InvertElevation != PrevStorage.InvertElevation
                             select new { CurrStorage, PrevStorage };

            // One variable is reused across the loops, but each iteration assigns a new instance,
            // so no two records share an object.
            ChangedData objChangedData;
            foreach (var itemStnode in joinStnode)
            {
                //Compare InvertElevation
                objChangedData = new ChangedData();
                objChangedData.Status = STATUS_TYPE.MODIFIED;
                objChangedData.EntityHandle = itemStnode.CurrStorage.EntityHandle;
                objChangedData.EntityLabel = itemStnode.CurrStorage.Label;
                objChangedData.EntityType = COMPARABLE_ENTITY_TYPE.STORAGE;
                // The attribute enum is stored as its short code so that records of different
                // entity types can share one field.
                objChangedData.AttributeType = (short)STORAGE_ATTRIBUTES.INVERT_ELEVATION;
                // FinalValue always carries the current document's value and InitialValue the
                // previous one, both as text.
                objChangedData.FinalValue = itemStnode.CurrStorage.InvertElevation.ToString();//Updated Value
                objChangedData.InitialValue = itemStnode.PrevStorage.InvertElevation.ToString();//Old Value
                objChangedData.ExistingObject = itemStnode.CurrStorage;
                objChangedData.PreviousObject = itemStnode.PrevStorage;
                this.m_UpdatedData.Add(objChangedData);

            }

            // Only the ELEVATION and DEPTH modes add a rim-based check; any other mode skips
            // straight to the description check.
            switch (this.m_ProjectMode)
            {
                case PROJECT_MODE.ELEVATION:
                    // In elevation mode the rim elevation itself is compared.
                    var joinRimElevation = from CurrStorage in ExistingDocListStorage
                                           join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                                           where CurrStorage.RimElevation != PrevStorage.RimElevation
                                           select new
                                           {
                                               CurrStorage,
                                               PrevStorage
                                           };

                    // The rim change is reported under MAX_ELEVATION, and Select is deferred, so
                    // the records are only built when AddRange enumerates it.
                    var RimElevationNodes = joinRimElevation.Select(item => new ChangedData()
                    {
                        Status = STATUS_TYPE.MODIFIED,
                        EntityHandle = item.CurrStorage.EntityHandle,
                        EntityLabel = item.CurrStorage.Label,
                        EntityType = COMPARABLE_ENTITY_TYPE.STORAGE,
                        AttributeType = (short)STORAGE_ATTRIBUTES.MAX_ELEVATION,
                        FinalValue = item.CurrStorage.RimElevation.ToString(),
                        InitialValue = item.PrevStorage.RimElevation.ToString(),
                        ExistingObject = item.CurrStorage,
                        PreviousObject = item.PrevStorage
                    });

                    // AddRange places the rim records after all invert records, keeping the
                    // per-attribute order.
                    m_UpdatedData.AddRange(RimElevationNodes);
                    break;
                case PROJECT_MODE.DEPTH:
                    // In depth mode only rim minus invert is compared, so moving both by the same
                    // amount adds nothing here. For example, current rim 105 and invert 100 give
                    // 5, and previous rim 104 and invert 99 also give 5, so no depth record is
                    // made, although the invert change was already recorded above.
                    var joinElevDropInvert = from CurrStorage in ExistingDocListStorage
                                             join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                                             where CurrStorage.RimElevation - CurrStorage.InvertElevation != PrevStorage.RimElevation - PrevStorage.InvertElevation
                                             select new
                                             {
                                                 CurrStorage,
                                                 PrevStorage
                                             };

                    // Both values in the record are computed depths rather than raw elevations,
                    // and the record is filed under MAX_DEPTH.
                    var ElevDropNodes = joinElevDropInvert.Select(item => new ChangedData()
                    {
                        Status = STATUS_TYPE.MODIFIED,
                        EntityHandle = item.CurrStorage.EntityHandle,
                        EntityLabel = item.CurrStorage.Label,
                        EntityType = COMPARABLE_ENTITY_TYPE.STORAGE,
                        AttributeType = (short)STORAGE_ATTRIBUTES.MAX_DEPTH,
                        FinalValue = (item.CurrStorage.RimElevation - item.CurrStorage.InvertElevation).ToString(),
                        InitialValue = (item.PrevStorage.RimElevation - item.PrevStorage.InvertElevation).ToString(),
                        ExistingObject = item.CurrStorage,
                        PreviousObject = item.PrevStorage
                    });

                    // As with the rim records, the depth records are built at this point, when
                    // AddRange enumerates the deferred query.
                    m_UpdatedData.AddRange(ElevDropNodes);
                    break;
                default:
                    break;
            }


            //Compare Description
            var joinStorageDescription = from CurrStorage in ExistingDocListStorage
                                         join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                                         where CurrStorage.Description != PrevStorage.Description
                                         select new { CurrStorage, PrevStorage };

            //Storing Storage Description changed items
            foreach (var item in joinStorageDescription)
            {
                // Descriptions are stored without ToString, so a null description on either side
                // stays null in the record and still counts as a change against a non-null one.
                objChangedData = new ChangedData();
                objChangedData.Status = STATUS_TYPE.MODIFIED;
                objChangedData.EntityHandle = item.CurrStorage.EntityHandle;
                objChangedData.EntityLabel = item.CurrStorage.Label;
                objChangedData.EntityType = COMPARABLE_ENTITY_TYPE.STORAGE;
                objChangedData.AttributeType = (short)STORAGE_ATTRIBUTES.DESCRIPTION;
                objChangedData.FinalValue = item.CurrStorage.Description;//Updated Value
                objChangedData.InitialValue = item.PrevStorage.Description;//Old Value
                objChangedData.ExistingObject = item.CurrStorage;
                objChangedData.PreviousObject = item.PrevStorage;
                this.m_UpdatedData.Add(objChangedData);
            }

            //Compare shape
            var joinStorageShape = from CurrStorage in ExistingDocListStorage
                                   join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                                   where CurrStorage.StorageType != PrevStorage.StorageType
                                   select new { CurrStorage, PrevStorage };

            //Storing Storage Shape changed items
            foreach (var item in joinStorageShape)
            {
                // A change of storage type gets its own record, separate from any elevation
                // records for the same node.
                objChangedData = new ChangedData();
                objChangedData.Status = STATUS_TYPE.MODIFIED;
                objChangedData.EntityHandle = item.CurrStorage.EntityHandle;
                objChangedData.EntityLabel = item.CurrStorage.Label;
                objChangedData.EntityType = COMPARABLE_ENTITY_TYPE.STORAGE;
                objChangedData.AttributeType = (short)STORAGE_ATTRIBUTES.TYPE;
                // Both type values are stored as the text produced by ToString.
                objChangedData.FinalValue = item.CurrStorage.StorageType.ToString();//Updated Value
                objChangedData.InitialValue = item.PrevStorage.StorageType.ToString();//Old Value
                objChangedData.ExistingObject = item.CurrStorage;
                objChangedData.PreviousObject = item.PrevStorage;
                this.m_UpdatedData.Add(objChangedData);
            }

            //Compare InsetPoint
            var joinStorageInset = from CurrStorage in ExistingDocListStorage
                                   join PrevStorage in PreviousDocListStorage on CurrStorage.Label equals PrevStorage.Label
                                   where CurrStorage.InsertPoint != PrevStorage.InsertPoint
                                   select new { CurrStorage, PrevStorage };

            //Storing Storage Inset changed items
            foreach (var item in joinStorageInset)
            {
                // Insertion-point changes follow the same pattern, with each point's ToString text
                // used as its value.
                objChangedData = new ChangedData();
                objChangedData.Status = STATUS_TYPE.MODIFIED;
                objChangedData.EntityHandle = item.CurrStorage.EntityHandle;
                objChangedData.EntityLabel = item.CurrStorage.Label;
                objChangedData.EntityType = COMPARABLE_ENTITY_TYPE.STORAGE;
                objChangedData.AttributeType = (short)STORAGE_ATTRIBUTES.INSERTION_POINT;
                objChangedData.FinalValue = item.CurrStorage.InsertPoint.ToString();//Updated Value
                objChangedData.InitialValue = item.PrevStorage.InsertPoint.ToString();//Old Value
                objChangedData.ExistingObject = item.CurrStorage;
                objChangedData.PreviousObject = item.PrevStorage;
                // This is the last check, so insertion-point records always come after every other
                // storage record from this call.
                this.m_UpdatedData.Add(objChangedData);
            }

        }
    }
}
