/*
 * Builds parts of an SSA document from an STM file read line by line. Read drives the parsing,
 * then runs link setup, bypass-link creation, transfer of IDF data and placement of nodes that
 * lack coordinates. For on-grade inlets, CreateAssignedLink adds or redirects an open-channel
 * bypass link from the inlet to another element. CreateIrregularXSection and GenerateCrossSection
 * give that link an irregular gutter cross-section built from the inlet's roadway gutter
 * properties. Class state such as IDFDataTable, TocMethod, LineCollection, POffsetX/POffsetY and
 * m_ListAddedBypassLinks carries data between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.Utils;
using STMLog = Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMInterop
    {
        /// <summary>
        /// Deletes every node that no link connects to.
        /// </summary>
        private void RemoveOrphanNodes(SSADocument Document)
        {
            // ToList takes a snapshot, so removing from Document.Nodes below does not change the
            // sequence being enumerated.
            var nodes = Document.Nodes.Where(curNode => curNode.ConnectingLinks.Count == 0).ToList();
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    Document.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// Gives the upstream inlet of NewPipe a bypass link to the upstream node of the link or
        /// control node found by BypassLinkHandle. If the inlet already records a bypass link, that
        /// link is redirected. Otherwise a new open channel is created, recorded in
        /// m_ListAddedBypassLinks and added to Document.Links.
        /// </summary>
        private void CreateAssignedLink(long BypassLinkHandle, SSADocument Document, Entity NewPipe, bool IsUpdateDoc)
        {
            OpenChannel objLink = new OpenChannel();

            Entity pipe = null;
            SSALink oldLink = null;
            AddedBypassLink addedBypassLink;

            // The link's shape parameter is read back into this one-element array later to get the
            // cross-section handle.
            double[] dblParam = new double[1];
            IrregularXSect irregularXSect;
            INLET_PHYSICAL_PROPERTIES _physicalProps;
            CONVEYANCE_PHYSICAL_PROPERTIES _linkPhysicalProps;
            string addedBypassLinkLabel;

            dblParam[0] = 0;

            // Only on-grade inlets get a bypass link; any other upstream node type or inlet
            // location leaves the document unchanged.
            if (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE).NodeType != NODE_TYPE.INLET)
                return;

            if ((ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).Location != INLET_LOCATION.ON_GRADE)
                return;

            // A positive ByPassLinkHandle means the inlet already has a bypass link, found by
            // entity handle, while BypassLinkHandle names the target by ACAD handle.
            if ((ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps.ByPassLinkHandle > 0)
            {
                oldLink = Document.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps.ByPassLinkHandle) as SSALink;

                // The target is looked up first among links, then among control nodes; if neither
                // holds it, the method returns without changes.
                pipe = Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, BypassLinkHandle);
                if (pipe == null)
                {
                    pipe = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, BypassLinkHandle);
                    if (pipe == null)
                        return;
                }
                if (oldLink != null && pipe != null)
                {
                    // Only the existing link's downstream end moves; its label, section and the
                    // inlet's record stay as they are.
                    oldLink.ToNode = ElementUtils.ElementUtils.GetNodeByPosition(pipe, NODEPOSITION.UPSTREAM_NODE);
                }

            }
            else
            {

                // A handle of zero or less means there is no target, so no link is made.
                if (BypassLinkHandle > 0)
                {
                    pipe = Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, BypassLinkHandle);
                    if (pipe == null)
                    {
                        pipe = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, BypassLinkHandle);
                        if (pipe == null)
                            return;
                    }

                    // Label example: pipe "P-3" gives "L-P-3"; on a clash it becomes "L-L-P-3",
                    // then "L-L-L-P-3", until the label is unused.
                    addedBypassLinkLabel = "L-" + NewPipe.Label;

                    while (Document.GetLink(LINK_SEARCH_ON.ON_LABEL, addedBypassLinkLabel) != null)
                    {
                        // When updating, a clashing label may belong to a bypass link from an
                        // earlier import. If the inlet's connecting links hold that label, the
                        // inlet is pointed at that link's entity handle and no new link is
                        // created.
                        if (IsUpdateDoc)
                        {
                            foreach (Entity item in ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE).ConnectingLinks)
                            {
                                if (item.Label == addedBypassLinkLabel)
                                {
                                    _physicalProps = (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps;
                                    _physicalProps.ByPassLinkHandle = item.EntityHandle;
                                    (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps = _physicalProps;
                                    return;
                                }
                            }
                            addedBypassLinkLabel = "L-" + addedBypassLinkLabel;
                        }
                        else
                        {
                            addedBypassLinkLabel = "L-" + addedBypassLinkLabel;
                        }
                    }

                    objLink.Label = addedBypassLinkLabel;
                    // Handles are drawn until one is not used by any link, so the new link's
                    // handle is unique among links.
                    objLink.EntityHandle = Document.GetNextHandle();

                    while (Document.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, objLink.EntityHandle) != null)
                    {
                        objLink.EntityHandle = Document.GetNextHandle();
                    }

                    // The inlet properties are read, changed and assigned back whole. Because the
                    // inlet now keeps the new link's handle, a later call for this inlet takes the
                    // redirect branch above.
                    _physicalProps = (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps;
                    _physicalProps.ByPassLinkHandle = objLink.EntityHandle;
                    (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).PhysicalProps = _physicalProps;

                    objLink.FromNode = ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE);
                    objLink.ToNode = ElementUtils.ElementUtils.GetNodeByPosition(pipe, NODEPOSITION.UPSTREAM_NODE);

                    _linkPhysicalProps = objLink.PhysicalProps;
                    // Length stays MISSING, and the two inverts take the rim elevations of the
                    // inlet and the target node.
                    _linkPhysicalProps.Length = MISSING;
                    _linkPhysicalProps.ManningRoughness = ROUGHNESS_VALUE;
                    _linkPhysicalProps.InletInvertElevation = (objLink.FromNode as SSANode).RimElevation;
                    _linkPhysicalProps.OutletInvertElevation = (objLink.ToNode as SSANode).RimElevation;
                    objLink.PhysicalProps = _linkPhysicalProps;

                    // Must run before the shape is read back below, because it sets the link's
                    // irregular shape to the new section's handle.
                    CreateIrregularXSection(Document, objLink, NewPipe);

                    addedBypassLink = new AddedBypassLink();
                    addedBypassLink.ID = objLink.Label;
                    addedBypassLink.NodeID = objLink.FromNode.Label;

                    // The section handle is stored as a double in the shape parameters and
                    // converted back to find the section's label for the record; if the lookup
                    // fails, Section stays unset.
                    objLink.GetShapeParam(OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION, dblParam);
                    irregularXSect = Document.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_ENTITY_HANDLE, Convert.ToInt64(dblParam[0]));
                    if (irregularXSect != null)
                    {
                        addedBypassLink.Section = irregularXSect.Label;
                    }

                    m_ListAddedBypassLinks.Add(addedBypassLink);

                    Document.Links.Add(objLink);
                }
            }
        }

        /// <summary>
        /// Creates the cross-section for BypassLink with a unique label and handle, gutter
        /// roughness on all three parts and points from GenerateCrossSection. It then attaches the
        /// section as the link's shape and adds it to the document's list.
        /// </summary>
        private static void CreateIrregularXSection(SSADocument Document, OpenChannel BypassLink, Entity CurrPipe)
        {
            double startStation, endStation;
            IrregularXSect irregularSection = new IrregularXSect();
            irregularSection.Data = new VertexIterator();

            // Label example: link "L-P-3" gives "XS-L-P-3"; on a clash the link label is appended
            // again, giving "XS-L-P-3L-P-3", until the label is unused.
            irregularSection.Label = "XS-" + BypassLink.Label;

            while (Document.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_LABEL, irregularSection.Label) != null)
            {
                irregularSection.Label = irregularSection.Label + BypassLink.Label;
            }

            irregularSection.EntityHandle = Document.GetNextHandle();

            while (Document.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_ENTITY_HANDLE, irregularSection.EntityHandle) != null)
            {
                irregularSection.EntityHandle = Document.GetNextHandle();
            }

            // Left, right and channel roughness all take the upstream inlet's gutter Manning
            // value.
            irregularSection.LeftRoughness = (ElementUtils.ElementUtils.GetNodeByPosition(CurrPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).RoadwayGutterProps.ManningRoughness;
            irregularSection.RightRoughness = (ElementUtils.ElementUtils.GetNodeByPosition(CurrPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).RoadwayGutterProps.ManningRoughness;
            irregularSection.ChannelRoughness = (ElementUtils.ElementUtils.GetNodeByPosition(CurrPipe, NODEPOSITION.UPSTREAM_NODE) as Inlet).RoadwayGutterProps.ManningRoughness;

            GenerateCrossSection(Document, ElementUtils.ElementUtils.GetNodeByPosition(CurrPipe, NODEPOSITION.UPSTREAM_NODE), irregularSection);

            // The shape refers to the section by entity handle, passed as its only parameter.
            BypassLink.SetShape(OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION, new double[] { irregularSection.EntityHandle });

            // Stations span the generated points from first to last X; an empty point list gives 0
            // and 0.
            if (irregularSection.Data.Count > 0)
            {
                startStation = irregularSection.Data.ElementAt(0).XCoor;
                endStation = irregularSection.Data.ElementAt(irregularSection.Data.Count - 1).XCoor;
            }
            else
            {
                startStation = 0.0;
                endStation = 0.0;
            }
            irregularSection.LeftStation = startStation;
            irregularSection.RightStation = endStation;

            Document.IrregularXSectList.Add(irregularSection);
        }

        /// <summary>
        /// Fills Tsect.Data with cross-section points for the gutter of CurrNode, which is used as
        /// an inlet. Widths step in fifths of the gutter width. Heights are stored relative to the
        /// inlet invert, so deltaH cancels out of every YCoor.
        /// </summary>
        private static void GenerateCrossSection(SSADocument Document, Node CurrNode, IrregularXSect Tsect)
        {

            double x, y;
            int i;
            double gutterSlope, pavSlope, gutterWidth, pavSegment5Width, segmentWidth, deltaH;
            // The road width is fixed at 7.0; minus the gutter width, it sets how many pavement
            // segments follow. pavSegmentsCnt keeps 4 when the gutter is at least as wide as the
            // road.
            double roadWidth = 7.0;
            int pavSegmentsCnt = 4;
            Point3d point = new Point3d();

            if (CurrNode == null)
                return;
            Inlet gutterProps = CurrNode as Inlet;


            gutterSlope = gutterProps.RoadwayGutterProps.GutterCrossSlope;
            pavSlope = gutterProps.RoadwayGutterProps.RodwayCrossSlope;
            gutterWidth = gutterProps.RoadwayGutterProps.GutterWidth;
            pavSegment5Width = roadWidth - gutterWidth;
            deltaH = gutterProps.InvertElevation;


            // Non-on-grade branch: points run out from the gutter across the pavement, with
            // heights accumulating gutter slope within the gutter width and roadway slope beyond
            // it.
            if (gutterProps.Location != INLET_LOCATION.ON_GRADE)
            {
                if (Tsect != null)
                {
                    Tsect.Data.Clear();
                    segmentWidth = gutterWidth / 5.0;

                    if (pavSegment5Width > 0)
                    {
                        // Adding 0.5 before truncating rounds half up: a gutter of 2.0 gives
                        // segments of 0.4, and pavement of 5.0 gives 12.5 + 0.5, so 13 segments.
                        pavSegmentsCnt = (int)(pavSegment5Width / segmentWidth + 0.5);
                    }

                    i = 1;
                    y = deltaH;
                    x = segmentWidth;

                    // The first point, one segment out, takes a height of gutter width times
                    // gutter slope plus the segment count times roadway slope.
                    point.YCoor = y + gutterWidth * gutterSlope + pavSegmentsCnt * pavSlope - deltaH;
                    point.XCoor = x * i;
                    Tsect.Data.Add(point);

                    // Continues until X passes the gutter plus the pavement segments; in the
                    // example above, up to 2.0 + 13 × 0.4 = 7.2.
                    while (x * i <= gutterWidth + pavSegmentsCnt * segmentWidth)
                    {
                        x = segmentWidth;
                        if (x * i <= gutterWidth)
                        {
                            y = y + x * gutterSlope;
                        }
                        else
                        {
                            y = y + x * pavSlope;
                        }

                        point = new Point3d();
                        point.XCoor = x * i;
                        point.YCoor = y - deltaH;
                        Tsect.Data.Add(point);

                        i = i + 1;
                    }
                }
            }
            else
            {
                //on grade
                if (Tsect != null)
                {
                    // This branch uses only the gutter slope. It produces pavSegmentsCnt falling
                    // points, five flat points, then pavSegmentsCnt rising points.
                    Tsect.Data.Clear();
                    segmentWidth = gutterWidth / 5.0;

                    if (pavSegment5Width > 0)
                    {
                        // Math.Round rounds midpoints to even by default, so 12.5 gives 12, unlike
                        // the half-up rounding of the other branch.
                        pavSegmentsCnt = (int)(Math.Round((pavSegment5Width / segmentWidth), 0));
                    }

                    // The count is halved, rounding up, so each side gets half: 12 gives 6 and 13
                    // gives 7.
                    if (pavSegmentsCnt % 2 != 0)
                    {
                        pavSegmentsCnt = (pavSegmentsCnt + 1) / 2;
                    }
                    else
                    {
                        pavSegmentsCnt = pavSegmentsCnt / 2;
                    }

                    i = 1;
                    x = segmentWidth;

                    // With a count of 6 and segments of 0.4, this makes 17 points at X 0.4 to 6.8.
                    // Heights run from 6 down to 1 rises on the left (one rise is 0.4 × gutter
                    // slope), then five points at 0, then 0 up to 5 rises on the right.
                    while (i <= 2 * pavSegmentsCnt + 5)
                    {
                        //running from left gutter center till beginning of 5th segment
                        if (i <= pavSegmentsCnt)
                        { y = deltaH + (pavSegmentsCnt + 1 - i) * segmentWidth * gutterSlope; }
                        //5th segment
                        else if (i <= pavSegmentsCnt + 5)
                        { y = deltaH; }
                        //5th till right gutter center
                        else
                        { y = deltaH + (i - (pavSegmentsCnt + 6)) * segmentWidth * gutterSlope; }

                        point = new Point3d();
                        point.XCoor = x * i;
                        point.YCoor = y - deltaH;
                        Tsect.Data.Add(point);

                        i = i + 1;
                    }
                }
            }
        }


       

        /// <summary>
        /// Copies IDF data from IDFDataTable into Document.IDFCurveData for eight storm keys. It
        /// chooses polynomial or BDE coefficients by IDFType, then adds curve values, fixed storm
        /// durations, a label and a handle. Existing entries under the same key are replaced.
        /// </summary>
        private void SetIDFData(SSADocument Document)
        {
            try
            {
                // These values are the dictionary keys; position i in this array selects the i-th
                // value within each block of eight in the source lists.
                int[] idfStorms = new int[] { 1, 2, 3, 5, 10, 25, 50, 100 };

                //unit conversion of values between in and mm
                double mlInFactor;

                UnitMapperLib.UnitLookupClass idfUnitMapper = new UnitMapperLib.UnitLookupClass();
                // Only the curve values below are scaled; with LPS flow units they are converted
                // from inches to millimetres, and otherwise they are kept as read.
                if (Document.ProjectOptions.FlowUnit == FLOW_UNITS.LPS)
                {
                    //conversion factor inch to mm
                    mlInFactor = idfUnitMapper.get_ConversionFactor(
                        (short)UnitMapperLib.ManageUnits.UM_DISTANCE,
                        (short) UnitMapperLib.ManageUnits.UM_INCH,
                        (short) UnitMapperLib.ManageUnits.UM_MILLIMETER);
                }
                else
                {
                    mlInFactor = 1.0;
                }

                var idfPolyLines = ((List<String>) IDFDataTable[LINE_FIELDS.IDF_POLY]);
                var idfFhaLines = ((List<String>)IDFDataTable[LINE_FIELDS.IDF_FHA]);
                var idfCurveDataLines = ((List<String>)IDFDataTable[LINE_FIELDS.IDF_CURVE]);

                if (this.IDFType == IDF_CURVE_TYPE.IDEQUA2)
                {
                    Document.ProjectOptions.IDFCurveType = IDF_CURVE_TYPE.IDEQUA2;
                    for (var i = 0; i < idfStorms.Count(); i++)
                    {
                        // Polynomial lines hold four blocks of eight, with A, B, C and D for storm
                        // i at i, i+8, i+16 and i+24. For example, key 10 (i = 4) reads entries 4,
                        // 12, 20 and 28. A storm is skipped unless its D entry exists.
                        if (idfPolyLines.Count > i + 24)
                        {
                            var currentPoly = new POLY_VALUES();
                            currentPoly.A_Value = idfPolyLines.ElementAt(i).ToDoubleDef(0);
                            currentPoly.B_Value = idfPolyLines.ElementAt(i + 8).ToDoubleDef(0);
                            currentPoly.C_Value = idfPolyLines.ElementAt(i + 16).ToDoubleDef(0);
                            currentPoly.D_Value = idfPolyLines.ElementAt(i + 24).ToDoubleDef(0);

                            if (Document.IDFCurveData.PolynomialData.ContainsKey(idfStorms[i]))
                            {
                                Document.IDFCurveData.PolynomialData.Remove(idfStorms[i]);
                            }

                            Document.IDFCurveData.PolynomialData.Add(idfStorms[i], currentPoly);
                        }
                    }
                }
                else
                {
                    // Any IDFType other than IDEQUA2 is stored as IDEDATA.
                    Document.ProjectOptions.IDFCurveType = IDF_CURVE_TYPE.IDEDATA;

                    for (var i = 0; i < idfStorms.Count(); i++)
                    {
                        // FHA lines hold three blocks of eight, with B, D and E at i, i+8 and
                        // i+16.
                        if (idfFhaLines.Count > i + 16)
                        {
                            BDE_VALUES currentBDE = new BDE_VALUES();
                            currentBDE.B_Value = idfFhaLines.ElementAt(i).ToDoubleDef(0);
                            currentBDE.D_Value = idfFhaLines.ElementAt(i + 8).ToDoubleDef(0);
                            currentBDE.E_Value = idfFhaLines.ElementAt(i + 16).ToDoubleDef(0);

                            if (Document.IDFCurveData.BDEData.ContainsKey(idfStorms[i]))
                            {
                                Document.IDFCurveData.BDEData.Remove(idfStorms[i]);
                            }
                            Document.IDFCurveData.BDEData.Add(idfStorms[i], currentBDE);
                        }
                    }
                }


                for (var i = 0; i < idfStorms.Count(); i++)
                {
                    // Curve lines hold four consecutive values per storm; key 5 (i = 3) reads
                    // entries 12 to 15. A storm without all four values is skipped.
                    if (idfCurveDataLines.Count > i * 4 + 3)
                    {
                        var curveData = new List<double>();
                        curveData.Add(idfCurveDataLines.ElementAt(i * 4).ToDoubleDef(0) * mlInFactor);
                        curveData.Add(idfCurveDataLines.ElementAt(i * 4 + 1).ToDoubleDef(0) * mlInFactor);
                        curveData.Add(idfCurveDataLines.ElementAt(i * 4 + 2).ToDoubleDef(0) * mlInFactor);
                        curveData.Add(idfCurveDataLines.ElementAt(i * 4 + 3).ToDoubleDef(0) * mlInFactor);

                        if (Document.IDFCurveData.IDFCurveData.ContainsKey(idfStorms[i]))
                        {
                            Document.IDFCurveData.IDFCurveData.Remove(idfStorms[i]);
                        }

                        Document.IDFCurveData.IDFCurveData.Add(idfStorms[i], curveData);
                    }
                }

                //add storm duration to storm duration list.
                //list of storm duration required for rational method calc
                if (!Document.IDFCurveData.StormDurationList.Contains(5))
                {
                    Document.IDFCurveData.StormDurationList.Add(5);
                }
                if (!Document.IDFCurveData.StormDurationList.Contains(15))
                {
                    Document.IDFCurveData.StormDurationList.Add(15);
                }
                if (!Document.IDFCurveData.StormDurationList.Contains(30))
                {
                    Document.IDFCurveData.StormDurationList.Add(30);
                }
                if (!Document.IDFCurveData.StormDurationList.Contains(60))
                {
                    Document.IDFCurveData.StormDurationList.Add(60);
                }

                // The label is fixed, and a new handle is drawn on every call.
                Document.IDFCurveData.Label = "IDF-1";
                Document.IDFCurveData.EntityHandle = Document.GetNextHandle();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Parses the STM file into Document and runs the post-processing steps in order. It
        /// returns true on completion, and any exception propagates to the caller.
        /// </summary>
        public bool Read(SSADocument Document, string STMFilepath, bool IsUpdateDoc)
        {
            StreamReader sReader;
            string Line;


            try
            {
                // The file is read with Encoding.Default.
                sReader = new StreamReader(STMFilepath, System.Text.Encoding.Default );
                // EndOfStream is checked before each ReadLine, so the loop ends on a null line
                // instead of calling Trim on null.
                Line = sReader.EndOfStream ? null : sReader.ReadLine().Trim();

                while (Line != null)
                {
                    // Blank and whitespace-only lines are skipped without reaching the parsers.
                    if (Line == string.Empty)
                    {
                        Line = sReader.EndOfStream ? null : sReader.ReadLine().Trim();
                        continue;
                    }
                    // Each non-blank line goes to both parsers, and ReadLineData also receives the
                    // reader.
                    ReadProjectData(Document, Line, IsUpdateDoc);
                    ReadLineData(Document, Line, sReader);

                    Line = sReader.EndOfStream ? null : sReader.ReadLine().Trim();
                }

                // The Kirpich method is stored as user-defined.
                if (this.TocMethod == TOC_METHOD.KIRPICH)
                {
                    this.TocMethod = TOC_METHOD.USER_DEFINED;
                }

                // Order matters: links are set up before bypass links are created, and both run
                // before SetUndefinedCoordinates places nodes along links.
                SetLinkData(Document, IsUpdateDoc);

                CreateBypassLink(Document, IsUpdateDoc);

                // IDF data and the time-of-concentration method are written only on a fresh
                // import, so an update keeps the document's own settings.
                if (!IsUpdateDoc)
                {
                    SetIDFData(Document);
                    Document.ProjectOptions.TimeofConc = this.TocMethod;
                }
                SetUndefinedCoordinates(Document);

                // The log records the method name in quotes; any other method leaves
                // ProjectTOCMethod unchanged.
                if (Document.ProjectOptions.TimeofConc == TOC_METHOD.USER_DEFINED)
                {
                    STMInteropLog.ProjectTOCMethod = string.Format("\"{0}\"", STMLog.rsTOCMethodUser);
                }
                else if (Document.ProjectOptions.TimeofConc == TOC_METHOD.TR55)
                {
                    STMInteropLog.ProjectTOCMethod = string.Format("\"{0}\"", STMLog.rsTOCMethodTR55);
                }
                else if (Document.ProjectOptions.TimeofConc == TOC_METHOD.FAA)
                {
                    STMInteropLog.ProjectTOCMethod = String.Format("\"{0}\"", STMLog.rsTOCMethodFAA);
                }


                sReader.Close();

                // Counts parsed lines by which time-of-concentration field key they carry.
                STMInteropLog.CountTOCUser = LineCollection.Count(ar => (ar.ContainsKey(LINE_FIELDS.USER)));
                STMInteropLog.CountTOCFAA = LineCollection.Count(ar => (ar.ContainsKey(LINE_FIELDS.FAA_M)));
                STMInteropLog.CountTOCTR55 = LineCollection.Count(ar => (ar.ContainsKey(LINE_FIELDS.TR55_M)));

            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Places nodes with MISSING coordinates next to the upstream node of a link, and shifts
        /// the first vertex of areas added during import. Both use offsets of one tenth of the
        /// spread of positioned nodes.
        /// </summary>
        private void SetUndefinedCoordinates(SSADocument Document)
        {
            double maxX, maxY, minX, minY;
            maxX = 0.0;
            maxY = 0.0;
            minX = 0.0;
            minY = 0.0;

            foreach (SSANode node in Document.Nodes)
            {
                // Unpositioned nodes take no part in the bounds.
                if (node.InsertPoint.XCoor == MISSING)
                    continue;

                // Bounds are seeded from the collection's first node when it is positioned;
                // otherwise they start at 0 and so include the origin.
                if (node == Document.Nodes.ElementAt(0))
                {
                    maxX = node.InsertPoint.XCoor;
                    maxY = node.InsertPoint.YCoor;
                    minX = node.InsertPoint.XCoor;
                    minY = node.InsertPoint.YCoor;
                }

                if (maxX < node.InsertPoint.XCoor)
                {
                    maxX = node.InsertPoint.XCoor;
                }

                if (minX > node.InsertPoint.XCoor)
                {
                    minX = node.InsertPoint.XCoor;
                }

                if (maxY < node.InsertPoint.YCoor)
                {
                    maxY = node.InsertPoint.YCoor;
                }

                if (minY > node.InsertPoint.YCoor)
                {
                    minY = node.InsertPoint.YCoor;
                }


                // Each offset is a tenth of the difference of the absolute extremes: X from 100 to
                // 600 gives 50, while X from -200 to 100 gives -10. The value left after the last
                // positioned node is the one used.
                POffsetX = (Math.Abs(maxX) - Math.Abs(minX)) / 10;
                POffsetY = (Math.Abs(maxY) - Math.Abs(minY)) / 10;
            }

            foreach (SSALink link in Document.Links)
            {
                // Links without a downstream node are skipped.
                if (link.ToNode == null)
                    continue;

                // A missing downstream node is placed left of and above its upstream node by the
                // offsets. Links are visited in order, so a node placed here can serve as the
                // upstream node of a later link.
                if (link.ToNode.InsertPoint.XCoor == MISSING)
                {
                    link.ToNode.InsertPoint.XCoor = link.FromNode.InsertPoint.XCoor - POffsetX;
                    link.ToNode.InsertPoint.YCoor = link.FromNode.InsertPoint.YCoor + POffsetY;
                }
            }

            foreach (Area item in Document.Areas)
            {

                var CurrSub = item;
                // Only areas listed in ListAddedSubbasin are moved, and a match is recognised by a
                // non-null ID.
                SubbassinInfo subInfo = STMInteropLog.ListAddedSubbasin.Find(

                (delegate(SubbassinInfo ar)
                {
                    return String.Equals(ar.ID, CurrSub.Label);
                }));

                if (subInfo.ID != null)

                {
                    // The first vertex moves by the offset minus 10 on each axis; with POffsetX of
                    // 50, X grows by 40.
                    Point3d pt = CurrSub.ListVertices[0];
                    pt.XCoor = pt.XCoor - 10 + POffsetX;
                    pt.YCoor = pt.YCoor - 10 + POffsetY;
                }
            }
        }
    }
}
