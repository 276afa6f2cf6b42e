using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.IO.INP;
using Autodesk.SOLLETRO.Utils;
using Hydraulics = Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Hydrology = Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Quality = Autodesk.SOLLETRO.SSA.Data.Quality;

namespace Autodesk.SOLLETRO.SSA.IO
{
    #region ===== INP File Access =====

    public partial class InpAccess
    {
        #region ----- Methods -----

        #region ----- Import -----

        #region ----- Network -----

        /// <summary>
        /// For each line, looks up the link and the inlet node by their labels. Only when both are
        /// found is the link's entity handle appended to the node's upstream roadway list, with the
        /// node treated as an Inlet. Nothing checks for duplicates, so a repeated line adds the
        /// same handle again.
        /// </summary>
        private void ImportRoadlinks(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Node currNode = null;
            Link currLink = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            String linkLabel = String.Empty;
            String nodeLabel = String.Empty;
            try
            {
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    // Splitting on a single space with RemoveEmptyEntries collapses runs of
                    // spaces, so "R1    I1" gives two tokens, "R1" and "I1". Tabs are not
                    // separators here.
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    // A blank line yields an empty array and is skipped; a line with fewer tokens
                    // than the enum positions throws on indexing, and the catch rethrows it.
                    if (arrValue.Length > 0)
                    {
                        linkLabel = Convert.ToString(arrValue[(int)(INP_ROADLINK_PROPERTIES.LINK_LABEL)]);
                        currLink = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, linkLabel);
                        nodeLabel = Convert.ToString(arrValue[(int)(INP_ROADLINK_PROPERTIES.INLET_LABEL)]);
                        currNode = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeLabel);

                        if (currNode != null)
                        {
                            if (currLink != null)
                            {
                                (currNode as Hydraulics.Nodes.Inlet).UpStreamRoadwayLinkHandle.Add((currLink as Hydraulics.Links.SSALink).EntityHandle);
                            }
                        }
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Adds one land-use share to a subbasin per line. A line is dropped when either the
        /// subbasin label or the land-use label finds nothing, so no entry ever carries an empty
        /// land-use handle.
        /// </summary>
        private void ImportCoverages(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Hydrology.Subbasin currArea = null;
            Quality.PollutantLandType currLandType = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            String areaLabel = String.Empty;
            String landUseLabel = String.Empty;
            try
            {
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    if (arrValue.Length > 0)
                    {
                        areaLabel = Convert.ToString(arrValue[(int)(INP_COVERAGES_PROPERTIES.SUBBASIN_LABEL)]);
                        currArea = (Hydrology.Subbasin)CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, areaLabel);
                        // Unknown subbasin: go to the next line without reading the land-use
                        // field.
                        if (currArea == null) { continue; }
                        landUseLabel = Convert.ToString(arrValue[(int)(INP_COVERAGES_PROPERTIES.LANDUSE_LABEL)]);
                        if (CurrDoc.PollutantLandTypes.GetPollutantLandType(Data.POLLUTANTLAND_TYPE_SEARCH_ON.ON_LABEL, landUseLabel) != null)
                        {
                            currLandType = CurrDoc.PollutantLandTypes.GetPollutantLandType(Data.POLLUTANTLAND_TYPE_SEARCH_ON.ON_LABEL, landUseLabel);
                            Hydrology.EPA_SWMM TabEPASWMM = currArea.Epaswmm;
                            Hydrology.EPA_SWMM.SUB_LAND_TYPES LandTypes = new Hydrology.EPA_SWMM.SUB_LAND_TYPES();

                            if (currLandType != null) { LandTypes.LandUseHandle = currLandType.EntityHandle; }
                            // The percentage is parsed with a fallback of 0, so "S1 Residential
                            // 45" stores 45.0 while "S1 Residential abc" stores 0.
                            LandTypes.PercentageArea = arrValue[(int)(INP_COVERAGES_PROPERTIES.PERCENT)].ToDoubleDef(0);
                            // Entries are appended, not merged: two lines for the same subbasin
                            // and land use produce two entries.
                            TabEPASWMM.LandTypes.Add(LandTypes);
                            currArea.Epaswmm = TabEPASWMM;
                        }                        
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Adds one initial pollutant buildup to a subbasin per line. Unlike the coverage import,
        /// an unknown pollutant does not drop the line; the entry is still added with only
        /// InitialBuildup set and the handle left at its default. Only an unknown subbasin skips
        /// the line.
        /// </summary>
        private void ImportLoadings(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Quality.Pollutant currPollutant = null;
            Hydrology.Subbasin currArea = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            String areaLabel = String.Empty;
            String pollutantLabel = String.Empty;
            String strFlag = String.Empty;                        

            try
            {
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    if (arrValue.Length > 0)
                    {
                        // Reset on every line so a match from the previous line cannot be reused
                        // when this line's labels find nothing.
                        currArea = null; currPollutant = null;
                        areaLabel = Convert.ToString(arrValue[(int)(INP_LOADINGS_PROPERTIES.SUBBASIN_LABEL)]);
                        if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, areaLabel) != null)
                        {
                            currArea = (Hydrology.Subbasin)CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, areaLabel);
                        }

                        pollutantLabel = Convert.ToString(arrValue[(int)(INP_LOADINGS_PROPERTIES.POLLUTANT_LABEL)]);
                        if (CurrDoc.Pollutants.GetPollutant(Data.POLLUTANT_SEARCH_ON.ON_LABEL, pollutantLabel) != null)
                        {
                            currPollutant = CurrDoc.Pollutants.GetPollutant(Data.POLLUTANT_SEARCH_ON.ON_LABEL, pollutantLabel);
                        }

                        if (currArea != null)
                        {
                            Hydrology.EPA_SWMM TabEPASWMM = currArea.Epaswmm;
                            Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS InitialPollutants = new Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS();

                            if (currPollutant != null) { InitialPollutants.PollutantHandle = currPollutant.EntityHandle; }
                            // Loading text that does not parse becomes 0.
                            InitialPollutants.InitialBuildup = arrValue[(int)(INP_LOADINGS_PROPERTIES.LOADING)].ToDoubleDef(0);
                            TabEPASWMM.InitialPollutant.Add(InitialPollutants);
                            currArea.Epaswmm = TabEPASWMM;
                        }
                    }
                }               
            }
            catch { throw; }
        }

        /// <summary>
        /// Sets the document extents from the first line of the section alone; any further lines
        /// are ignored. An empty list makes ListData[0] throw, and the exception is rethrown.
        /// </summary>
        private void ImportMap(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Extents extents = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            try
            {
                extents = new Extents();
                // The four values are read by INP_MAP_PROPERTIES positions, so for a line such as
                // "DIMENSIONS 0 0 100 50" the enum decides which token lands in which bound.
                arrValue = ListData[0].Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                if (arrValue.Length > 0)
                {
                    extents.XMin = arrValue[(int)(INP_MAP_PROPERTIES.X_MIN)].ToDoubleDef(0);
                    extents.XMax = arrValue[(int)(INP_MAP_PROPERTIES.X_MAX)].ToDoubleDef(0);
                    extents.YMin = arrValue[(int)(INP_MAP_PROPERTIES.Y_MIN)].ToDoubleDef(0);
                    extents.YMax = arrValue[(int)(INP_MAP_PROPERTIES.Y_MAX)].ToDoubleDef(0);

                    // The extents are replaced only when the line has tokens; a blank first line
                    // leaves the earlier DocExtents untouched.
                    CurrDoc.DocExtents = extents;
                }
            }
            catch { throw; }
        }

        #endregion

        #region ----- GIS -----


        /// <summary>
        /// Places each node found by label at the line's X and Y. Every matched line assigns a
        /// fresh Point3d, so if a label appears twice the last line wins, and Z is left as the new
        /// point's default.
        /// </summary>
        private void ImportCoordinates(SSADocument Document, List<SECTION_PARAMETERS> ListData)
        {
            String[] splitCoors = { " " };
            String[] strCoors;
            try
            {
                Node currNode;
                foreach (SECTION_PARAMETERS CurrData in ListData)
                {
                    strCoors = CurrData.Line.Split(splitCoors, StringSplitOptions.RemoveEmptyEntries);
                    if (strCoors.Length > 0)
                    {
                        // The label token is trimmed before lookup; labels that match no node are
                        // skipped silently.
                        currNode = Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strCoors[(int)(INP_COORDINATE.LABEL)].Trim());
                        if (currNode != null)
                        {
                            currNode.InsertPoint = new Point3d();
                            currNode.InsertPoint.XCoor = strCoors[(int)(INP_COORDINATE.X_COORDINATE)].Trim().ToDoubleDef(0);
                            currNode.InsertPoint.YCoor = strCoors[(int)(INP_COORDINATE.Y_COORDINATE)].Trim().ToDoubleDef(0);
                        }
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Appends one vertex per line, in file order, to whatever the label names. Existing vertex
        /// lists are extended, not cleared, so importing the same section twice doubles the points.
        /// </summary>
        private void ImportVertices(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            VertexIterator collVertices = null;
            Point3d coordinates = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            try
            {
                collVertices = new VertexIterator();
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    if (arrValue.Length > 0)
                    {
                        // The label is tried as a link first; only when no link has it is it tried
                        // as a control node, so a label shared by both feeds only the link.
                        Link currLink = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, arrValue[(int)(INP_COORDINATE.LABEL)].Trim());
                        if (currLink != null)
                        {
                            coordinates = new Point3d();
                            coordinates.XCoor = arrValue[(int)(INP_COORDINATE.X_COORDINATE)].Trim().ToDoubleDef(0);
                            coordinates.YCoor = arrValue[(int)(INP_COORDINATE.Y_COORDINATE)].Trim().ToDoubleDef(0);
                            // The vertex list is created on the first point for a link that has
                            // none yet.
                            if (currLink.Vertices == null)
                            {
                                currLink.Vertices = new VertexIterator();
                            }
                            currLink.Vertices.Add(coordinates);
                        }
                        else
                        {
                            // Same point parsing as for links, written into the control node's
                            // ListVertices instead.
                            ControlNode currContrlNODE = CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, arrValue[(int)(INP_COORDINATE.LABEL)].Trim());
                            if (currContrlNODE != null)
                            {
                                coordinates = new Point3d();
                                coordinates.XCoor = arrValue[(int)(INP_COORDINATE.X_COORDINATE)].Trim().ToDoubleDef(0);
                                coordinates.YCoor = arrValue[(int)(INP_COORDINATE.Y_COORDINATE)].Trim().ToDoubleDef(0);
                                if(currContrlNODE.ListVertices == null)
                                {
                                    currContrlNODE.ListVertices = new VertexIterator();
                                }
                                currContrlNODE.ListVertices.Add(coordinates);
                            }
                        }
                    }
                }
            }
            catch { throw; }
        }

        // Catchment polygon import
        private void ImportPolygons(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Builds subbasin outlines from runs of lines sharing a label. The subbasin is looked
            // up only when the first token differs from the last matched label: for "S1 0 0", "S1
            // 10 0", "S2 5 5" it looks up S1 once, adds two points, then looks up S2.
            VertexIterator collVertices = null;
            Point3d coordinates = null;
            Area currArea = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            String CurrSubLabel = string.Empty;
            try
            {
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    if(arrValue.Length > 0)
                    {
                        // CurrSubLabel starts empty and tokens are never empty, so the first line
                        // always triggers a lookup.
                        if (arrValue[0] != CurrSubLabel)
                        {
                            currArea = CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, arrValue[(int)(INP_COORDINATE.LABEL)].Trim()) as Autodesk.SOLLETRO.Data.Area;
                            // When the lookup fails, CurrSubLabel keeps the previous label, so
                            // every following line of the unknown subbasin repeats the lookup and
                            // is skipped too.
                            if (currArea == null) { continue; }
                            collVertices = new VertexIterator();
                            CurrSubLabel = currArea.Label;
                        }

                        if (currArea != null)
                        {
                            coordinates = new Point3d();
                            coordinates.XCoor = arrValue[(int)(INP_COORDINATE.X_COORDINATE)].Trim().ToDoubleDef(0);
                            coordinates.YCoor = arrValue[(int)(INP_COORDINATE.Y_COORDINATE)].Trim().ToDoubleDef(0);
                            if (currArea.ListVertices == null)
                            {
                                currArea.ListVertices = new VertexIterator();
                            }
                            // Points are added to the subbasin's existing list, in line order,
                            // which gives the polygon's vertex order.
                            currArea.ListVertices.Add(coordinates);
                        }

                    }
                }
            }
            catch { throw; }
        }

        #endregion

        #endregion

        #region ----- Shapes -----

        /// <summary>
        /// Classifies a link by its cross-section line. The loop stops at the first line whose
        /// first token equals the label exactly, case included.
        /// </summary>
        private CONVEYANCE_TYPE GetConveyanceType(String LinkLabel)
        {
            INP_CONVEYANCE_SHAPES currShape;
            String strFlag = String.Empty;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            foreach (SECTION_PARAMETERS data in m_INPData[INP_SECTIONS.XSECTIONS] as List<SECTION_PARAMETERS>)
            {
                arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                if (arrValue.Length > 0 && arrValue[0] == LinkLabel)
                {
                    break;
                }
            }
            // After the loop arrValue holds the last line scanned, so the label is checked again;
            // no matching line, or an empty section, means PIPE.
            if (arrValue == null || arrValue.Length == 0 || arrValue[0] != LinkLabel)
            {
                return CONVEYANCE_TYPE.PIPE;
            }
            // The shape token is upper-cased before parsing, so "circular" becomes CIRCULAR; a
            // name that is no INP_CONVEYANCE_SHAPES member throws ArgumentException, and this
            // method has no catch.
            currShape = (INP_CONVEYANCE_SHAPES)Enum.Parse(typeof(INP_CONVEYANCE_SHAPES), arrValue[1].ToUpper());
            // A line longer than seven tokens is a culvert whatever its shape: "C1 CIRCULAR 1.5 0
            // 0 0 1 4" has eight tokens and gives CULVERT, while the same line without the last
            // value goes through the switch and gives PIPE.
            if (arrValue.Length > 7)
            {
                return CONVEYANCE_TYPE.CULVERT;
            }
            else
            {
            // Closed shapes map to PIPE, DUMMY to DIRECT and open shapes to OPEN_CHANNEL; any
            // other parsed shape defaults to PIPE.
            switch (currShape)
            {
                case INP_CONVEYANCE_SHAPES.CIRCULAR:
                case INP_CONVEYANCE_SHAPES.FILLED_CIRCULAR:
                case INP_CONVEYANCE_SHAPES.ARCH:
                case INP_CONVEYANCE_SHAPES.VERT_ELLIPSE:
                case INP_CONVEYANCE_SHAPES.HORIZ_ELLIPSE:
                case INP_CONVEYANCE_SHAPES.GOTHIC:
                case INP_CONVEYANCE_SHAPES.MODBASKETHANDLE:
                case INP_CONVEYANCE_SHAPES.CATENARY:
                case INP_CONVEYANCE_SHAPES.SEMIELLIPTICAL:
                case INP_CONVEYANCE_SHAPES.BASKETHANDLE:
                case INP_CONVEYANCE_SHAPES.SEMICIRCULAR:
                case INP_CONVEYANCE_SHAPES.HORSESHOE:
                case INP_CONVEYANCE_SHAPES.EGG:
                case INP_CONVEYANCE_SHAPES.RECT_CLOSED:
                case INP_CONVEYANCE_SHAPES.RECT_ROUND:
                case INP_CONVEYANCE_SHAPES.RECT_TRIANGULAR:
                case INP_CONVEYANCE_SHAPES.FORCE_MAIN:
                case INP_CONVEYANCE_SHAPES.CUSTOM:
                        return CONVEYANCE_TYPE.PIPE;
                case INP_CONVEYANCE_SHAPES.DUMMY:
                        return CONVEYANCE_TYPE.DIRECT;
                case INP_CONVEYANCE_SHAPES.TRAPEZOIDAL:
                case INP_CONVEYANCE_SHAPES.POWER:
                case INP_CONVEYANCE_SHAPES.TRIANGULAR:
                case INP_CONVEYANCE_SHAPES.RECT_OPEN:
                case INP_CONVEYANCE_SHAPES.PARABOLIC:
                case INP_CONVEYANCE_SHAPES.IRREGULAR:
                        return CONVEYANCE_TYPE.OPEN_CHANNEL;
                default:
                        return CONVEYANCE_TYPE.PIPE;
            }
            }
        }

        /// <summary>
        /// Sends each cross-section line to the link or control node named by its first token. Both
        /// lookups run on every line.
        /// </summary>
        private void ImportXSection(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Hydraulics.Links.SSALink currLink = null;
            ControlNode currConNode = null;
            String[] arrSplit = { " " };
            String[] arrValue = null;
            String linkLabel = string.Empty;
            try
            {
                foreach (SECTION_PARAMETERS data in ListData)
                {
                    arrValue = data.Line.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);
                    if (arrValue.Length > 0)
                    {
                        linkLabel = Convert.ToString(arrValue[(int)(0)]);
                        currLink = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, linkLabel) as Hydraulics.Links.SSALink;
                        currConNode = CurrDoc.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_LABEL, linkLabel);
                        // Count() on the array equals its length, so a link needs at least seven
                        // tokens here. A link line with fewer tokens falls to the control-node
                        // branch, and if no control node has that label the line is ignored.
                        if ((currLink != null) && (arrValue.Count() >= 7))//CUSTOM SHAPE
                        {
                            GetLinkShapeProps(CurrDoc, currLink, arrValue);
                        }
                        //Control nodes are always cirular type for that reason the 8th data entry in
                        //the line was causing an exception (Data out of index range)
                        else if (currConNode != null)
                        {
                            GetNodeShapeProps(CurrDoc, currConNode, arrValue);
                        }
                    }
                }
            }
            catch { throw; }
        }

        #endregion

            #endregion
    }

    #endregion
}
