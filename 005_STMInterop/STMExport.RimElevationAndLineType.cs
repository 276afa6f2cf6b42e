/*
 * Works out per-link values for the STM export: the rim elevation at a link's upstream or
 * downstream end, the STM line type code for the link's cross-section, a sequential numbering of
 * links, and the civil mapping definitions. GetRimElevation and GetLineType both start from the
 * link's defaults returned by GetCurrentLinkDefVal. They replace those defaults only when the
 * entity is a link or control node with usable connected nodes or shapes. SetLinkInfo rebuilds
 * m_ListLinkInfo from grouped links. ReadMappingDefinitions locates the mapping XML through
 * GetCivilMappingDefinitionFile and stores the loaded XMLMapping and its success flag in shared
 * fields. Each method writes matching begin and end lines to m_STMLogWriter on each return path it
 * takes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;

namespace  Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMExport
    {
        /// <summary>
        /// Get rim elevation from the particular link
        /// </summary>
        /// <param name="Link">Entity</param>
        /// <param name="POS">Position</param>
        /// <returns>Rim Elevation</returns>
        private double GetRimElevation(Entity Link, NodePOS POS)
        {
            // Starts at zero but is replaced straight away by the default for this link's label,
            // so the early returns below yield the defined ground rim elevation for the requested
            // end.
            double rimElevation = 0.0;

            m_STMLogWriter.WriteLine("GetRimElevation begin");

            // DOWN reads the downstream default and any other position reads the upstream one; 0.0
            // is passed as the fallback value for the conversion.
            if (POS == NodePOS.DOWN)
            {
                rimElevation = GetCurrentLinkDefVal(Link.Label).GroundRimElevDn.ToDoubleDef(0.0);
            }
            else
            {
                rimElevation = GetCurrentLinkDefVal(Link.Label).GroundRimElevUp.ToDoubleDef(0.0);
            }

            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetRimElevation end");
                return rimElevation;
            }

            // Only links and control nodes are examined further; any other entity type keeps the
            // default value.
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSALink objLink = Link as SSALink;

                if (objLink == null)
                {
                    m_STMLogWriter.WriteLine("GetRimElevation end");
                    return rimElevation;
                }

                // At the downstream end a junction is treated specially, while any other
                // downstream node and every upstream node simply supply their own rim elevation.
                if (POS == NodePOS.DOWN)
                {
                    SSANode objNode = objLink.ToNode as SSANode;

                    // If the downstream node is absent or is not an SSANode, the default is
                    // returned.
                    if (objNode == null)
                    {
                        m_STMLogWriter.WriteLine("GetRimElevation end");
                        return rimElevation;
                    }

                    // For a junction downstream, the rim is taken as the link's outlet invert plus
                    // the full height of its cross-section, i.e. the crown of the conduit at the
                    // outlet. Example: a circular pipe with diameter 1.5 and outlet invert 100.0
                    // gives 100.0 + 1.5 = 101.5.
                    if (objNode.NodeType == NODE_TYPE.JUNCTION)
                    {
                        Double shapeHeight = 0.0;

                        // Each case casts ShapeProps with as; if the object is not of the expected
                        // shape class the cast yields null, reading its size throws, and the catch
                        // below sets the height to 0.0 so the rim falls back to the outlet invert.
                        try
                        {
                            if (objLink.Type == CONVEYANCE_TYPE.PIPE)
                            {
                                Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe objPipe = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe)objLink;

                                // Circular, force main, filled circular and custom geometry shapes
                                // use Diameter, and the other listed shapes use Height. A shape
                                // type not listed leaves the height at 0.0.
                                switch (objPipe.ShapeType)
                                {
                                    case PIPE_SHAPE_TYPE.CIRCULAR:
                                        shapeHeight = (objPipe.ShapeProps as Circular).Diameter;
                                        break;

                                    case PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                                        shapeHeight = (objPipe.ShapeProps as CircularForceMain).Diameter;
                                        break;

                                    case PIPE_SHAPE_TYPE.FILLED_CIRCULAR:
                                        shapeHeight = (objPipe.ShapeProps as FilledCircular).Diameter;
                                        break;

                                    case PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                                        shapeHeight = (objPipe.ShapeProps as SemiCircular).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.RECTANGULAR:
                                        shapeHeight = (objPipe.ShapeProps as Rectangular).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR:
                                        shapeHeight = (objPipe.ShapeProps as RectangularTriangle).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR:
                                        shapeHeight = (objPipe.ShapeProps as RectangularCircular).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                        shapeHeight = (objPipe.ShapeProps as HorizontalEllipse).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                        shapeHeight = (objPipe.ShapeProps as VerticalEllipse).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                                        shapeHeight = (objPipe.ShapeProps as SemiElliptical).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.ARCH:
                                        shapeHeight = (objPipe.ShapeProps as Arch).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                                        shapeHeight = (objPipe.ShapeProps as BasketHandle).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                                        shapeHeight = (objPipe.ShapeProps as ModifiedBasketHandle).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.EGG:
                                        shapeHeight = (objPipe.ShapeProps as Egg).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.HORSE_SHOE:
                                        shapeHeight = (objPipe.ShapeProps as HorseShoe).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.GOTHIC:
                                        shapeHeight = (objPipe.ShapeProps as Gothic).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.CATENARY:
                                        shapeHeight = (objPipe.ShapeProps as Catenary).Height;
                                        break;

                                    case PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                                        shapeHeight = (objPipe.ShapeProps as CustomGeometry).Diameter;
                                        break;

                                }
                            }
                            else if (objLink.Type == CONVEYANCE_TYPE.OPEN_CHANNEL)
                            {
                                Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel objOC = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel)objLink;

                                switch (objOC.ShapeType)
                                {
                                    case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                                        shapeHeight = (objOC.ShapeProps as Rectangular).Height;
                                        break;

                                    case OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                                        shapeHeight = (objOC.ShapeProps as Trapezodial).Height;
                                        break;

                                    case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                                        shapeHeight = (objOC.ShapeProps as Triangular).Height;
                                        break;

                                    case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                                        shapeHeight = (objOC.ShapeProps as Parabloic).Height;
                                        break;

                                    case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                                        shapeHeight = (objOC.ShapeProps as Power).Height;
                                        break;

                                    // An irregular cross section contributes no height, so the rim
                                    // equals the outlet invert.
                                    case OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                                        shapeHeight = 0.0;
                                        break;
                                }
                            }
                            else if (objLink.Type == CONVEYANCE_TYPE.CULVERT)
                            {
                                Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert objCulvert = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert)objLink;

                                switch (objCulvert.ShapeType)
                                {
                                    case CULVERT_SHAPE_TYPE.CIRCULAR:
                                        shapeHeight = (objCulvert.ShapeProps as Circular).Diameter;
                                        break;

                                    case CULVERT_SHAPE_TYPE.BOX:
                                        shapeHeight = (objCulvert.ShapeProps as Rectangular).Height;
                                        break;

                                    case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                        shapeHeight = (objCulvert.ShapeProps as HorizontalEllipse).Height;
                                        break;

                                    case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                        shapeHeight = (objCulvert.ShapeProps as VerticalEllipse).Height;
                                        break;

                                    case CULVERT_SHAPE_TYPE.ARCH:
                                        shapeHeight = (objCulvert.ShapeProps as Arch).Height;
                                        break;

                                    // User span-and-profile culverts are read through the Arch
                                    // shape class, the same as arches.
                                    case CULVERT_SHAPE_TYPE.USER_KNON_SPAN_AND_PROFILE:
                                        shapeHeight = (objCulvert.ShapeProps as Arch).Height;
                                        break;
                                }
                            }
                        }
                        catch
                        {
                            shapeHeight = 0.0;
                        }

                        // The outlet invert is added whatever the conveyance type, so a type not
                        // handled above still yields the invert with zero height.
                        rimElevation = objLink.PhysicalProps.OutletInvertElevation + shapeHeight;
                    }
                    else
                    {
                        rimElevation = objNode.RimElevation;
                    }

                }
                else
                {
                    // The upstream end uses the from-node's rim directly; no shape height is added
                    // on this side.
                    SSANode objNode = objLink.FromNode as SSANode;

                    if (objNode == null)
                    {
                        m_STMLogWriter.WriteLine("GetRimElevation end");
                        return rimElevation;
                    }

                    rimElevation = objNode.RimElevation;
                }
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
                // Control nodes follow the same pattern as links but without the junction case:
                // the to-node's rim for DOWN, the from-node's rim otherwise.
                ControlNode objControlNode = Link as ControlNode;

                if (objControlNode == null)
                {
                    m_STMLogWriter.WriteLine("GetRimElevation end");
                    return rimElevation;
                }

                if (POS == NodePOS.DOWN)
                {
                    SSANode objNode = objControlNode.ToNode as SSANode;

                    if (objNode == null)
                    {
                        m_STMLogWriter.WriteLine("GetRimElevation end");
                        return rimElevation;
                    }

                    rimElevation = objNode.RimElevation;
                }
                else
                {
                    SSANode objNode = objControlNode.FromNode as SSANode;

                    if (objNode == null)
                    {
                        m_STMLogWriter.WriteLine("GetRimElevation end");
                        return rimElevation;
                    }

                    rimElevation = objNode.RimElevation;
                }
            }

            m_STMLogWriter.WriteLine("GetRimElevation end");

            return rimElevation;
        }

        /// <summary>
        /// Get the line type for the link
        /// </summary>
        /// <param name="Link">Link object</param>
        /// <returns>Element type for STM</returns>
        private string GetLineType(Entity Link)
        {
            // The definition's LineType is the result for any entity that is not a link, for
            // conveyance types other than open channel, pipe and culvert, and whenever one of the
            // casts below fails.
            string elementType = GetCurrentLinkDefVal(Link.Label).LineType;

            m_STMLogWriter.WriteLine("GetLineType begin");

            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetLineType end");
                return elementType;
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink objLink = Link as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink;

                if (objLink == null)
                {
                    m_STMLogWriter.WriteLine("GetLineType end");
                    return elementType;
                }

                // Maps the cross-section onto one of three STM codes: Box for rectangular or box
                // shapes, Eli for elliptical ones, and Cir for the rest.
                switch (objLink.Type)
                {
                    case CONVEYANCE_TYPE.OPEN_CHANNEL:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel objOC = objLink as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel;

                        if (objOC == null)
                        {
                            m_STMLogWriter.WriteLine("GetLineType end");
                            return elementType;
                        }

                        // Only a rectangular channel becomes Box; trapezoidal, triangular,
                        // parabolic, power and irregular channels are all exported as Cir.
                        switch (objOC.ShapeType)
                        {
                            case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                                elementType = "Box";
                                break;

                            default:
                                elementType = "Cir";
                                break;
                        }

                        break;

                    case CONVEYANCE_TYPE.PIPE:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe objPipe = objLink as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe;

                        if (objPipe == null)
                        {
                            m_STMLogWriter.WriteLine("GetLineType end");
                            return elementType;
                        }

                        switch (objPipe.ShapeType)
                        {
                            case PIPE_SHAPE_TYPE.RECTANGULAR:
                                elementType = "Box";
                                break;

                            // Semi-elliptical pipes are grouped with the ellipses, while arch,
                            // egg, horseshoe and the other remaining shapes fall to Cir in the
                            // default.
                            case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                            case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                            case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                elementType = "Eli";
                                break;

                            default:
                                elementType = "Cir";
                                break;
                        }

                        break;

                    case CONVEYANCE_TYPE.CULVERT:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert objCul = objLink as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert;

                        if (objCul == null)
                        {
                            m_STMLogWriter.WriteLine("GetLineType end");
                            return elementType;
                        }

                        switch (objCul.ShapeType)
                        {
                            // Arch and user span-and-profile culverts are exported as circular,
                            // the same code the default gives.
                            case CULVERT_SHAPE_TYPE.CIRCULAR:
                            case CULVERT_SHAPE_TYPE.ARCH:
                            case CULVERT_SHAPE_TYPE.USER_KNON_SPAN_AND_PROFILE:
                                elementType = "Cir";
                                break;

                            case CULVERT_SHAPE_TYPE.BOX:
                                elementType = "Box";
                                break;

                            case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                            case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                elementType = "Eli";
                                break;

                            default:
                                elementType = "Cir";
                                break;
                        }

                        break;

                    // Other conveyance types keep the definition's line type unchanged.
                    default:
                        m_STMLogWriter.WriteLine("GetLineType end");
                        return elementType;
                }
            }

            m_STMLogWriter.WriteLine("GetLineType end");

            return elementType;
        }



        /// <summary>
        /// Set link info
        /// </summary>
        /// <param name="NetworkLinkList">Link info list</param>
        private void SetLinkInfo(List<List<Entity>> NetworkLinkList)
        {
            // Numbering is 1-based and runs on across all groups instead of restarting per group.
            // Example: groups [[a, b], [c]] give a = 1, b = 2, c = 3.
            int linkcount = 1;
            // The list is replaced on every call, so earlier entries are discarded and an empty
            // input leaves it empty.
            m_ListLinkInfo = new List<LinkInfo>();

            m_STMLogWriter.WriteLine("SetLinkInfo begin");

            foreach (List<Entity> objEntityHandleList in NetworkLinkList)
            {
                // LinkInfo must be a value type here, since its fields are assigned without
                // construction, so each Add stores a separate copy and overwriting this variable
                // does not change entries already in the list.
                LinkInfo objLinkInfo;

                foreach (Entity objEntity in objEntityHandleList)
                {
                    objLinkInfo.ObjLink = objEntity;
                    objLinkInfo.LinkNo = linkcount;
                    m_ListLinkInfo.Add(objLinkInfo);

                    linkcount++;
                }
            }

            m_STMLogWriter.WriteLine("SetLinkInfo end");

        }

        /// <summary>
        /// This method reads the mapping definitions from user samle data location based on the registry values set.
        /// </summary>
        private void ReadMappingDefinitions()
        {
            string mappingDefFilePath = "";
            m_STMLogWriter.WriteLine("ReadMappingDefinitions begin");

            try
            {
                // When no registry key is found the path stays empty and is still handed to the
                // loader, whose return value becomes m_IsCivilMappingFileFound.
                mappingDefFilePath = GetCivilMappingDefinitionFile();

                // A new XMLMapping replaces any previous instance on each successful pass through
                // this line.
                XMLMap = new Autodesk.SOLLETRO.SSA.XMLMapping.XMLMapping();

                m_IsCivilMappingFileFound = XMLMap.LoadMappingDefinitions(mappingDefFilePath);

                m_STMLogWriter.WriteLine("ReadMappingDefinitions end");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                m_STMLogWriter.WriteLine("ReadMappingDefinitions end");
            }
        }

        /// <summary>
        /// This method finds the civil mapping definition file in registry and returns it
        /// </summary>
        /// <returns>Definition XML file path with entire location</returns>
        private string GetCivilMappingDefinitionFile()
        {
            string mappingDefFilePath = string.Empty;

            m_STMLogWriter.WriteLine("GetCivilMappingDefinitionFile begin");

            // Looks under the HKLM software path first.
            RegistryKey solletroRegKey = Registry.LocalMachine.OpenSubKey("Software\\Autodesk\\SSA\\R6.0\\Civil");

            if (Object.ReferenceEquals(null, solletroRegKey))
            {
                // Falls back to the WOW6432Node path, where 32-bit registrations are kept on
                // 64-bit Windows.
                solletroRegKey = Registry.LocalMachine.OpenSubKey("Software\\WOW6432Node\\Autodesk\\SSA\\R6.0\\Civil");
            }

            // With neither key present the empty path is returned.
            if (!Object.ReferenceEquals(null, solletroRegKey))
            {
                // The MappingDefinitionLocation value is returned as its string form without
                // further checks on the path.
                mappingDefFilePath = solletroRegKey.GetValue("MappingDefinitionLocation").ToString();
            }

            m_STMLogWriter.WriteLine("GetCivilMappingDefinitionFile end");

            return mappingDefFilePath;
        }
    }
}
