/*
 * Converts parts of an in-memory drainage model into text for an INP input file. Two helpers map a
 * link's or a control node's shape to a shape keyword plus up to four geometry strings. They
 * return these through out parameters, and any geometry slot a shape does not use holds "1". Each
 * Write method follows the same steps: it calls WriteSectionTag, builds the section body in a
 * StringBuilder, writes the body and then a blank line to the shared StreamWriter. The polygon
 * writer picks its column header from the instance field m_WritingMode, and every method rethrows
 * exceptions to its caller.
 */
using System;
using System.IO;
using System.Text;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Autodesk.SOLLETRO.SSA.IO.INP;


namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        public struct SECTION_PARAMETERS
        {
            public string Description;
            public string Line;
        }       

        #region --. LINKS .--

        /// <summary>
        /// Reads the link's conveyance type, then its shape enum, and casts ShapeProps to the
        /// matching shape class to read the dimensions. Only the slots that a shape defines are
        /// overwritten. For example, a circular pipe of diameter 1.5 returns ShapeType "CIRCULAR",
        /// Geom1 "1.5" and Geom2 to Geom4 "1". If ShapeProps is not the class that its shape enum
        /// implies, the `as` cast yields null and the property read throws.
        /// </summary>
        private void GetLinkShapeProps(SSADocument CurrDoc, Link CurrLink, out string ShapeType, out string Geom1, out string Geom2, out string Geom3, out string Geom4, out string NumBarrels, out string CurlvertCode)
        {
            // Every out parameter gets a value before the switch, so paths that set only some of
            // them still compile and return defined values. Geometry starts at "1", while
            // NumBarrels and CurlvertCode stay empty unless the branch for pipes, open channels or
            // culverts fills them.
            ShapeType = string.Empty; Geom1 = "1"; Geom2 = "1"; Geom3 = "1"; Geom4 = "1"; NumBarrels = string.Empty; CurlvertCode = string.Empty;

            // CurrLink must be an SSALink. Otherwise solletroLink is null and reading Type throws
            // before any shape is examined.
            SSALink solletroLink = CurrLink as SSALink;
            switch (solletroLink.Type)
            {
                case CONVEYANCE_TYPE.PIPE:
                    {
                        Pipe CurrPipe = CurrLink as Pipe;
                        NumBarrels = CurrPipe.NumberOfBarrels.ToString(); ;

                        //Shape and Geometry
                        switch (CurrPipe.ShapeType)
                        {
                            case PIPE_SHAPE_TYPE.ARCH:
                                ShapeType = "ARCH";
                                Geom1 = (CurrPipe.ShapeProps as Arch).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as Arch).MaxWidth.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                                ShapeType = "BASKETHANDLE";
                                Geom1 = (CurrPipe.ShapeProps as BasketHandle).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.CATENARY:
                                ShapeType = "CATENARY";
                                Geom1 = (CurrPipe.ShapeProps as Catenary).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.CIRCULAR:
                                ShapeType = "CIRCULAR";
                                Geom1 = (CurrPipe.ShapeProps as Circular).Diameter.ToString();
                                break;
                            // For this shape the second slot holds the HWCFactor property, not a
                            // length, so INP geometry slots are not always dimensions.
                            case PIPE_SHAPE_TYPE.CIRCULAR_FORCE_MAIN:
                                ShapeType = "FORCE_MAIN";
                                Geom1 = (CurrPipe.ShapeProps as CircularForceMain).Diameter.ToString();
                                Geom2 = (CurrPipe.ShapeProps as CircularForceMain).HWCFactor.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.CUSTOM_GEOMETRY:
                                //Label of the curve is used to identify the particular curve in the INP file.
                                ShapeType = "CUSTOM";
                                // The pipe stores only a curve handle, so the curve is looked up
                                // by entity handle, and its label is what gets written. If the
                                // lookup finds nothing, or the curve is not a CUSTOM_SHAPE curve,
                                // Geom2 keeps "1" while Geom1 still carries the diameter.
                                Curve CurCurve = CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_ENTITY_HANDLE, (CurrPipe.ShapeProps as CustomGeometry).CurveHandle);
                                Geom1 = (CurrPipe.ShapeProps as CustomGeometry).Diameter.ToString();
                                if (CurCurve != null && CurCurve.CurveType == CURVE_TYPE.CUSTOM_SHAPE)
                                {
                                    Geom2 = CurCurve.Label;
                                }
                                break;
                            case PIPE_SHAPE_TYPE.EGG:
                                ShapeType = "EGG";
                                Geom1 = (CurrPipe.ShapeProps as Egg).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.FILLED_CIRCULAR:
                                ShapeType = "FILLED_CIRCULAR";
                                Geom1 = (CurrPipe.ShapeProps as FilledCircular).Diameter.ToString();
                                Geom2 = (CurrPipe.ShapeProps as FilledCircular).FilledDepth.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.GOTHIC:
                                ShapeType = "GOTHIC";
                                Geom1 = (CurrPipe.ShapeProps as Gothic).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                ShapeType = "HORIZ_ELLIPSE";
                                Geom1 = (CurrPipe.ShapeProps as HorizontalEllipse).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as HorizontalEllipse).MaxWidth.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.HORSE_SHOE:
                                ShapeType = "HORSESHOE";
                                Geom1 = (CurrPipe.ShapeProps as HorseShoe).Height.ToString();
                                break;

                            case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                                ShapeType = "MODBASKETHANDLE";
                                Geom1 = (CurrPipe.ShapeProps as ModifiedBasketHandle).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as ModifiedBasketHandle).Width.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.RECTANGULAR:
                                ShapeType = "RECT_CLOSED";
                                Geom1 = (CurrPipe.ShapeProps as Rectangular).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as Rectangular).Width.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.RECTANGULAR_AND_CIRCULAR:
                                ShapeType = "RECT_ROUND";
                                Geom1 = (CurrPipe.ShapeProps as RectangularCircular).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as RectangularCircular).TopWidth.ToString();
                                Geom3 = (CurrPipe.ShapeProps as RectangularCircular).BottomRadius.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.RECTANGULAR_AND_TRIANGULAR:
                                ShapeType = "RECT_TRIANGULAR";
                                Geom1 = (CurrPipe.ShapeProps as RectangularTriangle).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as RectangularTriangle).TopWidth.ToString();
                                Geom3 = (CurrPipe.ShapeProps as RectangularTriangle).TriangleHeight.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.SEMI_CIRCULAR:
                                ShapeType = "SEMICIRCULAR";
                                Geom1 = (CurrPipe.ShapeProps as SemiCircular).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.SEMI_ELLIPTICAL:
                                ShapeType = "SEMIELLIPTICAL";
                                Geom1 = (CurrPipe.ShapeProps as SemiElliptical).Height.ToString();
                                break;
                            case PIPE_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                ShapeType = "VERT_ELLIPSE";
                                Geom1 = (CurrPipe.ShapeProps as VerticalEllipse).Height.ToString();
                                Geom2 = (CurrPipe.ShapeProps as VerticalEllipse).Width.ToString();
                                break;
                            // A pipe shape not listed above is written as CIRCULAR with the
                            // placeholder diameter "1".
                            default:
                                ShapeType = "CIRCULAR";
                                break;
                        }
                        break;
                    }
                case CONVEYANCE_TYPE.OPEN_CHANNEL:
                    {
                        OpenChannel openChannel = CurrLink as OpenChannel;
                        NumBarrels = openChannel.NumberOfBarrels.ToString(); ;
                        //Shape and Geometry
                        switch (openChannel.ShapeType)
                        {
                            // An irregular section carries no dimensions of its own. Geom1 names
                            // the cross-section entry by its label, looked up through the stored
                            // handle, and the other three slots are reset to "1".
                            case OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION:
                                ShapeType = "IRREGULAR";
                                long IrregularCurveHandle = (openChannel.ShapeProps as IrregularCrossSection).IrregularCurveHandle;
                                IrregularXSect CurvesIrregularXSect = CurrDoc.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_ENTITY_HANDLE, IrregularCurveHandle);
                                if (CurvesIrregularXSect != null)
                                {
                                    Geom1 = CurvesIrregularXSect.Label;
                                }
                                else //Some problem !
                                {
                                    // If the handle finds no cross-section, the placeholder "1" is
                                    // written where the label would go.
                                    Geom1 = "1";
                                }
                                Geom2 = "1";
                                Geom3 = "1";
                                Geom4 = "1";
                                break;
                            case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                                ShapeType = "PARABOLIC";
                                Geom1 = (openChannel.ShapeProps as Parabloic).Height.ToString();
                                Geom2 = (openChannel.ShapeProps as Parabloic).TopWidth.ToString();
                                break;
                            case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                                ShapeType = "POWER";
                                Geom1 = (openChannel.ShapeProps as Power).Height.ToString();
                                Geom2 = (openChannel.ShapeProps as Power).TopWidth.ToString();
                                Geom3 = (openChannel.ShapeProps as Power).Exponent.ToString();
                                break;
                            case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                                ShapeType = "RECT_OPEN";
                                Geom1 = (openChannel.ShapeProps as Rectangular).Height.ToString();
                                Geom2 = (openChannel.ShapeProps as Rectangular).Width.ToString();
                                break;
                            case OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                                ShapeType = "TRAPEZOIDAL";
                                Geom1 = (openChannel.ShapeProps as Trapezodial).Height.ToString();
                                Geom2 = (openChannel.ShapeProps as Trapezodial).BottomWidth.ToString();
                                Geom3 = (openChannel.ShapeProps as Trapezodial).LeftSideSlope.ToString();
                                Geom4 = (openChannel.ShapeProps as Trapezodial).RightSideSlope.ToString();
                                break;
                            case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                                ShapeType = "TRIANGULAR";
                                Geom1 = (openChannel.ShapeProps as Triangular).Height.ToString();
                                Geom2 = (openChannel.ShapeProps as Triangular).TopWidth.ToString();
                                break;
                            // An open-channel shape not listed above is written as RECT_OPEN, with
                            // "1" for height and width.
                            default:
                                ShapeType = "RECT_OPEN";
                                break;
                        }
                        break;
                    }
                case CONVEYANCE_TYPE.CULVERT:
                    {
                        Culvert CurrCulvert = CurrLink as Culvert;
                        NumBarrels = CurrCulvert.NumberOfBarrels.ToString();
                        // Only culverts fill CurlvertCode; for all other conveyance types it stays
                        // empty.
                        CurlvertCode = CurrCulvert.CulvertCode.ToString();
                        //Shape and Geometry
                        switch (CurrCulvert.ShapeType)
                        {
                            case CULVERT_SHAPE_TYPE.ARCH:
                                ShapeType = "ARCH";
                                Geom1 = (CurrCulvert.ShapeProps as Arch).Height.ToString();
                                Geom2 = (CurrCulvert.ShapeProps as Arch).MaxWidth.ToString();
                                break;
                            // PIPE_ARCH reads the same Arch properties as ARCH and differs only in
                            // its keyword, so a culvert of this shape must hold an Arch in
                            // ShapeProps.
                            case CULVERT_SHAPE_TYPE.PIPE_ARCH:
                                ShapeType = "PIPE_ARCH";
                                Geom1 = (CurrCulvert.ShapeProps as Arch).Height.ToString();
                                Geom2 = (CurrCulvert.ShapeProps as Arch).MaxWidth.ToString();
                                break;
                            // A box culvert uses the RECT_CLOSED keyword and reads its props as
                            // Rectangular.
                            case CULVERT_SHAPE_TYPE.BOX:
                                ShapeType = "RECT_CLOSED";
                                Geom1 = (CurrCulvert.ShapeProps as Rectangular).Height.ToString();
                                Geom2 = (CurrCulvert.ShapeProps as Rectangular).Width.ToString();
                                break;
                            case CULVERT_SHAPE_TYPE.CIRCULAR:
                                ShapeType = "CIRCULAR";
                                Geom1 = (CurrCulvert.ShapeProps as Circular).Diameter.ToString();
                                break;
                            case CULVERT_SHAPE_TYPE.HORIZONTAL_ELLIPSE:
                                ShapeType = "HORIZ_ELLIPSE";
                                Geom1 = (CurrCulvert.ShapeProps as HorizontalEllipse).Height.ToString();
                                Geom2 = (CurrCulvert.ShapeProps as HorizontalEllipse).MaxWidth.ToString();
                                break;
                            case CULVERT_SHAPE_TYPE.VERTICAL_ELLIPSE:
                                ShapeType = "VERT_ELLIPSE";
                                Geom1 = (CurrCulvert.ShapeProps as VerticalEllipse).Height.ToString();
                                Geom2 = (CurrCulvert.ShapeProps as VerticalEllipse).Width.ToString();
                                break;
                            default:
                                ShapeType = "CIRCULAR";
                                break;
                        }
                        break;
                    }
                // A direct link gets the DUMMY keyword, no barrel count and "1" in all four
                // geometry slots.
                case CONVEYANCE_TYPE.DIRECT:
                    {
                        ShapeType = "DUMMY";
                        break;
                    }
                // An unrecognised conveyance type falls back to CIRCULAR, with every geometry slot
                // at "1" and empty barrel and culvert fields.
                default:
                    {
                        ShapeType = "CIRCULAR";
                        break;
                    }
            }
        }

        #endregion --. LINKS .--

        #region --. CONTROL NODES .--

        /// <summary>
        /// Works like the link helper, but for orifices and weirs. Only the cases listed set Type.
        /// Any other control node type, orifice shape or weir type leaves Type empty and all four
        /// geometry slots at "1", so callers get an empty keyword, not a default shape.
        /// </summary>
        private void GetControlNodeProps(SSADocument CurrDoc, ControlNode CurControlNode, out string Type, out string Geom1, out string Geom2, out string Geom3, out string Geom4)
        {
            Type = string.Empty; Geom1 = "1"; Geom2 = "1"; Geom3 = "1"; Geom4 = "1";
            switch (CurControlNode.ControlNodeType)
            {
                case CONTROL_NODE_TYPE.ORIFICE:
                    {
                        // CurControlNode must be an Orifice when its type says ORIFICE; otherwise
                        // the cast yields null and reading ShapeType throws.
                        Orifice CorifceObj = CurControlNode as Orifice;
                        switch (CorifceObj.ShapeType)
                        {
                            case ORIFICE_SHAPE_TYPE.CIRCULAR:
                                Type = "CIRCULAR";
                                Geom1 = (CorifceObj.ShapeProperties as Circular).Diameter.ToString();
                                break;
                            case ORIFICE_SHAPE_TYPE.RECTANGULAR:
                                Type = "RECT_CLOSED";
                                Geom1 = (CorifceObj.ShapeProperties as Rectangular).Height.ToString();
                                Geom2 = (CorifceObj.ShapeProperties as Rectangular).Width.ToString();
                                break;
                        }

                        break;
                    }
                case CONTROL_NODE_TYPE.WEIR:
                    {
                        Weir CwierObj = CurControlNode as Weir;
                        switch (CwierObj.Type)
                        {
                            // All three of these weir types share the RECT_OPEN keyword and read
                            // their props as Rectangular, so they differ only elsewhere in the
                            // output, not in these geometry fields.
                            case WEIR_TYPE.RECTANGULAR:
                            case WEIR_TYPE.SIDE_FLOW:
                            case WEIR_TYPE.TRANSVERSE:
                                Type = "RECT_OPEN";
                                Geom1 = (CwierObj.ShapeProps as Rectangular).Height.ToString();
                                Geom2 = (CwierObj.ShapeProps as Rectangular).Width.ToString();
                                break;
                            case WEIR_TYPE.TRAPEZOIDAL:
                                Type = "TRAPEZOIDAL";
                                Geom1 = (CwierObj.ShapeProps as Trapezodial).Height.ToString();
                                Geom2 = (CwierObj.ShapeProps as Trapezodial).BottomWidth.ToString();
                                Geom3 = (CwierObj.ShapeProps as Trapezodial).LeftSideSlope.ToString();
                                Geom4 = (CwierObj.ShapeProps as Trapezodial).RightSideSlope.ToString();
                                break;
                            // A V-notch weir is written as TRIANGULAR, with height and top width
                            // taken from a Triangular shape object.
                            case WEIR_TYPE.V_NOTCH:
                                Type = "TRIANGULAR";
                                Geom1 = (CwierObj.ShapeProps as Triangular).Height.ToString();
                                Geom2 = (CwierObj.ShapeProps as Triangular).TopWidth.ToString();
                                break;
                        }
                        break;
                    }
            }
        }

        #endregion --. CONTROL NODES .--

        #region --. POLYGONS .--

        /// <summary>
        /// Writes one row per area vertex, with the area's label, X and Y. The label is repeated on
        /// every row of that area, and vertex order is kept. Areas that are null, or have a null
        /// vertex list, are skipped. An area with an empty list adds no rows.
        /// </summary>
        private void WritePolygons(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string DashText = ";;";
            StringBuilder PolygonData;
            String Description = String.Empty;

            // The two header sets differ only in their column names, and both are laid out with
            // FmtStr as three left-aligned columns 16 characters wide.
            string[] SRH_Header = { ";;Subbasin", "X-Coord", "Y-Coord" };
            string[] Input_DetailHeader = { ";;Res_Subbasin", "Res_X-Coord", "Res_Y-Coord" };

            int j = 0;
            string FmtStr = "{0, -16} {1,-16} {2,-16}";

            try //Catch block is not required as caller will catch.
            {
                PolygonData = new StringBuilder();
                // The section name here is a literal string, while the other writers take theirs
                // from INP_SECTIONS. The description is empty.
                WriteSectionTag("Polygons", InpStreamWriter, Description);
                // Only DEFAULT and INPUT_DETAIL add a header row. In any other mode the builder is
                // still empty when the dash line is sized.
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        PolygonData.AppendFormat(FmtStr, SRH_Header);
                        PolygonData.AppendLine();
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        PolygonData.AppendFormat(FmtStr, Input_DetailHeader);
                        PolygonData.AppendLine();
                        break;
                }

                // The dash line is half the length of the header row including its line break. The
                // header pads to 16+1+16+1+16 = 50 characters; with a two-character line break
                // that makes 52, so the width is 26: ";;" plus 24 dashes. With no header the
                // length is 0, and PadRight leaves ";;" unchanged.
                DashText = DashText.PadRight(PolygonData.Length / 2, '-');
                PolygonData.Append(DashText);
                PolygonData.AppendLine();
                foreach (Area CurArea in CurrDoc.Areas)
                {
                    if (CurArea != null && CurArea.ListVertices != null)
                    {
                        // j is reset for each area, so every area's vertices are indexed from
                        // zero.
                        j = 0;
                        for (; j < CurArea.ListVertices.Count; ++j)
                        {
                            // The two leading spaces shift the data rows right of the header
                            // columns, which start with ";;".
                            PolygonData.AppendFormat("  {0,-16}", CurArea.Label);
                            PolygonData.AppendFormat(" {0,-16}", CurArea.ListVertices[j].XCoor);
                            PolygonData.AppendFormat(" {0,-16}", CurArea.ListVertices[j].YCoor);
                            PolygonData.AppendLine();
                        }
                    }
                }
                // The whole section goes out in one write after it has been fully built. The blank
                // line that follows separates it from the next section.
                InpStreamWriter.WriteLine(PolygonData);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                // Rethrowing with a bare throw keeps the original stack trace for the caller that
                // handles the error.
                throw;
            }
        }

        #endregion

        #region -- BACK DROP --

        /// <summary>
        /// Writes a FILE line with the document's backdrop path, then a DIMENSIONS line. The path
        /// is wrapped in double quotes so that a path containing spaces stays one value. The
        /// dimensions are a fixed string, not derived from the document.
        /// </summary>
        private void WriteBackDrop(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            // The first column is padded to 15 characters. A width of 1 on the value has no effect
            // on any non-empty value.
            string FmtStr = " {0,-15} {1,1}";
            StringBuilder BackDropData;
            String Description = String.Empty;
            String DimensionData = "0.000      0.000       10000.000       10000.000";

            try //Catch block is not required as caller will catch.
            {
                BackDropData = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.BACKDROP.ToString(), InpStreamWriter, Description);

                BackDropData.AppendFormat(FmtStr, INP_BACKDROP_PROP.FILE.ToString(), "\"" + CurrDoc.BackDropFile + "\"");
                BackDropData.AppendLine();
                // No AppendLine follows this last entry, because the WriteLine below ends the
                // line.
                BackDropData.AppendFormat(FmtStr, INP_BACKDROP_PROP.DIMENSIONS.ToString(), DimensionData);
                InpStreamWriter.WriteLine(BackDropData);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region -- REPORT --

        /// <summary>
        /// Writes two report switches, INPUT and CONTROLS. Each is YES or NO according to the
        /// matching boolean in the project options.
        /// </summary>
        private void WriteReport(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string FmtStr = " {0,-10} {1,1}";
            String Description = String.Empty;
            try //Catch block is not required as caller will catch.
            {
                StringBuilder ReportData = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.REPORT.ToString(), InpStreamWriter, Description);
                // IsIncInputInOutputInOutRep controls the INPUT flag and
                // IsIncControlActionInOutRep controls the CONTROLS flag. True is written as YES
                // and false as NO.
                ReportData.AppendFormat(FmtStr, INP_OPTION_TAGS.INPUT.ToString(), CurrDoc.ProjectOptions.IsIncInputInOutputInOutRep ? "YES" : "NO");
                ReportData.AppendLine();
                ReportData.AppendFormat(FmtStr, INP_OPTION_TAGS.CONTROLS.ToString(), CurrDoc.ProjectOptions.IsIncControlActionInOutRep ? "YES" : "NO");
                ReportData.AppendLine();
                InpStreamWriter.WriteLine(ReportData);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region -- TEMP PATH --

        /// <summary>
        /// Writes the document's temporary path as a TEMPDIR entry. It opens its own OPTIONS
        /// section tag, so this produces a separate OPTIONS block holding only that one line, not
        /// an entry added to an existing block.
        /// </summary>
        private void WriteTempPath(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string FmtStr = " {0,-10} {1,1}";
            String Description = String.Empty;
            try //Catch block is not required as caller will catch.
            {
                StringBuilder ReportData = new StringBuilder();
                WriteSectionTag(INP_SECTIONS.OPTIONS.ToString(), InpStreamWriter, Description);
                // DocTempPath is written unquoted, as it stands. A null path formats as an empty
                // value.
                ReportData.AppendFormat(FmtStr, INP_OPTION_TAGS.TEMPDIR.ToString(), CurrDoc.DocTempPath);
                ReportData.AppendLine();
                InpStreamWriter.WriteLine(ReportData);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
