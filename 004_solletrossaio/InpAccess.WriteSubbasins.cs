/*
 * Writes the subbasin-related sections of an INP text file: SUBCATCHMENTS, SUBAREAS, INFILTRATION
 * and GROUNDWATER, one per method, each reading the subbasins in CurrDoc.Areas. Every method
 * writes its section tag through WriteSectionTag, then builds ';;' column-header lines whose
 * wording depends on the class field m_WritingMode, and adds a dashed ';;' separator. It then
 * appends one fixed-width row per subbasin and writes the whole StringBuilder to the stream in one
 * call. Rain gages, nodes, snow packs and aquifers are stored by handle and turned into labels
 * with GetLabelDef on the matching document collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.SOLLETRO.SSA.IO
{
    using ElementUtils;
    using Autodesk.SOLLETRO.Utils;
    using ICSharpCode.SharpZipLib.Zip;

    public partial class InpAccess
    {
        /// <summary>
        /// Write Subbasins
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="InpStreamWriter"></param>
        private void WriteSubbasin(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            // The section tag is written with this empty description.
            string _SectionDescription = string.Empty;

            // Starts as the two-character comment marker and is later padded with dashes to the
            // header width, so the separator line is itself an INP comment line.
            string _SubbasinSeparator = ";;";

            // Created only when there are subbasins; otherwise it stays null and nothing is
            // written.
            StringBuilder _SubbasinBuilder = null;

            // The widths add up to 52+8+17+8+8+4 = 97 characters plus five separating spaces, 102
            // in all. That matches the full format below (18+16+16+5×8+4 plus eight spaces), so
            // both header lines line up when the names fit their columns.
            string _PartialSubbasinFormat = "{0, -52} {1, -8} {2, -17} {3, -8} {4, -8} {5, -4}";

            // The first width, 18, matches a data row's two leading spaces plus its 16-wide label.
            // The raingage and outlet columns are 16 wide both here and in each row.
            string _FullSubbasinFormat = "{0, -18} {1, -16} {2, -16} {3, -8} {4, -8} {5, -8} {6, -8} {7, -8} {8, -4}";

            // A string array converts to the object[] that AppendFormat takes as its argument
            // list, so each element fills the placeholder at its index. The first entry of the top
            // line only supplies the ';;' marker.
            string[] _PartialSubcatchmentData = { ";;" /*empty*/, "Total", "Pcnt.", "Pcnt.", "Curb", "Snow" };
            string[] _FullSubcatchmentData = { ";;Name", "Raingage", "Outlet", "Area", "Imperv", "Width", "Slope", "Length", "Pack" };

            // INPUT_DETAIL mode uses these Res_ variants. Some are longer than their column, for
            // example 'Res_Total' is 9 characters in an 8-wide field, and composite formatting
            // pads but never truncates, so such lines come out wider.
            string[] _ResPartialSubcatchmentData = { ";;" /*empty*/, "Res_Total", "Res_Pcnt.", "Res_Pcnt.", "Res_Curb", "Res_Snow" };
            string[] _ResFullSubcatchmentData = { ";;Res_Name", "Res_Raingage", "Res_Outlet", "Res_Area", "Res_Imperv", "Res_Width", "Res_Slope", "Res_Length", "Res_Pack" };

            try
            {
                // The whole section, tag included, is skipped when Areas is null or empty; the
                // other writers in this class have no such guard.
                if (CurrDoc.Areas != null && CurrDoc.Areas.Count() > 0)
                {
                    _SubbasinBuilder = new StringBuilder();

                    WriteSectionTag(INP.INP_SECTIONS.SUBCATCHMENTS.ToString(), InpStreamWriter, _SectionDescription);

                    // If m_WritingMode matches neither case, no header text is produced. The
                    // builder then holds only a line break, and the separator stays ';;' because
                    // PadRight never shortens a string.
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            _SubbasinBuilder.AppendFormat(_PartialSubbasinFormat, _PartialSubcatchmentData);
                            _SubbasinBuilder.AppendLine();
                            _SubbasinBuilder.AppendFormat(_FullSubbasinFormat, _FullSubcatchmentData);
                            break;

                        case INP.WRITING_MODE.INPUT_DETAIL:
                            _SubbasinBuilder.AppendFormat(_PartialSubbasinFormat, _ResPartialSubcatchmentData);
                            _SubbasinBuilder.AppendLine();
                            _SubbasinBuilder.AppendFormat(_FullSubbasinFormat, _ResFullSubcatchmentData);
                            break;
                    }

                    _SubbasinBuilder.AppendLine();

                    // The builder now holds two header lines and their line breaks, so half its
                    // length is about one line's width. With 102-character lines and two-character
                    // line breaks, (102+2)×2 = 208, and 208/2 gives a 104-character separator.
                    _SubbasinSeparator = _SubbasinSeparator.PadRight(_SubbasinBuilder.Length / 2, '-');

                    _SubbasinBuilder.Append(_SubbasinSeparator);

                    _SubbasinBuilder.AppendLine();

                    foreach (Data.Hydrology.Subbasin currSubbasin in CurrDoc.Areas)
                    {
                        // Description must not be null here, since its Length is read directly; an
                        // empty description adds no comment line.
                        if (currSubbasin.Description.Length > 0)
                        {
                            // Prefixing ';' and inserting ';' after each line feed turns every
                            // description line into an INP comment. For example, 'North lot\nphase
                            // 2' becomes ';North lot' and ';phase 2' on separate lines.
                            _SubbasinBuilder.Append(";" + currSubbasin.Description.Replace("\n", "\n;"));

                            _SubbasinBuilder.AppendLine();
                        }

                        // Two leading spaces plus a 16-wide label fill the same 18 characters as
                        // the header's first column.
                        _SubbasinBuilder.AppendFormat("  {0, -16}", currSubbasin.Label);

                        // A handle of zero or less means no rain gage is assigned, so '*' is
                        // written. Otherwise GetLabelDef looks the handle up in RainGages, with
                        // '*' as its fallback.
                        if (currSubbasin.RainGageHandle > 0)
                        {
                            _SubbasinBuilder.AppendFormat(" {0, -16}", CurrDoc.RainGages.Cast<Autodesk.SOLLETRO.Data.SOLLETROObject>().GetLabelDef(currSubbasin.RainGageHandle, "*"));
                        }
                        else
                        {
                            _SubbasinBuilder.AppendFormat(" {0, -16}", "*");
                        }

                        // The outlet label is looked up only if GetNode finds a node with that
                        // entity handle; otherwise '*' keeps a value in the outlet column.
                        if (CurrDoc.GetNode(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_ENTITY_HANDLE, currSubbasin.OutletHandle) != null)
                        {
                            _SubbasinBuilder.AppendFormat(" {0, -16}", CurrDoc.Nodes.Cast<Autodesk.SOLLETRO.Data.SOLLETROObject>().GetLabelDef(currSubbasin.OutletHandle, "*"));
                        }
                        else
                        {
                            _SubbasinBuilder.AppendFormat(" {0, -16}", "*");
                        }

                        _SubbasinBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.AreaMeasured));

                        var _IA = (((Data.Hydrology.Subbasin)(currSubbasin)).SubArea).ImperviousArea;

                        if (_IA.GetHashCode() != -1)
                        {
                            _SubbasinBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.SubArea.ImperviousArea.PercentImpArea));
                        }

                        // Equivalent width, average slope and curb-gutter length follow in the
                        // order of the Width, Slope and Length header columns.
                        _SubbasinBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.SubArea.EquivalentWidth));
                        _SubbasinBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.SubArea.AverageSlope));
                        _SubbasinBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.Epaswmm.CurbGutterLength));

                        // The snow-pack name is the optional last field. It is written only for a
                        // positive handle and falls back to an empty string if no label is found,
                        // so rows without a snow pack end after the curb length.
                        if (currSubbasin.Epaswmm.SnowPackHandle > 0)
                        {
                            _SubbasinBuilder.AppendFormat(" {0, 1}", CurrDoc.SnowPacks.Cast<Autodesk.SOLLETRO.Data.SOLLETROObject>().GetLabelDef(currSubbasin.Epaswmm.SnowPackHandle, string.Empty));
                        }

                        _SubbasinBuilder.AppendLine();
                    }

                    // Nothing reaches the stream until every row is built. The builder already
                    // ends with a line break, so this WriteLine and the next one leave blank lines
                    // before the following section.
                    InpStreamWriter.WriteLine(_SubbasinBuilder);

                    InpStreamWriter.WriteLine(string.Empty);
                }
            }
            catch
            {
                // The bare throw rethrows with the original stack trace. The section tag was
                // already written, so a failure while building rows leaves the tag in the stream
                // without its rows.
                throw;
            }
        }
        
        /// <summary>
        /// Write Subareas
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="InpStreamWriter"></param>
        private void WriteSubarea(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            // Holds the current item after the 'as' cast inside the loop.
            Data.Hydrology.Subbasin _currSubbasin = null;

            string _SectionDescription = string.Empty;

            string _SubareaSeparator = ";;";

            StringBuilder _SubareaBuilder = null;

            // Seven 10-wide columns after an 18-wide first one give 88 characters plus seven
            // spaces, 95 per header line. Data rows reproduce these widths with '  {0, -16}' and '
            // {0, -10}'.
            string _SubareaFormat = "{0, -18} {1, -10} {2, -10} {3, -10} {4, -10} {5, -10} {6, -10} {7, -10}";

            string[] _PartialSubareaData = {";;Subcatchment", "N-Imperv", "N-Perv", "S-Imperv", "S-Perv", "PctZero", "RouteTo", "PctRouted"};
            string[] _FullSubareaData = { ";;Res_Subcatchment", "Res_N-Imperv", "Res_N-Perv", "Res_S-Imperv", "Res_S-Perv", "Res_PctZero", "Res_RouteTo", "Res_PctRouted" };

            try
            {
                // Areas is not checked here, unlike in WriteSubbasin. The tag and header are
                // written even for an empty collection, and a null Areas makes the foreach throw.
                _SubareaBuilder = new StringBuilder();

                WriteSectionTag(INP.INP_SECTIONS.SUBAREAS.ToString(), InpStreamWriter, _SectionDescription);

                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        _SubareaBuilder.AppendFormat(_SubareaFormat, _PartialSubareaData);
                        break;

                    case INP.WRITING_MODE.INPUT_DETAIL:
                        _SubareaBuilder.AppendFormat(_SubareaFormat, _FullSubareaData);
                        break;
                }

                _SubareaBuilder.AppendLine();

                // Only one header line precedes this, so the full builder length is used: 95
                // characters plus the line break, for example 97 with a two-character break.
                _SubareaSeparator = _SubareaSeparator.PadRight(_SubareaBuilder.Length, '-');

                _SubareaBuilder.Append(_SubareaSeparator); 
                
                _SubareaBuilder.AppendLine();

                foreach (Data.Hydrology.Subbasin currSubbasin in CurrDoc.Areas)
                {
                    _currSubbasin = currSubbasin as Data.Hydrology.Subbasin;

                    if (_currSubbasin.SubArea.GetHashCode() != 0)
                    {
                        #region write data
                        _SubareaBuilder.AppendFormat("  {0, -16}", _currSubbasin.Label);       

                        // The first five values come from the impervious and pervious parts of
                        // SubArea in header order: both Manning's n values, both depression
                        // depths, then the impervious NoDepression value under PctZero.
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.SubArea.ImperviousArea.ManningsRoughness));
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.SubArea.PerviousArea.ManningsRoughness));
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.SubArea.ImperviousArea.DepressionDepth));
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.SubArea.PerviousArea.DepressionDepth));
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.SubArea.ImperviousArea.NoDepression));


                        // The routing value is compared with enum names as strings and mapped to
                        // the INP routing keyword. Direct to outlet writes OUTLET, pervious to
                        // impervious writes IMPERVIOUS, and impervious to pervious writes
                        // PERVIOUS. Any other value adds no RouteTo field.
                        if (Convert.ToString(_currSubbasin.Epaswmm.InternalRouting) == Data.INTERNAL_ROUTING.DIRECT_TO_OUTLET.ToString())
                        {
                            _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(INP.INP_INTERNAL_ROUTING.OUTLET));
                        }
                        else if (Convert.ToString(_currSubbasin.Epaswmm.InternalRouting) == Data.INTERNAL_ROUTING.PERVIOUS_TO_IMPERVIOUS.ToString())
                        {
                            _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(INP.INP_INTERNAL_ROUTING.IMPERVIOUS));
                        }
                        else if (Convert.ToString(_currSubbasin.Epaswmm.InternalRouting) == Data.INTERNAL_ROUTING.IMPERVIOUS_TO_PERVIOUS.ToString())
                        {
                            _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(INP.INP_INTERNAL_ROUTING.PERVIOUS));
                        }
                         
                        // RoutedRunoff fills the PctRouted column.
                        _SubareaBuilder.AppendFormat(" {0, -10}", Convert.ToString(_currSubbasin.Epaswmm.RoutedRunoff));

                        _SubareaBuilder.AppendLine();
                        #endregion
                    }
                }

                InpStreamWriter.WriteLine(_SubareaBuilder);

                InpStreamWriter.WriteLine(string.Empty);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Write Infiltrations
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="InpStreamWriter"></param>
        private void WriteInfiltration(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string _SectionDescription = string.Empty;

            string _InfiltrationSeparator = ";;";

            StringBuilder _InfiltrationBuilder = null;

            // Horton takes six columns, while Green-Ampt and Curve Number share an identical
            // four-column format.
            string _FullHortonInfiltrationFormat = "{0, -18} {1, -10} {2, -10} {3, -8} {4, -10} {5, -10}";

            string _PartialGreenAmptInfiltrationFormat = "{0, -18} {1, -10} {2, -10} {3, -8}";

            string _PartialCurveNumberInfiltrationFormat = "{0, -18} {1, -10} {2, -10} {3, -8}";

            string[] _PartialHortonInfiltrationData = { ";;Subcatchment", "MaxRate", "MinRate", "Decay", "DryTime", "MaxInfil" };

            string[] _FullHortonInfiltrationData = { ";;","Res_Subcatchment", "Res_MaxRate", "Res_MinRate", "Res_Decay", "Res_DryTime", "Res_MaxInfil" };

            string[] _PartialGreenAmptInfiltrationData = { ";;Subcatchment", "Suction", "HydCon", "IMDmax" };

            string[] _FullGreenAmptInfiltrationData = { ";;", "Res_Subcatchment", "Res_Suction", "Res_HydCon", "Res_IMDmax" };

            string[] _PartialCurveNumberInfiltrationData = { ";;Subcatchment", "CurveNum", "HydCon", "DryTime" };

            string[] _FullCurveNumberInfiltrationData = { ";;", "Res_Subcatchment", "Res_CurveNum", "Res_HydCon", "Res_DryTime" };

            try
            {
                _InfiltrationBuilder = new StringBuilder();

                WriteSectionTag(INP.INP_SECTIONS.INFILTRATION.ToString(), InpStreamWriter, _SectionDescription);

                // The header wording depends on both the writing mode and
                // CurrDoc.ProjectOptions.InfiltrationMethod. Any method other than Horton or
                // Green-Ampt is treated as Curve Number, both here and in the rows.
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.HORTON)
                        {                      
                            _InfiltrationBuilder.AppendFormat(_FullHortonInfiltrationFormat, _PartialHortonInfiltrationData);
                        }
                        else if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.GREEN_AMPT)
                        {
                            _InfiltrationBuilder.AppendFormat(_PartialGreenAmptInfiltrationFormat, _PartialGreenAmptInfiltrationData);                            
                        }
                        else
                        {
                            _InfiltrationBuilder.AppendFormat(_PartialCurveNumberInfiltrationFormat, _PartialCurveNumberInfiltrationData);
                        }

                        _InfiltrationBuilder.AppendLine();

                        break;

                    case INP.WRITING_MODE.INPUT_DETAIL:
                        if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.HORTON)
                        {
                            _InfiltrationBuilder.AppendFormat(_FullHortonInfiltrationFormat, _FullHortonInfiltrationData);
                        }
                        else if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.GREEN_AMPT)
                        {
                            _InfiltrationBuilder.AppendFormat(_PartialGreenAmptInfiltrationFormat, _FullGreenAmptInfiltrationData);
                        }
                        else
                        {
                            _InfiltrationBuilder.AppendFormat(_PartialCurveNumberInfiltrationFormat, _FullCurveNumberInfiltrationData);
                        }

                        _InfiltrationBuilder.AppendLine();

                        break;
                }

                // As in WriteSubarea, one header line precedes this, so the separator matches that
                // line's width plus the line-break length.
                _InfiltrationSeparator = _InfiltrationSeparator.PadRight(_InfiltrationBuilder.Length, '-');

                _InfiltrationBuilder.Append(_InfiltrationSeparator);

                _InfiltrationBuilder.AppendLine();

                foreach (Data.Hydrology.Subbasin currSubbasin in CurrDoc.Areas)
                {
                    // The infiltration data for all three methods hangs off the same object. For
                    // each subbasin, only the branch matching the project-wide method is read.
                    Data.Hydrology.INFILTRATION _currInfiltration = currSubbasin.Epaswmm.Infiltration;

                    if (_currInfiltration.GetHashCode() != 0)
                    {
                        #region write data

                        _InfiltrationBuilder.AppendFormat("  {0, -16}", currSubbasin.Label);

                        // The method is read from the project options for each row, so every row
                        // uses the same method as the header written above.
                        if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.HORTON)
                        {
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.Horton.MaxInfilRate));
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.Horton.MinInfilRate));
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.Horton.DecayConstant));
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.Horton.DryingTime));

                            // With the Eagleson time-of-concentration method, the last Horton
                            // column carries the Eagleson hydraulic radius instead of the Horton
                            // maximum volume.
                            if (CurrDoc.ProjectOptions.TimeofConc == Data.TOC_METHOD.EAGLESON)
                            {
                                _InfiltrationBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.Eagleson.HydraulicRadius));
                            }
                            else
                            {
                                _InfiltrationBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.Horton.MaxVolume));
                            }
                        }
                        else if (CurrDoc.ProjectOptions.InfiltrationMethod == Data.EPA_INFILTRATION_METHODS.GREEN_AMPT)
                        {
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.GreenAmpt.SuctionHead));
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.GreenAmpt.Conductivity));

                            _InfiltrationBuilder.AppendFormat(" {0, -8}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.GreenAmpt.InitialDeficit));
                        }
                        else
                        {
                            // The weighted curve number is turned into text and passed through
                            // IfZeroDef with 72.0 before being written.
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.SubArea.WhtCurveNumber.ToString().IfZeroDef(72.0)));  
                            _InfiltrationBuilder.AppendFormat(" {0, -10}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.SCSCurveNumber.Conductivity));  

                            _InfiltrationBuilder.AppendFormat(" {0, -18}", Convert.ToString(currSubbasin.Epaswmm.Infiltration.SCSCurveNumber.DryingTime));
                        }

                        _InfiltrationBuilder.AppendLine();
                        #endregion
                    }
                }

                // As in the other writers, the builder already ends with a line break, so these
                // two writes leave blank lines after the section.
                InpStreamWriter.WriteLine(_InfiltrationBuilder);

                InpStreamWriter.WriteLine(string.Empty);
            }
            catch
            {
                // Rethrows unchanged, leaving the already written section tag in the stream.
                throw;
            }
        }

        /// <summary>
        /// Write Groundwater
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="InpStreamWriter"></param>
        private void WriteGroundwater(Data.SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string _SectionDescription = string.Empty;

            string _GroundwaterSeparator = ";;";

            StringBuilder _GroundwaterBuilder = null;

            // The top line's widths, 52+41+5 plus two spaces, total 100 characters. That equals
            // the full line's 18+16+16+6×6+5 plus nine spaces, so the two header lines line up.
            string _PartialGrndwatFormat = "{0, -52} {1, -41} {2, -5}";
            string _FullGrndwatFormat = "{0, -18} {1, -16} {2, -16} {3, -6} {4, -6} {5, -6} {6, -6} {7, -6} {8, -6} {9, -5}";

            // The first entry only supplies the ';;' marker. The two 'Surf' labels start at
            // columns 53 and 95, directly above 'Elev.' and 'Depth' in the line below.
            string[] _PartialGrndwatData = {";;", "Surf", "Surf"};
            string[] _FullGrndwatData = { ";;Subcatchment", "Aquifer", "Node", "Elev.", "A1", "B1", "A2", "B2", "A3", "Depth" };

            string[] _ResPartialGrndwatData = { ";;", "Res_Surf", "Res_Surf" };
            string[] _ResFullGrndwatData = { ";;Res_Subcatchment", "Res_Aquifer", "Res_Node", "Res_Elev.", "Res_A1", "Res_B1", "Res_A2", "Res_B2", "Res_A3", "Res_Depth" };

            try
            {
                _GroundwaterBuilder = new StringBuilder();

                WriteSectionTag(INP.INP_SECTIONS.GROUNDWATER.ToString(), InpStreamWriter, _SectionDescription);

                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        _GroundwaterBuilder.AppendFormat(_PartialGrndwatFormat, _PartialGrndwatData);
                        _GroundwaterBuilder.AppendLine();
                        _GroundwaterBuilder.AppendFormat(_FullGrndwatFormat, _FullGrndwatData);
                        break;

                    case INP.WRITING_MODE.INPUT_DETAIL:
                        _GroundwaterBuilder.AppendFormat(_PartialGrndwatFormat, _ResPartialGrndwatData);
                        _GroundwaterBuilder.AppendLine();
                        _GroundwaterBuilder.AppendFormat(_FullGrndwatFormat, _ResFullGrndwatData);
                        break;
                }

                _GroundwaterBuilder.AppendLine();

                // Two header lines precede this, so halving the length gives about one line. With
                // two-character line breaks, (100+2)×2 = 204, and 204/2 gives a 102-character
                // separator.
                _GroundwaterSeparator = _GroundwaterSeparator.PadRight(_GroundwaterBuilder.Length / 2, '-');

                _GroundwaterBuilder.Append(_GroundwaterSeparator);
                
                _GroundwaterBuilder.AppendLine();

                // As in WriteSubarea, Areas must be non-null; an empty collection yields a tag and
                // header with no rows.
                foreach (Data.Hydrology.Subbasin currSubbasin in CurrDoc.Areas)
                {
                    Data.Hydrology.EPA_SWMM.GRDWATER_AQUIFER_ASSIGNMENT _currGroundwater = currSubbasin.Epaswmm.GrdwaterAquiferAssignment;

                    if (_currGroundwater.GetHashCode() != 0)
                    {
                        #region write data

                        // Subbasins without an aquifer, that is a handle of zero or less, are
                        // skipped by continue before any text is appended, so no partial row is
                        // left. The label and aquifer name are written together only when an
                        // aquifer is assigned.
                        if (currSubbasin.Epaswmm.GrdwaterAquiferAssignment.AquiferHandle > 0)
                        {
                            _GroundwaterBuilder.AppendFormat("  {0, -16}", currSubbasin.Label);
                            _GroundwaterBuilder.AppendFormat(" {0, -16}", CurrDoc.Aquifers.Cast<Autodesk.SOLLETRO.Data.SOLLETROObject>().GetLabelDef(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.AquiferHandle, string.Empty));
                        }
                        else
                        {
                            continue;
                        }

                        // A missing receiving node writes '*' so the numeric columns keep their
                        // positions.
                        if (currSubbasin.Epaswmm.GrdwaterAquiferAssignment.ReceivingNodeHandle > 0)
                        {
                            _GroundwaterBuilder.AppendFormat(" {0, -16}", CurrDoc.Nodes.Cast<Autodesk.SOLLETRO.Data.SOLLETROObject>().GetLabelDef(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.ReceivingNodeHandle, string.Empty));
                        }
                        else
                        {
                            _GroundwaterBuilder.AppendFormat(" {0, -16}", "*");
                        }

                        // Each numeric value is padded to six characters like the header's narrow
                        // columns; a longer value widens its field instead of being cut.
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.SurfaceElevation));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.GrdwaterFlowCoeff));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.GrdwaterFlowExp));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.SurwaterFlowCoeff));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.SurwaterFlowExp));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.SurGrdInteractionCoeff));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.FixedWaterDepth));
                        _GroundwaterBuilder.AppendFormat(" {0, -6}", Convert.ToString(currSubbasin.Epaswmm.GrdwaterAquiferAssignment.ThresholdElevation));

                        _GroundwaterBuilder.AppendLine();
                        #endregion
                    }
                }

                // The section is written in one call, only after all rows are built.
                InpStreamWriter.WriteLine(_GroundwaterBuilder);

                InpStreamWriter.WriteLine(string.Empty);
            }
            catch
            {
                // Rethrows unchanged, leaving the already written section tag in the stream.
                throw;
            }
        }
    }
}
