/*
 * Pairs the entities of the current document (m_ExistingDocument) with entities in the previous
 * document (m_PreviousDocument) that carry the same label, and describes and compares open channel
 * shapes. GetSameElements calls a fixed sequence of matchers, one per entity category. Each
 * matcher does an inner join on Label across the two documents and appends one ChangedData with
 * status SAME_ID per matched pair to the shared m_UpdatedData list, so entries come out grouped by
 * category in call order. GetNewElement calls its own fixed sequence of helpers in the same way.
 * The shape helpers find an irregular cross section through a document's IrregularXSectList by
 * handle, then show or compare it by label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Quality;
using Autodesk.SOLLETRO.SSA.Data.Others;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    public partial class CompareSSADoc : ICompareSSADoc
    {
        #region private Methods [OpenChannel ShapeProps Methods]

        //Get Shape Description for Hydraulics.OpenChannel Entity  
        private string GetOpenChannelShapeString(OpenChannel ComparedOpenChannel, SSADocument ContainingDoc)
        {
            // Stays null unless the shape is an irregular cross section and a curve with a
            // matching handle is found.
            IrregularXSect XSect = null;

            // Only irregular cross sections need a lookup, because their shape holds just
            // IrregularCurveHandle and the readable label lives on the IrregularXSect in
            // ContainingDoc.
            if (ComparedOpenChannel.ShapeType == OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION)
            {
                // The search uses the document passed in, not a field, so the same method can
                // describe a channel from either the existing or the previous document.
                XSect = ContainingDoc.IrregularXSectList.FirstOrDefault(Ir => Ir.EntityHandle == (ComparedOpenChannel.ShapeProps as Shapes.IrregularCrossSection).IrregularCurveHandle);

                // A curve labelled XS1 gives "Irregular Curve :XS1", with the space before the
                // colon coming from the literal. If no curve in ContainingDoc has that handle, an
                // empty string is returned rather than a null label.
                return (XSect != null) ? string.Format("{0}:{1}", "Irregular Curve ", XSect.Label) : string.Empty;
            }
            // Every other shape type is described by whatever ToString returns for its ShapeProps
            // object.
            return ComparedOpenChannel.ShapeProps.ToString();
        }

        //Check If Same Shapes Are Equal
        private bool IsOpenChannelShapeEquals(Shapes.Shape CurrShapeProps, Shapes.Shape PrevShapeProps)
        {
            // Resolved only when both shapes are irregular cross sections; otherwise both stay
            // null and are unused.
            IrregularXSect CurrIrregularCurve = null;
            IrregularXSect PrevIrregularCurve = null;

            //Compare Irregular Shapes
            if (CurrShapeProps.GetType() == typeof(Shapes.IrregularCrossSection) && PrevShapeProps.GetType() == typeof(Shapes.IrregularCrossSection))
            {
                // Each handle is resolved in its own document: the current shape against
                // m_ExistingDocument and the previous shape against m_PreviousDocument. Callers
                // must therefore pass the current shape first and the previous shape second.
                CurrIrregularCurve = m_ExistingDocument.IrregularXSectList.FirstOrDefault(Curv => Curv.EntityHandle == (CurrShapeProps as Shapes.IrregularCrossSection).IrregularCurveHandle);
                PrevIrregularCurve = m_PreviousDocument.IrregularXSectList.FirstOrDefault(Curv => Curv.EntityHandle == (PrevShapeProps as Shapes.IrregularCrossSection).IrregularCurveHandle);

                // Both curves must resolve; a handle that is missing from its document makes the
                // shapes unequal.
                if (CurrIrregularCurve != null && PrevIrregularCurve != null)
                {
                    // Curves count as equal when their labels match, the same key the GetSame
                    // matchers use to pair entities across documents. The two handles themselves
                    // are never compared.
                    return (CurrIrregularCurve.Label == PrevIrregularCurve.Label) ? true : false; 
                }
                // For example, a current curve that resolves while the previous handle finds
                // nothing still returns false, so it is reported as a difference.
                return false; 
            }
            // Reached when at most one shape is irregular, including a mix of an irregular and a
            // regular shape. It relies on the == operator of Shapes.Shape, which is reference
            // equality unless that type overloads it.
            return CurrShapeProps == PrevShapeProps;
        }

        #endregion [OpenChannel ShapeProps Methods]

        //Get All NewAdded Entities
        private void GetNewElement()
        {
            // Runs one helper per entity category in a fixed sequence, mirroring the category
            // order used by GetSameElements.
            GetAddedElement();
            GetAddedCurves();
            GetAddedPollutants();
            GetAddedTimeSeries();
            GetAddedAquifers();
            GetAddedPatterns();
            GetAddedRainGages();
            GetAddedSnowPacks();
            GetAddedIrregularXsections();
            GetAddedRDIIHydroGraphs();
            GetAddedPollutantLandTypes();
        }

        //Get All Same Entities in both Documents
        private void GetSameElements()
        {
            // Node, control node, link and subbasin matches are added first, then curves,
            // pollutants, time series and the remaining categories, so m_UpdatedData keeps this
            // category order.
            GetSameElement();
            GetSameCurves();
            GetSamePollutants();
            GetSameTimeSeries();
            GetSameAquifers();
            GetSamePatterns();
            GetSameRainGages();
            GetSameSnowPacks();
            GetSameIrregularXsections();
            GetSameRDIIHydroGraphs();
            GetSamePollutantLandTypes();
        }

        //Get Elements Of Same Type With Same ID
        private void GetSameElement()
        {
            // An inner join on Label means an entity present in only one document produces no row.
            // Duplicate labels give one row per combination, so two existing nodes named J1
            // against one previous J1 give two rows. The where clause keeps a pair only when
            // NodeType is unchanged, so a label whose node type changed is not listed here.
            IEnumerable<ChangedData> JoinNodes = from CurrNode in m_ExistingDocument.Nodes
                                                 join PrevNode in m_PreviousDocument.Nodes on CurrNode.Label equals PrevNode.Label
                                                 where CurrNode.NodeType == PrevNode.NodeType
                                                 select new ChangedData
                                                 {
                                                     // The handle, label and entity type all come from
                                                     // the current node, while the previous node is kept
                                                     // only as PreviousObject for later comparison.
                                                     Status = STATUS_TYPE.SAME_ID,
                                                     EntityHandle = CurrNode.EntityHandle,
                                                     EntityLabel = CurrNode.Label,
                                                     EntityType = ChangedData.GetComparableEntityType(CurrNode),
                                                     ExistingObject = CurrNode,
                                                     PreviousObject = PrevNode
                                                 };

            // The query is deferred, so Count() runs the join once and AddRange runs it again, and
            // only the ChangedData objects built in that second run are stored.
            if (JoinNodes.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinNodes);
            }

            // Control nodes are paired the same way, and ControlNodeType must match in both
            // documents.
            IEnumerable<ChangedData> JoinControlNodes = from CurrControlNode in m_ExistingDocument.ControlNodes
                                                 join PrevControlNode in m_PreviousDocument.ControlNodes on CurrControlNode.Label equals PrevControlNode.Label
                                                 where CurrControlNode.ControlNodeType == PrevControlNode.ControlNodeType
                                                 select new ChangedData
                                                 {
                                                     // GetComparableEntityType is given the current
                                                     // control node, so the reported type reflects the
                                                     // existing document.
                                                     Status = STATUS_TYPE.SAME_ID,
                                                     EntityHandle = CurrControlNode.EntityHandle,
                                                     EntityLabel = CurrControlNode.Label,
                                                     EntityType = ChangedData.GetComparableEntityType(CurrControlNode),
                                                     ExistingObject = CurrControlNode,
                                                     PreviousObject = PrevControlNode
                                                 };

            // An empty join skips AddRange; with matches, the control node rows follow the node
            // rows in m_UpdatedData.
            if (JoinControlNodes.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinControlNodes);
            }

            // Links pair only when LinkType is the same in both documents; a label reused for a
            // different link type is left out.
            IEnumerable<ChangedData> JoinLinks = from CurrLink in m_ExistingDocument.Links
                                                 join PrevLink in m_PreviousDocument.Links on CurrLink.Label equals PrevLink.Label
                                                 where CurrLink.LinkType == PrevLink.LinkType
                                                 select new ChangedData
                                                 {
                                                     Status = STATUS_TYPE.SAME_ID,
                                                     EntityHandle = CurrLink.EntityHandle,
                                                     EntityLabel = CurrLink.Label,
                                                     EntityType = ChangedData.GetComparableEntityType(CurrLink),
                                                     ExistingObject = CurrLink,
                                                     PreviousObject = PrevLink
                                                 };

            // Link rows are appended after control nodes and before subbasins.
            if (JoinLinks.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinLinks);
            }  

            // Subbasins have no type filter, so any two areas with equal labels are paired.
            IEnumerable<ChangedData> JoinSubbasins = from CurrSubbasin in m_ExistingDocument.Areas
                                                     join PrevSubbasin in m_PreviousDocument.Areas on CurrSubbasin.Label equals PrevSubbasin.Label
                                                     select new ChangedData
                                                     {
                                                         Status = STATUS_TYPE.SAME_ID,
                                                         EntityHandle = CurrSubbasin.EntityHandle,
                                                         EntityLabel = CurrSubbasin.Label,
                                                         EntityType = ChangedData.GetComparableEntityType(CurrSubbasin),
                                                         ExistingObject = CurrSubbasin,
                                                         PreviousObject = PrevSubbasin
                                                     };

            // Subbasin rows close the group built by this method; the later matchers append after
            // them.
            if (JoinSubbasins.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinSubbasins);
            }
        }

        //Get Curves With Same ID
        private void GetSameCurves()
        {
            // Curves, like every category below, are joined on Label alone with no further filter.
            // They get the fixed COMPARABLE_ENTITY_TYPE.CURVE instead of a type derived from the
            // object.
            IEnumerable<ChangedData> JoinCurves = from CurrCurve in m_ExistingDocument.Curves
                                                  join PrevCurve in m_PreviousDocument.Curves on CurrCurve.Label equals PrevCurve.Label
                                                  select new ChangedData
                                                  {
                                                      Status = STATUS_TYPE.SAME_ID,
                                                      EntityHandle = CurrCurve.EntityHandle,
                                                      EntityLabel = CurrCurve.Label,
                                                      EntityType = COMPARABLE_ENTITY_TYPE.CURVE,
                                                      ExistingObject = CurrCurve,
                                                      PreviousObject = PrevCurve
                                                  };

            // As in the other matchers, the deferred join is enumerated for Count() and again for
            // AddRange.
            if (JoinCurves.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinCurves);
            }
        }

        //Get Pollutants With Same ID
        private void GetSamePollutants()
        {
            // Pollutants pair by label only; duplicate pollutant labels in either document
            // multiply the rows, just as for nodes.
            IEnumerable<ChangedData> JoinPollutants = from CurrPollutant in m_ExistingDocument.Pollutants
                                                      join PrevPollutant in m_PreviousDocument.Pollutants on CurrPollutant.Label equals PrevPollutant.Label
                                                      select new ChangedData
                                                      {
                                                          Status = STATUS_TYPE.SAME_ID,
                                                          EntityHandle = CurrPollutant.EntityHandle,
                                                          EntityLabel = CurrPollutant.Label,
                                                          EntityType = COMPARABLE_ENTITY_TYPE.POLLUTANT,
                                                          ExistingObject = CurrPollutant,
                                                          PreviousObject = PrevPollutant
                                                      };

            // Appended after curves, following the call order in GetSameElements.
            if (JoinPollutants.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinPollutants);
            }
        }

        //Get TimeSeries With Same ID
        private void GetSameTimeSeries()
        {
            // Time series are matched through TimeSeriesList and tagged TIME_SERIES regardless of
            // their contents.
            IEnumerable<ChangedData> JoinTimeSeries = from CurrTimeSeries in m_ExistingDocument.TimeSeriesList
                                                      join PrevTimeSeries in m_PreviousDocument.TimeSeriesList on CurrTimeSeries.Label equals PrevTimeSeries.Label
                                                      select new ChangedData
                                                      {
                                                          Status = STATUS_TYPE.SAME_ID,
                                                          EntityHandle = CurrTimeSeries.EntityHandle,
                                                          EntityLabel = CurrTimeSeries.Label,
                                                          EntityType = COMPARABLE_ENTITY_TYPE.TIME_SERIES,
                                                          ExistingObject = CurrTimeSeries,
                                                          PreviousObject = PrevTimeSeries
                                                      };

            // Unmatched time series in either document add nothing here.
            if (JoinTimeSeries.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinTimeSeries);
            }
        }

        //Get Aquifers With Same ID
        private void GetSameAquifers()
        {
            // Aquifers pair by label alone, and EntityHandle is taken from the existing-document
            // aquifer.
            IEnumerable<ChangedData> JoinAquifers = from CurrAquifier in m_ExistingDocument.Aquifers
                                                    join PrevAquifier in m_PreviousDocument.Aquifers on CurrAquifier.Label equals PrevAquifier.Label
                                                    select new ChangedData
                                                    {
                                                        Status = STATUS_TYPE.SAME_ID,
                                                        EntityHandle = CurrAquifier.EntityHandle,
                                                        EntityLabel = CurrAquifier.Label,
                                                        EntityType = COMPARABLE_ENTITY_TYPE.AQUIFER,
                                                        ExistingObject = CurrAquifier,
                                                        PreviousObject = PrevAquifier
                                                    };

            // Aquifer rows follow the time series rows in m_UpdatedData.
            if (JoinAquifers.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinAquifers);
            }
        }

        //Get Patterns With Same ID
        private void GetSamePatterns()
        {
            // Patterns pair by label alone and are tagged PATTERN for every matched pair.
            IEnumerable<ChangedData> JoinPatterns = from CurrPattern in m_ExistingDocument.Patterns
                                                    join PrevPattern in m_PreviousDocument.Patterns on CurrPattern.Label equals PrevPattern.Label
                                                    select new ChangedData
                                                    {
                                                        Status = STATUS_TYPE.SAME_ID,
                                                        EntityHandle = CurrPattern.EntityHandle,
                                                        EntityLabel = CurrPattern.Label,
                                                        EntityType = COMPARABLE_ENTITY_TYPE.PATTERN,
                                                        ExistingObject = CurrPattern,
                                                        PreviousObject = PrevPattern
                                                    };

            // Pattern rows are appended after aquifers.
            if (JoinPatterns.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinPatterns);
            }
        }

        //Get RainGages With Same ID
        private void GetSameRainGages()
        {
            // Rain gages pair by label alone; the current gage becomes ExistingObject and the
            // previous one PreviousObject.
            IEnumerable<ChangedData> JoinRainGages = from CurrRainGage in m_ExistingDocument.RainGages
                                                     join PrevRaingage in m_PreviousDocument.RainGages on CurrRainGage.Label equals PrevRaingage.Label
                                                     select new ChangedData
                                                     {
                                                         Status = STATUS_TYPE.SAME_ID,
                                                         EntityHandle = CurrRainGage.EntityHandle,
                                                         EntityLabel = CurrRainGage.Label,
                                                         EntityType = COMPARABLE_ENTITY_TYPE.RAIN_GAGE,
                                                         ExistingObject = CurrRainGage,
                                                         PreviousObject = PrevRaingage
                                                     };

            // Rain gage rows are appended after patterns.
            if (JoinRainGages.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinRainGages);
            }
        }

        //Get SnowPacks With Same ID
        private void GetSameSnowPacks()
        {
            // Snow packs pair by label alone and are tagged SNOW_PACK, with the handle taken from
            // the current snow pack.
            IEnumerable<ChangedData> JoinSnowPacks = from CurrSnowPack in m_ExistingDocument.SnowPacks
                                                        join PrevSnowPack in m_PreviousDocument.SnowPacks on CurrSnowPack.Label equals PrevSnowPack.Label
                                                        select new ChangedData
                                                        {
                                                            Status = STATUS_TYPE.SAME_ID,
                                                            EntityHandle = CurrSnowPack.EntityHandle,
                                                            EntityLabel = CurrSnowPack.Label,
                                                            EntityType = COMPARABLE_ENTITY_TYPE.SNOW_PACK,
                                                            ExistingObject = CurrSnowPack,
                                                            PreviousObject = PrevSnowPack
                                                        };

            // Snow pack rows are appended after rain gages; the matchers called after this one in
            // GetSameElements append after them.
            if (JoinSnowPacks.Count() > 0)
            {
                m_UpdatedData.AddRange(JoinSnowPacks);
            }
        }     
    }
}
