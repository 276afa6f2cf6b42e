/*
 * Builds the geometry part of the import from the network's feature classes. Section line strings
 * are grouped by the FID of the section they belong to, and drain area polygons become subbasins
 * that are added to the SSA document. Both readers step the progress bar once per feature, log a
 * failing feature with its FID and go on with the next one. A failure of the whole query is logged
 * and not rethrown. The drain area reader looks up outlets in m_MapNodes, so the nodes must be
 * read first for subbasins to get an outlet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

using LineString = Topobase.Graphic.LineString;
using LinePoint = Topobase.Graphic.LinePoint;
using TopoPoint = Topobase.Graphic.Point;

using Topobase.Data;
using Topobase.Graphic;

using Attribute = Topobase.Data.Attribute;

namespace Autodesk.SOLLETRO.SSA.UUDMInterop
{
    public partial class UUDMInterop
    {
        /// <summary>
        /// Reads the line geometry of the sections: every line of the line feature class that belongs
        /// to the section class is kept under the FID of its section (FID_ATTR)
        /// </summary>
        private void ReadLineGeometry()
        {
            FeatureList Lines;
            List<LineString> ListLineGeometry;
            long SectionFID = 0;
            string ExceptionMessage;

            // The map is replaced before any check, so a missing line class or a failed query
            // leaves it empty rather than holding lines from an earlier call.
            m_ListSectionLineGeom = new Dictionary<long, List<LineString>>();

            try
            {
                if (m_LineClass == null)
                    return;

                // Only lines whose class id attribute equals the section class id are fetched.
                Lines = m_LineClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.SectionId.ToString());

                foreach (Feature LineCol in Lines)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (LineCol == null || LineCol.Geometry == null)
                            continue;

                        SectionFID = Convert.ToInt64(LineCol.Attributes["FID_ATTR"].GetValue());

                        // A section may own several lines, and each one found is appended to the
                        // list of its FID in the order the query returns them.
                        if (m_ListSectionLineGeom.TryGetValue(SectionFID, out ListLineGeometry) == false)
                        {
                            ListLineGeometry = new List<LineString>();
                            m_ListSectionLineGeom.Add(SectionFID, ListLineGeometry);
                        }

                        ListLineGeometry.Add((LineString)LineCol.Geometry);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = "Section FID:" + SectionFID.ToString() + "\n";
                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }
                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Reads the sub drain areas into subbasins: the polygon gives the vertices and the area
        /// (internal unit converted to acres or hectares), the manhole the area drains into (FID_MANHOLE) the outlet
        /// </summary>
        private void ReadDrainAreaData()
        {
            IEnumerable<Feature> DrainAreas;
            Subbasin NewSubbasin;
            Areas ListAreas = null;
            SSANode OutletNode;
            Attribute AreaAttribute;
            long DrainAreaFID = 0;
            string ExceptionMessage;

            try
            {
                // Created before the early return so that the catch below can always add it,
                // because it is never null there.
                ListAreas = new Areas();

                if (m_AreaClass == null || m_FeatureClassType.SubDrainAreaId == 0)
                    return;

                DrainAreas = m_AreaClass.GetFeatures();

                foreach (Feature AreaCol in DrainAreas)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (AreaCol == null || AreaCol.Geometry == null)
                            continue;

                        DrainAreaFID = AreaCol.FID;

                        NewSubbasin = new Subbasin();
                        NewSubbasin.ListVertices = new VertexIterator();
                        // The polygon's vertices are flattened, with z set to 0.
                        foreach (TopoPoint Vertex in (Polygon)AreaCol.Geometry)
                        {
                            NewSubbasin.ListVertices.Add(new Point3d(Vertex.X, Vertex.Y, 0.0));
                        }

                        NewSubbasin.ACADHandle = "";
                        NewSubbasin.ACADNWHandle = "";
                        NewSubbasin.EntityHandle = DrainAreaFID;
                        NewSubbasin.EntityType = ENTITY_TYPE.AREA;
                        // Spaces become non-breaking (char 160) and the FID is appended in braces,
                        // so "SA 1" with FID 42 gives "SA 1{42}" with a non-breaking space, which
                        // keeps the labels of same-named areas distinct.
                        NewSubbasin.Label = AreaCol.Attributes["NAME_NUMBER"].ValueString.Replace(' ', (char)160) + "{" + DrainAreaFID.ToString() + "}";

                        // The area is computed from the vertices just set, so it must come after
                        // them, and the unit conversion must follow the recompute.
                        NewSubbasin.RecomputeArea();
                        NewSubbasin.AreaMeasured = ConvertAreaValue(NewSubbasin.AreaMeasured);

                        AreaAttribute = AreaCol.Attributes.Get("FID_MANHOLE");
                        // An area whose manhole attribute is absent, or names no node in
                        // m_MapNodes, gets no outlet handle.
                        if (AreaAttribute != null && m_MapNodes.TryGetValue(Convert.ToInt64(AreaAttribute.GetValue()), out OutletNode) == true)
                        {
                            NewSubbasin.OutletHandle = OutletNode.EntityHandle;
                        }

                        ListAreas.Add(NewSubbasin);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = "Sub Drain Area FID:" + DrainAreaFID.ToString() + "\n";
                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }
                }//foreach

                // Subbasins are added only after the loop, so a failing area is dropped on its own
                // and the others still go in.
                m_SSADb.SOLLETRODoc.Areas.AddRange(ListAreas);
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
                // Areas built before the failure are still added to the document.
                m_SSADb.SOLLETRODoc.Areas.AddRange(ListAreas);
            }
        }
    }
}
