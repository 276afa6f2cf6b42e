namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.SOLLETRO.Data;
    using Autodesk.SOLLETRO.ElementUtils;
    using Autodesk.SOLLETRO.SSA.Data;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
    using Autodesk.SOLLETRO.SSA.Data.Hydrology;
    using Autodesk.SOLLETRO.SSA.XMLMapping;
    using Autodesk.SOLLETRO.Utils;

    /// <summary>
    /// This module provides interoperability services between the HYDRA
    /// UD stormwater drainage application and the SOLLETRO SA software
    /// applications (AWACAD, AWAGIS).
    /// </summary>
    public partial class STMInterop
    {
        /// <summary>
        /// Retrieves the link to a particular node that was created from a HYDRA file starting with the Document that contains
        /// this node, the link info, XML mapped node and atributes.  If the link is a culvert, then the shape of the culvert is set.
        /// </summary>
        /// <param name="CurrDoc">SSA Document that containts this node</param>
        /// <param name="Link">Link info</param>
        /// <param name="XMLMappedEnt">Into entity</param>
        /// <param name="CurrPipeAtrributes">Attributes for the link</param>
        /// <returns>
        /// The Link defined by the links properties
        /// </returns>
        private Entity GetLink(SSADocument CurrDoc, Entity Link, Entity XMLMappedEnt, Hashtable CurrPipeAtrributes,
            bool IsUpstreamNodeHeadWall, bool IsControlNode)
        {
            // Only entities whose type is LINK are cast, so any other entity, or one that fails
            // the cast, is returned unchanged at the next check.
            SSALink CastLink = null;
            // determine if the link was nodal or conduit
            if (Link.EntityType == ENTITY_TYPE.LINK)
                CastLink = Link as SSALink;

            if (CastLink == null)
                return Link;
            double Rise = CurrPipeAtrributes[LINE_FIELDS.RISE].ToString().ToDoubleDef(1.0);
            double Span = CurrPipeAtrributes[LINE_FIELDS.SPAN].ToString().ToDoubleDef(1.0);
            // Non-positive dimensions are forced to 1.0 so every SetShape call below gets positive
            // rise and span.
            if (Rise <= 0) Rise = 1.0;
            if (Span <= 0) Span = 1.0;

            if (IsUpstreamNodeHeadWall)
            {
                if (XMLMappedEnt as Culvert != null)
                {
                    // A culvert from the XML mapping is copied. It keeps the mapped shape type and
                    // culvert code but takes this file's rise and span.
                    Link = SSADocument.Duplicate(XMLMappedEnt);
                    (Link as Culvert).SetShape((XMLMappedEnt as Culvert).ShapeType, Rise, Span);
                    (Link as Culvert).CulvertCode = (XMLMappedEnt as Culvert).CulvertCode;
                    Link.Label = CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim();
                    // Ordinary spaces in the line ID become non-breaking spaces (U+00A0), so the
                    // stored label never contains a plain space.
                    Link.Label = Link.Label.Replace(' ', Convert.ToChar(0x00a0));
                    return Link;
                }

                // Types other than CIR or BOX are chosen by proportion. Rise 3 with span 4 gives
                // an arch, while rise 3 with span 3 gives a vertical ellipse because the test is
                // strict.
                if (CurrPipeAtrributes[LINE_FIELDS.LINE_TYPE].ToString().ToUpper() == "CIR")
                    (Link as Culvert).SetShape(CULVERT_SHAPE_TYPE.CIRCULAR, Rise, Span);
                else if (CurrPipeAtrributes[LINE_FIELDS.LINE_TYPE].ToString().ToUpper() == "BOX")
                    (Link as Culvert).SetShape(CULVERT_SHAPE_TYPE.BOX, Rise, Span);
                else if (Span > Rise)
                    (Link as Culvert).SetShape(CULVERT_SHAPE_TYPE.ARCH, Rise, Span);
                else
                    (Link as Culvert).SetShape(CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE, Rise, Span);
            }
            else
            {
                if (XMLMappedEnt != null)
                {
                    // A mapped non-culvert link is copied and relabelled, but its shape is not
                    // reset from the file's rise and span.
                    Link = SSADocument.Duplicate(XMLMappedEnt);
                    Link.Label = CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim();
                    Link.Label = Link.Label.Replace(' ', Convert.ToChar(0x00a0));
                }
                else
                {
                    if (IsControlNode)
                    {
                        // The control node is found by the link's label, and a new typed copy is
                        // built from it. Any type not listed is built as a pump.
                        CONTROL_NODE_TYPE controlType = CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label).ControlNodeType;

                        switch (controlType)
                        {
                            case CONTROL_NODE_TYPE.PUMP:
                                Link = new Pump((Pump)CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label));
                                break;
                            case CONTROL_NODE_TYPE.ORIFICE:
                                Link = new Orifice((Orifice)CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label));
                                break;
                            case CONTROL_NODE_TYPE.WEIR:
                                Link = new Weir((Weir)CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label));
                                break;
                            case CONTROL_NODE_TYPE.OUTLET:
                                Link = new Outlet((Outlet)CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label));
                                break;
                            default:
                                Link = new Pump((Pump)CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, Link.Label));
                                break;
                        }
                    }
                    else
                    {
                        if (CurrPipeAtrributes[LINE_FIELDS.LINE_TYPE].ToString().ToUpper() == "CIR")
                            (Link as Pipe).SetShape(PIPE_SHAPE_TYPE.CIRCULAR, Rise, Span);
                        else if (CurrPipeAtrributes[LINE_FIELDS.LINE_TYPE].ToString().ToUpper() == "BOX")
                            (Link as Pipe).SetShape(PIPE_SHAPE_TYPE.RECTANGULAR, Rise, Span);
                        else if (Span > Rise)
                            (Link as Pipe).SetShape(PIPE_SHAPE_TYPE.ARCH, Rise, Span);
                        else
                            (Link as Pipe).SetShape(PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE, Rise, Span);
                    }
                }
            }

            return Link;
        }


        /// <summary>
        /// Given the subbasin data, and the document this function will deal with basinss that do and don't exist already
        /// </summary>
        /// <param name="Document">Document</param>
        /// <param name="CurrLine">Subbasin data</param>
        /// <param name="CurrEntLink">Current link</param>
        /// <param name="IsUpdateDoc">Whether this is updating the document or not</param>
        private void SetSubbasinData(SSADocument Document, Hashtable CurrLine, Entity CurrEntLink, bool IsUpdateDoc)
        {
            double DrainArea;

            Subbasin Subarea = new Subbasin();
            SUBAREA CurrSubarea = Subarea.SubArea;
            IEnumerable<Subbasin> ExistingSubbasins = null;
            Subarea.RunoffCoefficient = new List<RUNOFF_COEFFICIENT>();
            Subarea.ListVertices = new VertexIterator();
            // The subbasin has a polygon so that this will be shown 
            try
            {
                DrainArea = CurrLine[LINE_FIELDS.DRAINAGE_AREA].ToString().ToDoubleDef(0.0);
                // Zero, negative or unparsed drainage area creates no subbasin and logs nothing.
                if (DrainArea <= 0)
                    return;

                // The label comes from the upstream node, so upstream node "MH1" gives "Sub-MH1".
                Subarea.Label = "Sub-" + ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).Label;
                Subarea.EntityHandle = Document.GetNextHandle();

                Point3d NewPoint = new Point3d();
                // The single vertex sits 10 units right of and above the upstream node's insert
                // point, so the polygon has a point to draw.
                NewPoint.XCoor = ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).InsertPoint.XCoor + 10;
                NewPoint.YCoor = ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).InsertPoint.YCoor + 10;
                Subarea.OutletHandle = ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).EntityHandle;
                Subarea.ListVertices.Add(NewPoint);
                // This is logged as a new subbasin. If a matching one exists, it is logged again
                // below as an update.
                STMInteropLog.AddSubbasin(Subarea.Label, ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).Label, false);

                // If this is the data is being written to a document update it, otherwise just autogenerate...
                // So if the database exists update basins ...
                if (IsUpdateDoc)
                {
                    ExistingSubbasins = GetSubbasin(Document, ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE));

                    if (ExistingSubbasins != null)
                    {
                        if (ExistingSubbasins.Count() > 0)
                        {
                            // The first subbasin draining to the same upstream node replaces the
                            // fresh one, keeping its label, handle, outlet and sub-area. It is
                            // removed here and re-added at the end.
                            Subarea = new Subbasin(ExistingSubbasins.ElementAt(0));
                            CurrSubarea = ExistingSubbasins.ElementAt(0).SubArea;
                            Subarea.Label = ExistingSubbasins.ElementAt(0).Label;
                            Subarea.EntityHandle = ExistingSubbasins.ElementAt(0).EntityHandle;

                            // we don't care about the AreaHandle here because the AreaHandle is fixed based on
                            // the Entity that connects to it...it's a one-to-one mapping
                            Subarea.OutletHandle = ExistingSubbasins.ElementAt(0).OutletHandle;
                            Document.Areas.Remove(ExistingSubbasins.ElementAt(0));
                            STMInteropLog.AddSubbasin(Subarea.Label, ElementUtils.GetNodeByPosition(CurrEntLink, NODEPOSITION.UPSTREAM_NODE).Label, true);
                        }
                    }
                }

                Subarea.AreaMeasured = DrainArea;
                // The values .72 and 5 are passed as the defaults for a missing runoff coefficient
                // and inlet time.
                CurrSubarea.WhtRunoffCoeff = CurrLine[LINE_FIELDS.RUNOFF_COEFF].ToString().ToDoubleDef(.72);
                Subarea.TimeofConc = CurrLine[LINE_FIELDS.INLET_TIME].ToString().ToDoubleDef(5);
                RUNOFF_COEFFICIENT RUNOFF_COEFF;

                RUNOFF_COEFF = new RUNOFF_COEFFICIENT();
                RUNOFF_COEFF.Area = CurrLine[LINE_FIELDS.SUB_DRAINAGE_AREA_1].ToString().ToDoubleDef(0.0);
                RUNOFF_COEFF.RunoffCoefficient = RunoffCoeff1;
                // Only sub-areas with positive area are kept, each paired with its fixed
                // class-level coefficient.
                if (RUNOFF_COEFF.Area > 0)
                    Subarea.RunoffCoefficient.Add(RUNOFF_COEFF);

                RUNOFF_COEFF = new RUNOFF_COEFFICIENT();
                RUNOFF_COEFF.Area = CurrLine[LINE_FIELDS.SUB_DRAINAGE_AREA_2].ToString().ToDoubleDef(0.0);
                RUNOFF_COEFF.RunoffCoefficient = RunoffCoeff2;
                if (RUNOFF_COEFF.Area > 0)
                    Subarea.RunoffCoefficient.Add(RUNOFF_COEFF);

                RUNOFF_COEFF = new RUNOFF_COEFFICIENT();
                RUNOFF_COEFF.Area = CurrLine[LINE_FIELDS.SUB_DRAINAGE_AREA_3].ToString().ToDoubleDef(0.0);
                RUNOFF_COEFF.RunoffCoefficient = RunoffCoeff3;
                if (RUNOFF_COEFF.Area > 0)
                    Subarea.RunoffCoefficient.Add(RUNOFF_COEFF);

                // With no positive sub-areas, one entry covers the whole area. For example, area
                // 2.5 with coefficient .72 gives the single pair (2.5, .72).
                if (Subarea.RunoffCoefficient.Count == 0)
                {
                    RUNOFF_COEFF = new RUNOFF_COEFFICIENT();
                    RUNOFF_COEFF.Area = DrainArea;
                    RUNOFF_COEFF.RunoffCoefficient = CurrSubarea.WhtRunoffCoeff;
                    Subarea.RunoffCoefficient.Add(RUNOFF_COEFF);
                }

                // Under TR55 the flag is left as it is. Otherwise it is true whenever the USER
                // field holds any non-null value.
                if (TocMethod != TOC_METHOD.TR55)
                    Subarea.IsUserDefinedTOC = CurrLine[LINE_FIELDS.USER] != null ? true : false;

                // Reassigned because CurrSubarea may belong to the existing subbasin rather than
                // the newly built one.
                Subarea.SubArea = CurrSubarea;
                SetTR55Data(Document, CurrLine, Subarea);
                SetFAAData(Document, CurrLine, Subarea);

                // regardless of whether its on the document or auto generated it feels like we need t
                // to check if the user is overriding to see if it's already in place and if so delete it and just leave the updated area
                if (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, Subarea.Label) == null)
                {
                    // means that it doesn't already exist so just add it
                    Document.Areas.Add(Subarea);

                }
                else
                {
                    // otherwise remove the other one...
                    Document.Areas.Remove(Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, Subarea.Label));
                    // Removing any same-labelled area first keeps one subbasin per label in Areas.
                    Document.Areas.Add(Subarea);
                }
            }
            catch (ArgumentOutOfRangeException AOORE)
            {
                // Only ArgumentOutOfRangeException is caught and shown. Any other exception
                // propagates to the caller.
                MessageBox.Show(AOORE.Message);
            }

        }

        /// <summary>
        /// This function gets a subbasin given the document and the node being passed in
        /// </summary>
        /// <param name="Document">TheDocument</param>
        /// <param name="ConnectedNode">The Node to connect the subbasin to</param>
        /// <returns>The subbasin of the node passed in</returns>
        private IEnumerable<Subbasin> GetSubbasin(SSADocument Document, Node ConnectedNode)
        {
            IEnumerable<Subbasin> ExistingSubbasins = null;
            // The query is deferred, so each Count or ElementAt call re-scans Document.Areas. Cast
            // throws if any item in Areas is not a Subbasin.
            ExistingSubbasins = from s in Document.Areas.Cast<Subbasin>()
                                where s.OutletHandle == ConnectedNode.EntityHandle
                                select s;


            return ExistingSubbasins;
        }

    }
}
