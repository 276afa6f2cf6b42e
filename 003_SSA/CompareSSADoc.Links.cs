/*
 * Compares the conveyance links of the existing document with those of the previous document and
 * appends one MODIFIED ChangedData record per changed attribute to the shared m_UpdatedData list.
 * Links are paired by equal Label through an inner join, so a link found in only one of the two
 * documents never pairs and produces nothing here. Each attribute has its own join and its own
 * pass over both sequences, so a link with three changed attributes yields three records, grouped
 * by attribute in the order of the checks. Inlet and outlet checks depend on m_ProjectMode:
 * absolute invert elevations in ELEVATION mode, or offsets from the end nodes' invert elevations
 * in DEPTH mode. Shape checks only pair links of the same conveyance type and cast them to the
 * matching Pipe, Culvert or OpenChannel class.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// Class encapsulates Compare Documents Definitions.
    /// </summary>
    public partial class CompareSSADoc : ICompareSSADoc
    {
        #region CheckLinksForModification
        /// <summary>
        /// Checks and identifies whether the links are modified or not in the current and previous documents.
        /// </summary>
        /// <param name="ExistingDocListLinks">List of existing document links.</param>
        /// <param name="PreviousDocListLinks">List of previous document links.</param>
        private void CheckLinksForModification(IEnumerable<SSALink> ExistingDocListLinks, IEnumerable<SSALink> PreviousDocListLinks)
        {
            // With no current links no join can produce a pair, so the method adds nothing.
            // Count() walks the whole sequence once, and every query below walks both sequences
            // again. The previous list is used directly as the inner side of each join, so callers
            // pass a non-null sequence.
            if (ExistingDocListLinks == null || ExistingDocListLinks.Count() == 0)
                return;

            #region Verify Link FromNode level data is modified or not

            // Join on Label pairs every current link with every previous link that has the same
            // label. If a label appears twice in one list and once in the other, two pairs come
            // out and two records are added for a single change. A change of end node counts when
            // either the node's label or its NodeType differs.
            var FromNodeData = from CURRLink in ExistingDocListLinks
                               join PREVLink in PreviousDocListLinks
                               on CURRLink.Label equals PREVLink.Label
                               where (CURRLink.FromNode.Label != PREVLink.FromNode.Label ||
                               CURRLink.FromNode.NodeType != PREVLink.FromNode.NodeType)
                               select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in FromNodeData)
            {
                // Records built in this loop and in the loops below share one shape. Handle and
                // label come from the current link, Initial and Final values hold the previous and
                // current attribute text, and both link objects are kept so consumers can reach
                // the full entities.
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                // The attribute kind is stored as an int cast of LINKS_ATTRIBUTES, so consumers
                // read AttributeType back through that enum.
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.FROM_NODE; //FromNode
                // Only the node label is reported. If just NodeType changed (for example the same
                // label J1 now names a different kind of node), InitialValue and FinalValue are
                // both J1 even though the record is added.
                changedData.FinalValue = lnkChanged.CurrLink.FromNode.Label;
                changedData.InitialValue = lnkChanged.PrevLink.FromNode.Label;
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Link ToNode level data is modified or not

            // Same pairing as the FromNode check, applied to the downstream end. A link whose two
            // ends are both reassigned gives one FROM_NODE and one TO_NODE record.
            var ToNodeData = from CURRLink in ExistingDocListLinks
                             join PREVLink in PreviousDocListLinks
                             on CURRLink.Label equals PREVLink.Label
                             where (CURRLink.ToNode.Label != PREVLink.ToNode.Label ||
                             CURRLink.ToNode.NodeType != PREVLink.ToNode.NodeType)
                             select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ToNodeData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                // TO_NODE keeps the downstream-end change separate from FROM_NODE, so a consumer
                // can tell which end moved.
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.TO_NODE; //ToNode
                changedData.FinalValue = lnkChanged.CurrLink.ToNode.Label;
                changedData.InitialValue = lnkChanged.PrevLink.ToNode.Label;
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink;  
                
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Link Description is modified or not

            // Description is compared with !=, so any difference in its value, including case or
            // whitespace, is reported as a change.
            var DescriptionData = from CURRLink in ExistingDocListLinks
                                  join PREVLink in PreviousDocListLinks
                                  on CURRLink.Label equals PREVLink.Label
                                  where CURRLink.Description != PREVLink.Description
                                  select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in DescriptionData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.DESCRIPTION; //Description
                // Description goes into the record unconverted, while the numeric attributes below
                // are stored through ToString().
                changedData.FinalValue = lnkChanged.CurrLink.Description;
                changedData.InitialValue = lnkChanged.PrevLink.Description;
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Link Length is modified or not

            // Length is read from PhysicalProps on both links, so both links of every pair need a
            // non-null PhysicalProps object for this query to run.
            var LengthData = from CURRLink in ExistingDocListLinks
                             join PREVLink in PreviousDocListLinks
                             on CURRLink.Label equals PREVLink.Label
                             where CURRLink.PhysicalProps.Length != PREVLink.PhysicalProps.Length
                             select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in LengthData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.LENGTH; //Length
                // ToString() uses the current culture's number format, so the reported text can
                // differ by locale even though the comparison itself is done on the values.
                changedData.FinalValue = lnkChanged.CurrLink.PhysicalProps.Length.ToString();
                changedData.InitialValue = lnkChanged.PrevLink.PhysicalProps.Length.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Link InletInvertElevation is modified or not

            // The inlet check depends on m_ProjectMode. In ELEVATION mode it compares absolute
            // inlet inverts; in DEPTH mode it compares the inlet's height above its upstream node.
            // In any other mode no inlet record is produced.
            if (m_ProjectMode == PROJECT_MODE.ELEVATION)
            {
                // Compares the stored inlet invert elevations directly. Raising a node and its
                // connected pipe by the same amount is still reported here, unlike in DEPTH mode.
                var InletInvertElevationData = from CURRLink in ExistingDocListLinks
                                               join PREVLink in PreviousDocListLinks
                                               on CURRLink.Label equals PREVLink.Label
                                               where CURRLink.PhysicalProps.InletInvertElevation != PREVLink.PhysicalProps.InletInvertElevation
                                               select new { CurrLink = CURRLink, PrevLink = PREVLink };

                // Select is lazy. The ChangedData objects are only created when AddRange below
                // enumerates the query, and at that point the join and filter run as well.
                var invertInletData = InletInvertElevationData.Select(lnkChanged =>
                {
                    ChangedData changedData = new ChangedData();
                    changedData.Status = STATUS_TYPE.MODIFIED;
                    changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                    changedData.EntityLabel = lnkChanged.CurrLink.Label;
                    changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                    changedData.AttributeType = (int)LINKS_ATTRIBUTES.INLET_INVERT_ELEVATION; //InletInvertElevation
                    changedData.FinalValue = lnkChanged.CurrLink.PhysicalProps.InletInvertElevation.ToString();
                    changedData.InitialValue = lnkChanged.PrevLink.PhysicalProps.InletInvertElevation.ToString();
                    changedData.ExistingObject = lnkChanged.CurrLink;
                    changedData.PreviousObject = lnkChanged.PrevLink;  
                    return changedData;
                });

                // AddRange appends the inlet records after the length records, keeping the
                // per-attribute grouping of m_UpdatedData.
                m_UpdatedData.AddRange(invertInletData);
            }
            else if (m_ProjectMode == PROJECT_MODE.DEPTH)
            {
                // Offset is the inlet invert minus the FromNode invert. For example, current 102.5
                // - 100.0 = 2.5 and previous 101.5 - 99.0 = 2.5, so no record is added even though
                // both elevations moved. Current 103.0 - 100.0 = 3.0 against 2.5 is reported.
                var InletOffsetData = from CURRLink in ExistingDocListLinks
                                      join PREVLink in PreviousDocListLinks
                                      on CURRLink.Label equals PREVLink.Label
                                      where CURRLink.PhysicalProps.InletInvertElevation - CURRLink.FromNode.InvertElevation !=
                                      PREVLink.PhysicalProps.InletInvertElevation - PREVLink.FromNode.InvertElevation
                                      select new { CurrLink = CURRLink, PrevLink = PREVLink };

                // The record stores the offsets, not the raw elevations, under
                // INLET_INVERT_OFFSET. Each side's offset is recomputed here from its own link and
                // node, so it matches what the where clause compared.
                var offsetInletData = InletOffsetData.Select(lnkChanged =>
                {
                    return new ChangedData
                    {
                        Status = STATUS_TYPE.MODIFIED,
                        EntityHandle = lnkChanged.CurrLink.EntityHandle,
                        EntityLabel = lnkChanged.CurrLink.Label,
                        EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK,
                        AttributeType = (int)LINKS_ATTRIBUTES.INLET_INVERT_OFFSET, //InletOffset
                        FinalValue = (lnkChanged.CurrLink.PhysicalProps.InletInvertElevation - lnkChanged.CurrLink.FromNode.InvertElevation).ToString(),
                        InitialValue = (lnkChanged.PrevLink.PhysicalProps.InletInvertElevation - lnkChanged.PrevLink.FromNode.InvertElevation).ToString(),
                        ExistingObject = lnkChanged.CurrLink,
                        PreviousObject = lnkChanged.PrevLink  
                    };
                });

                // In DEPTH mode only offset records are added for the inlet, and no
                // INLET_INVERT_ELEVATION record.
                m_UpdatedData.AddRange(offsetInletData);
            }

            #endregion
            #region Verify Link OutletInvertElevation is modified or not

            // The outlet check mirrors the inlet check, but the reference node is the link's
            // ToNode instead of its FromNode.
            if (m_ProjectMode == PROJECT_MODE.ELEVATION)
            {
                // Compares absolute outlet invert elevations between the paired links.
                var OutletInvertElevationData = from CURRLink in ExistingDocListLinks
                                                join PREVLink in PreviousDocListLinks
                                                on CURRLink.Label equals PREVLink.Label
                                                where CURRLink.PhysicalProps.OutletInvertElevation != PREVLink.PhysicalProps.OutletInvertElevation
                                                select new { CurrLink = CURRLink, PrevLink = PREVLink };

                //Process Modified Data
                var invertOutLetData = OutletInvertElevationData.Select(lnkChanged =>
                {
                    ChangedData changedData = new ChangedData();
                    changedData.Status = STATUS_TYPE.MODIFIED;
                    changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                    changedData.EntityLabel = lnkChanged.CurrLink.Label;
                    changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                    changedData.AttributeType = (int)LINKS_ATTRIBUTES.OUTLET_INVERT_ELEVATION; //OutletInvertElevation
                    changedData.FinalValue = lnkChanged.CurrLink.PhysicalProps.OutletInvertElevation.ToString();
                    changedData.InitialValue = lnkChanged.PrevLink.PhysicalProps.OutletInvertElevation.ToString();
                    changedData.ExistingObject = lnkChanged.CurrLink;
                    changedData.PreviousObject = lnkChanged.PrevLink;  
                    return changedData;
                });

                // The outlet elevation records follow the inlet records in m_UpdatedData.
                m_UpdatedData.AddRange(invertOutLetData);
            }
            else if (m_ProjectMode == PROJECT_MODE.DEPTH)
            {
                // Offset is the outlet invert minus the ToNode invert. For example, 98.0 - 97.5 =
                // 0.5 now against 98.0 - 97.0 = 1.0 before is reported as 0.5 versus 1.0, even
                // though the outlet elevation itself did not change.
                var OutletOffsetData = from CURRLink in ExistingDocListLinks
                                       join PREVLink in PreviousDocListLinks
                                       on CURRLink.Label equals PREVLink.Label
                                       where CURRLink.PhysicalProps.OutletInvertElevation - CURRLink.ToNode.InvertElevation !=
                                       PREVLink.PhysicalProps.OutletInvertElevation - PREVLink.ToNode.InvertElevation
                                       select new { CurrLink = CURRLink, PrevLink = PREVLink };

                // Values are recomputed per side and stored under OUTLET_INVERT_OFFSET, so
                // consumers see heights above the node rather than elevations.
                var offsetOutletData = OutletOffsetData.Select(lnkChanged =>
                {
                    return new ChangedData
                    {
                        Status = STATUS_TYPE.MODIFIED,
                        EntityHandle = lnkChanged.CurrLink.EntityHandle,
                        EntityLabel = lnkChanged.CurrLink.Label,
                        EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK,
                        AttributeType = (int)LINKS_ATTRIBUTES.OUTLET_INVERT_OFFSET, //OutletOffset
                        FinalValue = (lnkChanged.CurrLink.PhysicalProps.OutletInvertElevation - lnkChanged.CurrLink.ToNode.InvertElevation).ToString(),
                        InitialValue = (lnkChanged.PrevLink.PhysicalProps.OutletInvertElevation - lnkChanged.PrevLink.ToNode.InvertElevation).ToString(),
                        ExistingObject = lnkChanged.CurrLink,
                        PreviousObject = lnkChanged.PrevLink  
                    };
                });

                m_UpdatedData.AddRange(offsetOutletData);
            }
            #endregion
            #region Verify links Manning Coefficient is modified or not

            // Roughness is read from PhysicalProps like Length, and a change is reported under the
            // ROUGHNESS attribute kind.
            var ManningCoefficientData = from CURRLink in ExistingDocListLinks
                                         join PREVLink in PreviousDocListLinks
                                         on CURRLink.Label equals PREVLink.Label
                                         where CURRLink.PhysicalProps.ManningRoughness != PREVLink.PhysicalProps.ManningRoughness
                                         select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ManningCoefficientData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.ROUGHNESS; //ManningCoefficient
                changedData.FinalValue = lnkChanged.CurrLink.PhysicalProps.ManningRoughness.ToString();
                changedData.InitialValue = lnkChanged.PrevLink.PhysicalProps.ManningRoughness.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Link is type modified or not

            // A change of conveyance type, for example from pipe to culvert, is reported only
            // here. The shape checks below filter both sides to the same type, so a link whose
            // type changed never pairs in them.
            var TypeData = from CURRLink in ExistingDocListLinks
                           join PREVLink in PreviousDocListLinks
                           on CURRLink.Label equals PREVLink.Label
                           where CURRLink.Type != PREVLink.Type
                           select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in TypeData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = lnkChanged.CurrLink.EntityHandle;
                changedData.EntityLabel = lnkChanged.CurrLink.Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.TYPE; //Section Type
                // Type is an enum value, so ToString() yields its member name.
                changedData.FinalValue = lnkChanged.CurrLink.Type.ToString();
                changedData.InitialValue = lnkChanged.PrevLink.Type.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink;
                changedData.PreviousObject = lnkChanged.PrevLink; 
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) shape type is modified or not

            // Both sides are restricted to PIPE before the join, so every pair in ShapeTypeData is
            // a pipe in both documents.
            IEnumerable<SSALink> links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.PIPE);
            IEnumerable<SSALink> PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.PIPE);
            // The cast to Pipe relies on every link typed PIPE being a Pipe instance. For any
            // other instance, as yields null and reading ShapeType throws.
            var ShapeTypeData = from CURRLink in links
                                join PREVLink in PrevLinks
                                on CURRLink.Label equals PREVLink.Label
                                where (CURRLink as Pipe).ShapeType != (PREVLink as Pipe).ShapeType
                                select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapeTypeData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                // Handle and label are read through the Pipe cast. They are the same values the
                // base link exposes in the earlier checks.
                changedData.EntityHandle = (lnkChanged.CurrLink as Pipe).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as Pipe).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_TYPE; //ShapeType

                // Initial and final shape types are written as their ToString() text.
                changedData.FinalValue = (lnkChanged.CurrLink as Pipe).ShapeType.ToString();
                changedData.InitialValue = (lnkChanged.PrevLink as Pipe).ShapeType.ToString();

                changedData.ExistingObject = lnkChanged.CurrLink as Pipe;
                changedData.PreviousObject = lnkChanged.PrevLink as Pipe;
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) Culvert shape type is modified or not

            // The links and PrevLinks variables are reused for the culvert pass. Because the
            // queries are lazy, each new assignment defines fresh filters over the original lists.
            links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.CULVERT);
            PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.CULVERT);
            // Same shape-type comparison for culverts, which relies on every link typed CULVERT
            // being a Culvert instance.
            ShapeTypeData = from CURRLink in links
                            join PREVLink in PrevLinks
                            on CURRLink.Label equals PREVLink.Label
                            where (CURRLink as Culvert).ShapeType != (PREVLink as Culvert).ShapeType
                            select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapeTypeData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = (lnkChanged.CurrLink as Culvert).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as Culvert).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_TYPE; //ShapeType

                changedData.FinalValue = (lnkChanged.CurrLink as Culvert).ShapeType.ToString();
                changedData.InitialValue = (lnkChanged.PrevLink as Culvert).ShapeType.ToString();

                // The stored objects are the Culvert-typed references of the same two links.
                changedData.ExistingObject = lnkChanged.CurrLink as Culvert;
                changedData.PreviousObject = lnkChanged.PrevLink as Culvert;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) open channel shape type is modified or not

            // Open channels get the same type-filtered pairing, with casts to OpenChannel.
            links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.OPEN_CHANNEL);
            PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.OPEN_CHANNEL);
            ShapeTypeData = from CURRLink in links
                            join PREVLink in PrevLinks
                            on CURRLink.Label equals PREVLink.Label
                            where (CURRLink as OpenChannel).ShapeType != (PREVLink as OpenChannel).ShapeType
                            select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapeTypeData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = (lnkChanged.CurrLink as OpenChannel).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as OpenChannel).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_TYPE; 
                // The shape type is reported as its ToString() text, as for pipes and culverts.
                changedData.FinalValue = (lnkChanged.CurrLink as OpenChannel).ShapeType.ToString();
                changedData.InitialValue = (lnkChanged.PrevLink as OpenChannel).ShapeType.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink as OpenChannel;
                changedData.PreviousObject = lnkChanged.PrevLink as OpenChannel;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) ShapeProps is modified or not

            // ShapeProps is compared separately from ShapeType, so one pipe can yield both a
            // SHAPE_TYPE and a SHAPE_PROPERTIES record.
            links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.PIPE);
            PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.PIPE);
            // Pipe ShapeProps are compared with !=, so this check reports a change whenever that
            // operator returns true for the two property objects.
            var ShapePropertiesData = from CURRLink in links
                                      join PREVLink in PrevLinks
                                      on CURRLink.Label equals PREVLink.Label
                                      where (CURRLink as Pipe).ShapeProps != (PREVLink as Pipe).ShapeProps
                                      select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapePropertiesData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = (lnkChanged.CurrLink as Pipe).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as Pipe).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_PROPERTIES; //ShapeProps
                // The shape properties are reported through their ToString() text.
                changedData.FinalValue = (lnkChanged.CurrLink as Pipe).ShapeProps.ToString();
                changedData.InitialValue = (lnkChanged.PrevLink as Pipe).ShapeProps.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink as Pipe;
                changedData.PreviousObject = lnkChanged.PrevLink as Pipe;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) Culvert ShapeProps is modified or not

            // Culvert shape properties use the same != comparison and ToString() text as pipes.
            links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.CULVERT);
            PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.CULVERT);
            ShapePropertiesData = from CURRLink in links
                                  join PREVLink in PrevLinks
                                  on CURRLink.Label equals PREVLink.Label
                                  where (CURRLink as Culvert).ShapeProps != (PREVLink as Culvert).ShapeProps
                                  select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapePropertiesData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = (lnkChanged.CurrLink as Culvert).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as Culvert).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_PROPERTIES; //ShapeProps
                changedData.FinalValue = (lnkChanged.CurrLink as Culvert).ShapeProps.ToString();
                changedData.InitialValue = (lnkChanged.PrevLink as Culvert).ShapeProps.ToString();
                changedData.ExistingObject = lnkChanged.CurrLink as Culvert;
                changedData.PreviousObject = lnkChanged.PrevLink as Culvert;  
                m_UpdatedData.Add(changedData);
            }
            #endregion
            #region Verify Links(Existing) OpenChannel ShapeProps is modified or not

            // Open channels are again paired only with open channels of the same label.
            links = ExistingDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.OPEN_CHANNEL);
            PrevLinks = PreviousDocListLinks.Where(lnk => lnk.Type == CONVEYANCE_TYPE.OPEN_CHANNEL);
            // Open channel shape properties go through IsOpenChannelShapeEquals instead of !=, and
            // a record is added only when that helper returns false.
            ShapePropertiesData = from CURRLink in links
                                  join PREVLink in PrevLinks
                                  on CURRLink.Label equals PREVLink.Label
                                  where !IsOpenChannelShapeEquals((CURRLink as OpenChannel).ShapeProps, (PREVLink as OpenChannel).ShapeProps)
                                  select new { CurrLink = CURRLink, PrevLink = PREVLink };

            //Process Modified Data
            foreach (var lnkChanged in ShapePropertiesData)
            {
                ChangedData changedData = new ChangedData();
                changedData.Status = STATUS_TYPE.MODIFIED;
                changedData.EntityHandle = (lnkChanged.CurrLink as OpenChannel).EntityHandle;
                changedData.EntityLabel = (lnkChanged.CurrLink as OpenChannel).Label;
                changedData.EntityType = COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                changedData.AttributeType = (int)LINKS_ATTRIBUTES.SHAPE_PROPERTIES; //ShapeProps
                // The values are not plain ToString(). Each side is formatted by
                // GetOpenChannelShapeString against its own document: m_ExistingDocument for the
                // current link and m_PreviousDocument for the previous one.
                changedData.FinalValue = GetOpenChannelShapeString(lnkChanged.CurrLink as OpenChannel, m_ExistingDocument);
                changedData.InitialValue = GetOpenChannelShapeString(lnkChanged.PrevLink as OpenChannel, m_PreviousDocument);


                changedData.ExistingObject = lnkChanged.CurrLink as OpenChannel;
                changedData.PreviousObject = lnkChanged.PrevLink as OpenChannel;  
                // This is the last check, so the open channel shape property records end the block
                // of link records added by this method.
                m_UpdatedData.Add(changedData);
            }
            #endregion
        }
        #endregion
    }
}
