/*
 * Works out the per-link values for an export. Runoff coefficient and longest time of
 * concentration come from the subbasins that GetSubbasin returns. Length, invert elevations,
 * slope, rise, span, barrel count and Manning roughness come from the entity's own hydraulic
 * properties, and part GUIDs and descriptions are matched through XMLMap. Most getters first take
 * the default that GetCurrentLinkDefVal holds for the entity's Label, then overwrite it when the
 * entity casts to SSALink or ControlNode and carries real data. Begin and end markers go to
 * m_STMLogWriter, so that writer must be ready before any getter runs. The two description getters
 * call GetJunctionGUID and GetLinePartID first, so a part's description follows the GUID resolved
 * for it.
 */
namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Autodesk.SOLLETRO.Data;
    using Autodesk.SOLLETRO.Utils;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
    using Autodesk.SOLLETRO.SSA.XMLMapping;
    using Autodesk.SOLLETRO.SSA.Data.Hydrology;

    public partial class STMExport
    {
        #region Methods
        //Peek into Data
        private Double GetRunoffCoeff(Entity Link)
        {
            IEnumerable<Subbasin> SubbasinCollection = null;
            // The default is read from the per-label link data before anything else, with 0 passed
            // as the fallback, so Link has to be non-null here.
            Double DefaultRunoff = GetCurrentLinkDefVal(Link.Label).RunoffCoeff.ToDoubleDef(0);
            Double WeightedRunoffCoeff = 0;
            Double TotalArea = 0;

            m_STMLogWriter.WriteLine(@"GetRunoffCoeff begin");
            SubbasinCollection = GetSubbasin(Link);
            // A null collection means no subbasin data at all, so the link-data default is
            // returned unchanged.
            if (SubbasinCollection == null)
            {
                m_STMLogWriter.WriteLine(@"GetRunoffCoeff end");
                return DefaultRunoff;
            } 
            else
            {
                // Sums area times coefficient and area separately. For example, areas 2 and 3 with
                // coefficients 0.5 and 0.8 give 1.0 + 2.4 = 3.4 over a total of 5, which yields
                // 0.68.
                foreach (Subbasin subbasin in SubbasinCollection)
                {
                    WeightedRunoffCoeff = WeightedRunoffCoeff + (subbasin.AreaMeasured * subbasin.GetWeightedRunoffCoeff());
                    TotalArea = TotalArea + subbasin.AreaMeasured;
                }
                // This guard keeps the division from running on a zero total. An empty collection,
                // or subbasins whose areas are all zero, therefore return the link-data default
                // rather than a division result.
                if (TotalArea > 0)
                {
                    DefaultRunoff = (WeightedRunoffCoeff / TotalArea);
                }
                m_STMLogWriter.WriteLine(@"GetRunoffCoeff end");
                return DefaultRunoff;
            }
        }

        /// <summary>
        /// Returns the largest TimeofConc among the link's subbasins. For example, 12, 7 and 15
        /// give 15. A null or empty collection gives 0.
        /// </summary>
        private Double GetMaxTOC(Entity CurrLink)
        {
            Double MaxTOC = 0;
            IEnumerable<Subbasin> SubbasinCollection = null;

            m_STMLogWriter.WriteLine(@"GetMaxTOC begin");
            SubbasinCollection = GetSubbasin(CurrLink);
            if (SubbasinCollection == null)
            {
                m_STMLogWriter.WriteLine(@"GetMaxTOC end");
                return MaxTOC;
            }
            else
            {
                foreach (Subbasin subbasin in SubbasinCollection)
                {
                    // The running maximum starts at 0, so negative times are never chosen and the
                    // result is never below 0.
                    if (MaxTOC < subbasin.TimeofConc)
                        MaxTOC = subbasin.TimeofConc;
                }
                m_STMLogWriter.WriteLine(@"GetMaxTOC end");
                return MaxTOC;
            }
        }

        /// <summary>
        /// Picks the length in this order: the SSALink's PhysicalProps.Length for a link, 10 for a
        /// control node or for a link entity that is not an SSALink, and the link-data LineLength
        /// for any other entity type.
        /// </summary>
        private Double GetLinkLength(Entity Link)
        {
            Double DefLength = GetCurrentLinkDefVal(Link.Label).LineLength.ToDoubleDef(0);

            m_STMLogWriter.WriteLine(@"GetLinkLength begin");
            // Only the entity type decides the branch. An entity marked LINK that fails the cast
            // still gets the fixed 10, not the link-data default.
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                var ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                if (ssaLink != null)
                {
                    DefLength = ssaLink.PhysicalProps.Length;
                }
                else
                {
                    DefLength = 10;
                }
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
               DefLength = 10;
            }

            m_STMLogWriter.WriteLine(@"GetLinkLength end");
            return DefLength;
        }

        /// <summary>
        /// Resolves the junction part GUID for a link or control node. It strips double quotes from
        /// the JunctionPartID in link data, then passes that string with the upstream FromNode to
        /// XMLMap.GetMatchingGUID. Culverts get an empty string.
        /// </summary>
        private String GetJunctionGUID(Entity Link)
        {
            String JctionID = System.String.Empty;
            LinkData linkdata;

            m_STMLogWriter.WriteLine(@"GetJunctionGUID begin");
            // Culverts leave before the link data is read, so their junction GUID is always empty,
            // and their junction description is looked up from an empty GUID.
            if (IsEntCulvert(Link))
            {
                return System.String.Empty;
            }

            linkdata = GetCurrentLinkDefVal(Link.Label);
            JctionID = linkdata.JunctionPartID;

            // JunctionPartID may be null, so quotes are stripped only when a value exists. A null
            // value is still passed on to GetMatchingGUID below.
            if (JctionID != null)
            {
                JctionID = JctionID.Replace("\"", "");
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSA.Data.Hydraulics.Links.SSALink ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                if (ssaLink != null)
                {
                    // Links match against their upstream FromNode, not the link itself.
                    // GetLinePartID, by contrast, matches the line part against the entity.
                    JctionID = XMLMap.GetMatchingGUID(ssaLink.FromNode, JctionID, m_SSADoc);                        
                }
            }
            else
            {
                // Every entity type other than LINK lands here. If the cast to ControlNode fails,
                // the quote-stripped link-data ID is returned unmatched.
                ControlNode ctrlNode = Link as ControlNode;

                if (ctrlNode != null)
                {
                    JctionID = XMLMap.GetMatchingGUID(ctrlNode.FromNode, JctionID, m_SSADoc);                        
                }
            }
            m_STMLogWriter.WriteLine(@"GetJunctionGUID end");

            return JctionID;
        }
        
        /// <summary>
        /// Looks up the junction's description through XMLMap from the GUID that GetJunctionGUID
        /// resolves. An empty result falls back to the JunctionPartDescription in link data, and a
        /// null result gives an empty string.
        /// </summary>
        private String GetJunctionDescription(Entity Link)
        {
            String JctionDescription = string.Empty;

            m_STMLogWriter.WriteLine(@"GetJunctionDescription begin");
            try
            {
                LinkData linkdata = GetCurrentLinkDefVal(Link.Label);
                JctionDescription = XMLMap.GetPartDescription(GetJunctionGUID(Link));

                // Only an exact empty string triggers the fallback. A null from GetPartDescription
                // skips it and ends as string.Empty through the null branch below.
                if (JctionDescription == string.Empty)
                {
                    JctionDescription = linkdata.JunctionPartDescription;
                }

                if (JctionDescription != null)
                {
                    JctionDescription = JctionDescription.Replace("\"", "");
                }
                else
                {
                    return string.Empty;
                }
                m_STMLogWriter.WriteLine(@"GetJunctionDescription end");
                return JctionDescription;
            }
            catch
            {
                m_STMLogWriter.WriteLine(@"GetJunctionDescription end");
                return JctionDescription;
            }
        }

        // Line Description is assumed as the description of the current inerted product as default. 

        private String GetLineDescription(Entity Link)
        {
            m_STMLogWriter.WriteLine(@"GetLineDescription begin");
            LinkData ld;
            String LinePartDescr = string.Empty;
            try         
            {
                ld = GetCurrentLinkDefVal(Link.Label);
                LinePartDescr = XMLMap.GetPartDescription(GetLinePartID(Link));
                // The fallback applies only to an exact empty string. A null lookup result becomes
                // string.Empty through the else branch, without reaching the fallback.
                if (LinePartDescr == String.Empty)
                {
                    LinePartDescr = ld.LinePartDescription;
                }
                if (LinePartDescr != null)
                {
                    LinePartDescr = LinePartDescr.Replace("\"", "");
                }
                else
                {
                    return string.Empty;
                }
                m_STMLogWriter.WriteLine(@"GetLineDescription end");

                return LinePartDescr;
            }
            catch
            {
                m_STMLogWriter.WriteLine(@"GetLineDescription end");
                return LinePartDescr;
            }
        }

        // ID is assumed as the default value           
        private String GetLinePartID(Entity Link)
        {            
            LinkData ld;
            String LineDefaultPartID = string.Empty;

            m_STMLogWriter.WriteLine(@"GetLinePartID begin");
            ld = GetCurrentLinkDefVal(Link.Label);
            LineDefaultPartID = ld.LinePartID;

            // LinePartID can be null. Only the quote removal is skipped in that case, and the null
            // still goes to GetMatchingGUID.
            if (LineDefaultPartID != null)
            {
                LineDefaultPartID = LineDefaultPartID.Replace("\"", "");
            }

            LineDefaultPartID = XMLMap.GetMatchingGUID(Link, LineDefaultPartID, m_SSADoc);
            m_STMLogWriter.WriteLine(@"GetLinePartID end");

            return LineDefaultPartID;
        }

        /// <summary>
        /// Returns the invert elevation at one end. NodePOS.DOWN selects the downstream end, and
        /// any other POS value is treated as the upstream end.
        /// </summary>
        private Double GetInvertElevation(Entity Link, NodePOS POS)
        {
            Double DefValue;
            SSA.Data.Hydraulics.Links.SSALink ssaLink;
            ControlNode ctrlNode;

            m_STMLogWriter.WriteLine(@"GetInvertElevation begin");
            // The default comes from the InvertElevDn or InvertElevUp text in link data, parsed
            // with 0 as the fallback. It is used when the entity is neither a castable link nor a
            // castable control node.
            if (POS == NodePOS.DOWN)
            {
                DefValue = GetCurrentLinkDefVal(Link.Label).InvertElevDn.ToDoubleDef(0);
            }
            else
            {
                DefValue = GetCurrentLinkDefVal(Link.Label).InvertElevUp.ToDoubleDef(0);
            }


            if (Link == null)
            {
                m_STMLogWriter.WriteLine(@"GetInvertElevation end");
                return DefValue;
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                if (ssaLink == null)
                {
                    m_STMLogWriter.WriteLine(@"GetInvertElevation end");
                    return DefValue;
                }

                // For a link, DOWN maps to the outlet invert and anything else maps to the inlet
                // invert from PhysicalProps.
                if (POS == NodePOS.DOWN)
                {
                    DefValue = ssaLink.PhysicalProps.OutletInvertElevation;
                }
                else
                {
                    DefValue = ssaLink.PhysicalProps.InletInvertElevation;
                }
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
                ctrlNode = Link as ControlNode;
                if (ctrlNode == null)
                {
                    m_STMLogWriter.WriteLine(@"GetInvertElevation end");
                    return DefValue;
                }
                // A control node has no invert of its own. DOWN reads ToNode's invert, and any
                // other position reads FromNode's invert.
                if (POS == NodePOS.DOWN)
                {
                    DefValue = ctrlNode.ToNode.InvertElevation;
                }
                else
                {
                    DefValue = ctrlNode.FromNode.InvertElevation;
                }
            }
            m_STMLogWriter.WriteLine(@"GetInvertElevation end");

            return DefValue;
        }

        /// <summary>
        /// Returns the constructed slope of an SSALink multiplied by 100, so a ConstructedSlope of
        /// 0.005 is written as 0.5. Control nodes and other non-link entities get 0, not a
        /// link-data value.
        /// </summary>
        private Double GetSlope(Entity Link)
        {
            Double DefValue = 0;
            m_STMLogWriter.WriteLine(@"GetSlope begin");

            if (Link == null)
            {
                m_STMLogWriter.WriteLine(@"GetSlope end");
                return DefValue;
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSA.Data.Hydraulics.Links.SSALink ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                if (ssaLink == null)
                {
                    m_STMLogWriter.WriteLine(@"GetSlope end");
                    return DefValue;
                }
                DefValue = ssaLink.ConstructedSlope * 100;
            }
            m_STMLogWriter.WriteLine(@"GetSlope end");
            return DefValue;
        }

        /// <summary>
        /// Returns the rise, or height, of a link's cross section. It fills the shape-parameter
        /// buffer through the link's own GetShapeParam and usually takes the first parameter.
        /// Entities that are not links, shapes not listed and conveyance types not listed keep the
        /// Rise default from link data.
        /// </summary>
        private Double GetRise(Entity Link)
        {
            Double DefValue = GetCurrentLinkDefVal(Link.Label).Rise.ToDoubleDef(0);
            // GetShapeParam fills this four-slot buffer in place. Rise reads index 0, and GetSpan
            // reads index 1 of its own buffer.
            double[] ShapeParams = new double[4];

            m_STMLogWriter.WriteLine(@"GetRise begin");
            if (Link == null)
            {
                m_STMLogWriter.WriteLine(@"GetRise end");
                return DefValue;
            }

            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                var ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                if (ssaLink == null)
                {
                    m_STMLogWriter.WriteLine(@"GetRise end");
                    return DefValue;
                }

                // The conveyance type decides which subclass the link is cast to, because each
                // subclass has its own ShapeType enumeration.
                switch (ssaLink.Type)
                {
                    case SSA.Data.CONVEYANCE_TYPE.OPEN_CHANNEL:
                    {
                        var ssaOpenChannel = ssaLink as SSA.Data.Hydraulics.Links.OpenChannel;
                        if (ssaOpenChannel == null)
                        {
                            m_STMLogWriter.WriteLine(@"GetRise end");
                            return DefValue;
                        }
                        ssaOpenChannel.GetShapeParam(ssaOpenChannel.ShapeType, ShapeParams);
                        switch (ssaOpenChannel.ShapeType)
                        {
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.OC_SHAPE_FILLED_CIRCULAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.OC_SHAPE_HORIZ_BASIC:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                                DefValue = ShapeParams[0];
                                break;
                            // An irregular cross section has no fixed rise, so 0 is written rather
                            // than a shape parameter or the link-data default.
                            case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                                DefValue = 0;
                                break;
                        }
                        break;
                    }

                    case SSA.Data.CONVEYANCE_TYPE.PIPE:
                    {
                        var ssaPipe = ssaLink as SSA.Data.Hydraulics.Links.Pipe;
                        if (ssaPipe == null)
                        {
                            m_STMLogWriter.WriteLine(@"GetRise end");
                            return DefValue;
                        }
                        ssaPipe.GetShapeParam(ssaPipe.ShapeType, ShapeParams);
                        switch (ssaPipe.ShapeType)
                        {
                            case SSA.Data.PIPE_SHAPE_TYPE.CIRCULAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.EGG:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_EGG_2:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_EGG_3:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.HORSE_SHOE:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_1:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_2:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_3:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_LOW_PROFILE_ARCH:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_MANHOLE:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_OCTAGONAL:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.ARCH:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_PEAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.PIPE_SHAPE_TYPE.RECTANGULAR:
                                DefValue = ShapeParams[0];
                                break;
                            // For custom geometry the rise is read from index 1 of the filled
                            // buffer rather than index 0.
                            case SSA.Data.PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                            {
                                if (ShapeParams.Count() >= 1)
                                {
                                    DefValue = ShapeParams[1];
                                }
                                else
                                {
                                    DefValue = 0;
                                }
                                break;
                            }
                        }
                        break;
                    }

                    case SSA.Data.CONVEYANCE_TYPE.CULVERT:
                    {
                        var ssaCulvert = ssaLink as SSA.Data.Hydraulics.Links.Culvert;
                        if (ssaCulvert == null)
                        {
                            m_STMLogWriter.WriteLine(@"GetRise end");
                            return DefValue;
                        }
                        ssaCulvert.GetShapeParam(ssaCulvert.ShapeType, ShapeParams);
                        switch (ssaCulvert.ShapeType)
                        {
                            case SSA.Data.CULVERT_SHAPE_TYPE.CIRCULAR:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.CULVERT_SHAPE_TYPE.EQUIVALENT_SIZE:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.CULVERT_SHAPE_TYPE.HORIZ_BASIC:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.CULVERT_SHAPE_TYPE.REC_CHANNEL:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.CULVERT_SHAPE_TYPE.BOX:
                                DefValue = ShapeParams[0];
                                break;
                            case SSA.Data.CULVERT_SHAPE_TYPE.USER_DEFINED:
                                DefValue = ShapeParams[0];
                                break;
                        }
                        break;
                    }
                    // Conveyance types other than open channel, pipe and culvert return the
                    // link-data Rise default without reading any shape parameters.
                    default:
                    {
                        m_STMLogWriter.WriteLine(@"GetRise end");
                        return DefValue;
                    }
                }
            }
            m_STMLogWriter.WriteLine(@"GetRise end");

            return DefValue;
        }

        /// <summary>
        /// Returns the span, or width, of a link's cross section, taken from the second shape
        /// parameter. It starts from the Span text in link data with 0 as the fallback.
        /// </summary>
        private Double GetSpan(Entity Link)
        {
            Double DefChord = GetCurrentLinkDefVal(Link.Label).Span.ToDoubleDef(0);
            double[] ShapeParams = new double[4];

            m_STMLogWriter.WriteLine(@"GetSpan begin");
            if (Link == null)
            {
                m_STMLogWriter.WriteLine(@"GetSpan end");
                return DefChord;
            }

            try
            {
                if (Link.EntityType == ENTITY_TYPE.LINK)
                {
                    var ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

                    if (ssaLink == null)
                    {
                        m_STMLogWriter.WriteLine(@"GetSpan end");
                        return DefChord;
                    }

                    // As in GetRise, the conveyance type picks the subclass. Here, though, only
                    // the shapes listed under each type overwrite the default.
                    switch (ssaLink.Type)
                    {
                        case SSA.Data.CONVEYANCE_TYPE.OPEN_CHANNEL:
                        {
                            var ssaOpenChannel = ssaLink as SSA.Data.Hydraulics.Links.OpenChannel;
                            if (ssaOpenChannel == null)
                            {
                                m_STMLogWriter.WriteLine(@"GetSpan end");
                                return DefChord;
                            }
                            ssaOpenChannel.GetShapeParam(ssaOpenChannel.ShapeType, ShapeParams);
                            // IRREGULAR_CROSS_SECTION is not listed here, so an irregular open
                            // channel keeps the link-data Span default.
                            switch (ssaOpenChannel.ShapeType)
                            {
                                case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.OC_SHAPE_FILLED_CIRCULAR:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.OC_SHAPE_HORIZ_BASIC:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                            }
                            break;
                        }

                        case SSA.Data.CONVEYANCE_TYPE.PIPE:
                        {
                            var ssaPipe = ssaLink as SSA.Data.Hydraulics.Links.Pipe;
                            if (ssaPipe == null)
                            {
                                m_STMLogWriter.WriteLine(@"GetSpan end");
                                return DefChord;
                            }
                            ssaPipe.GetShapeParam(ssaPipe.ShapeType, ShapeParams);
                            // Several shapes share a branch through stacked case labels. Pipe
                            // shapes not listed, such as CIRCULAR, EGG, VERTICAL_ELLIPSE and
                            // SEMI_CIRCULAR, keep the link-data Span default.
                            switch (ssaPipe.ShapeType)
                            {
                                case SSA.Data.PIPE_SHAPE_TYPE.RECTANGULAR:
                                case SSA.Data.PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.HORSE_SHOE:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_1:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_2:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_INV_EGG_3:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_MANHOLE:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_OCTAGONAL:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.ARCH:
                                case SSA.Data.PIPE_SHAPE_TYPE.PIPE_SHAPE_PEAR:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                            }
                            break;
                        }

                        case SSA.Data.CONVEYANCE_TYPE.CULVERT:
                        {
                            var ssaCulvert = ssaLink as SSA.Data.Hydraulics.Links.Culvert;
                            if (ssaCulvert == null)
                            {
                                m_STMLogWriter.WriteLine(@"GetSpan end");
                                return DefChord;
                            }
                            ssaCulvert.GetShapeParam(ssaCulvert.ShapeType, ShapeParams);
                            // Culvert CIRCULAR has no case here, so a circular culvert reports the
                            // link-data Span while its rise comes from the shape.
                            switch (ssaCulvert.ShapeType)
                            {
                                case SSA.Data.CULVERT_SHAPE_TYPE.EQUIVALENT_SIZE:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.CULVERT_SHAPE_TYPE.HORIZ_BASIC:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.CULVERT_SHAPE_TYPE.REC_CHANNEL:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.CULVERT_SHAPE_TYPE.BOX:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                                case SSA.Data.CULVERT_SHAPE_TYPE.USER_DEFINED:
                                    if (ShapeParams.Count() >= 1)
                                    {
                                        DefChord = ShapeParams[1];
                                    }
                                    break;
                            }
                            break;
                        }
                        // Any other conveyance type returns the link-data Span default directly.
                        default:
                            m_STMLogWriter.WriteLine(@"GetSpan end");
                            return DefChord;
                    }
                }

                m_STMLogWriter.WriteLine(@"GetSpan end");

                return DefChord;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the number of barrels. The NoOfBarrels text in link data is parsed with 1 as the
        /// fallback and truncated to an int, so 2.7 becomes 2. A zero is raised to 1, and an
        /// SSALink's own NumberOfBarrels replaces the result.
        /// </summary>
        private int GetNoOfBarrels(Entity Link)
        {
            int DefValue = (int)(GetCurrentLinkDefVal(Link.Label).NoOfBarrels.ToDoubleDef(1));

            m_STMLogWriter.WriteLine(@"GetNoOfBarrels begin");
            // The cast does not check EntityType, so any entity that is an SSALink supplies its
            // own barrel count. Control nodes keep the link-data count.
            var ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

            //default no of barrels was 1.
            if (DefValue == 0)
            {
                DefValue = 1;
            }
            if (ssaLink == null)
            {
                m_STMLogWriter.WriteLine(@"GetNoOfBarrels end");
                return DefValue;
            }
            DefValue = ssaLink.NumberOfBarrels;
            m_STMLogWriter.WriteLine(@"GetNoOfBarrels end");

            return DefValue;
        }

        /// <summary>
        /// Returns the Manning roughness from an SSALink's PhysicalProps. Any other entity gets the
        /// fixed 0.013 rather than a link-data value, and this is the only getter here that does
        /// not read GetCurrentLinkDefVal.
        /// </summary>
        private Double GetManningsRoughness(Entity Link)
        {
            Double DefValue = 0.013;
            m_STMLogWriter.WriteLine(@"GetManningsRoughness begin");
            var ssaLink = Link as SSA.Data.Hydraulics.Links.SSALink;

            if (ssaLink == null)
            {
                m_STMLogWriter.WriteLine(@"GetManningsRoughness end");
                return DefValue;
            }
            DefValue = ssaLink.PhysicalProps.ManningRoughness;
            m_STMLogWriter.WriteLine(@"GetManningsRoughness end");
            return DefValue;
        }

        #endregion
    }
}
