/*
 * Converts already-split INP section lines into document entities. Land-use lines become
 * PollutantLandType objects. Each buildup line becomes a pollutant definition attached to its land
 * use, with washoff values taken from the WASHOFF line whose first two fields match. Outfall and
 * divider lines become nodes. Every line is split on spaces and its fields are read by enum-valued
 * indexes, so land uses, pollutants, curves, time series and links must already be in the document
 * for their label lookups to resolve. Every method rethrows whatever it catches.
 */
using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Others;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Quality;
using Autodesk.SOLLETRO.Utils;
using System.Xml.Serialization;
using Autodesk.SOLLETRO.SSA.IO.INP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        #region Import Water Quality
        /// <summary>
        /// Builds one pollutant definition per non-blank buildup line and appends it to the land
        /// use named on that line. Land uses must be imported first: a land-use label with no match
        /// leaves PolltLandType null, and the Add at the end of the loop then throws. The matching
        /// washoff line is looked up in m_INPData by comparing the first two tokens of each WASHOFF
        /// line with the first two tokens of this line. First() throws InvalidOperationException
        /// when no WASHOFF line matches, so every buildup line needs a washoff counterpart.
        /// </summary>
        private void ImportBuildup(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            PollutantLandType PolltLandType = null;
            string[] strSplitChar = new string[] { " " };
            string[] strElements = null;
            string CurrentLine = string.Empty;
            string NextLine = string.Empty;
            int intValue = 0;
            int i = 0;

            try
            {
                foreach (SECTION_PARAMETERS current in ListData)
                {
                    // RemoveEmptyEntries collapses runs of spaces, so column alignment in the file
                    // does not shift the field indexes.
                    strElements = current.Line.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);

                    if (strElements.Length > 0)
                    {
                        NextLine = Convert.ToString(strElements[(int)INP_BUILDUP_PROPERTIES.POLLUTANT_LANDTYPE]);
                        // The lookup is by label, so two land uses sharing a label resolve to
                        // whichever one GetPollutantLandType returns.
                        PolltLandType = CurrDoc.PollutantLandTypes.GetPollutantLandType(POLLUTANTLAND_TYPE_SEARCH_ON.ON_LABEL, NextLine);

                        BUILDUP_DATA structBuildupData = new BUILDUP_DATA();
                        POLLUTANT_DEFINATION structPollutantData = new POLLUTANT_DEFINATION();
                        CurrentLine = Convert.ToString(strElements[(int)INP_BUILDUP_PROPERTIES.POLLUTANT_LABEL]);

                        // When the pollutant is not found, the handle is left at its default here,
                        // but ImportWashoff sets it again from the washoff line's own pollutant
                        // label.
                        if (CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, CurrentLine) != null)
                        {
                            structPollutantData.PollutantHandle = CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, CurrentLine).EntityHandle;
                        }

                        // Mapping is in two steps: the uppercased token is parsed as an
                        // INP_BUILDUP_FUNCTION_TYPE name, and that member's numeric value is then
                        // parsed into BUILDUP_FUNCTION_TYPE. The two enums must therefore agree by
                        // number, not by name. An unknown token makes Enum.Parse throw
                        // ArgumentException.
                        intValue = (int)Enum.Parse(typeof(INP_BUILDUP_FUNCTION_TYPE), strElements[(int)INP_BUILDUP_PROPERTIES.FUNCTION_TYPE].ToUpper());
                        structBuildupData.FunctionType = (BUILDUP_FUNCTION_TYPE)Enum.Parse(typeof(BUILDUP_FUNCTION_TYPE), intValue.ToString());
                        structBuildupData.MaxBuildUp = strElements[(int)INP_BUILDUP_PROPERTIES.MAX_BUILDUP].ToDoubleDef(0);
                        structBuildupData.RateConstant = strElements[(int)INP_BUILDUP_PROPERTIES.RATE_CONSTANT].ToDoubleDef(0);
                        structBuildupData.PowerConstant = strElements[(int)INP_BUILDUP_PROPERTIES.POWER_SATCONSTANT].ToDoubleDef(0);
                        // The normalizer uses the same two-step, number-based mapping as the
                        // function type, and INP_BUILDUP_NORMALIZER_TYPE and
                        // BUILDUP_NORMALIZER_TYPE must line up by numeric value.
                        intValue = (int)Enum.Parse(typeof(INP_BUILDUP_NORMALIZER_TYPE), strElements[(int)INP_BUILDUP_PROPERTIES.NORMALIZER].ToUpper());

                        structBuildupData.NormalizerType = (BUILDUP_NORMALIZER_TYPE)Enum.Parse(typeof(BUILDUP_NORMALIZER_TYPE),
                                                                                              intValue.ToString());

                        // The buildup data is stored first because the definition is then passed
                        // by ref to ImportWashoff, which adds WashOffData and the pollutant handle
                        // to this same variable before it is added to the land use.
                        structPollutantData.BuildUpData = structBuildupData;

                        //work on washoff parameters also
                        ImportWashoff(CurrDoc, ((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.WASHOFF]).First(w => w.Line.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries).Take(2).SequenceEqual(strElements.Take(2))).Line, ref structPollutantData);

                        i++;
                        // Definitions are appended in the order of the buildup lines, and nothing
                        // here prevents the same pollutant from being added twice to one land use.
                        PolltLandType.LstPollutantDefinations.Add(structPollutantData);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Fills the washoff part of a pollutant definition from one washoff line. It writes into
        /// the caller's variable through ref, so the caller's later Add stores the combined buildup
        /// and washoff data.
        /// </summary>
        private void ImportWashoff(SSADocument CurrDoc, string CurrLine, ref POLLUTANT_DEFINATION StructPollutantData)
        {
            PollutantLandType PolltLandType = null;
            string[] strSplitChar = new string[] { " " };
            string[] strElements = null;
            string CurrentLine = string.Empty;
            string NextLine = string.Empty;
            int intValue = 0;

            try
            {
                strElements = CurrLine.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);

                if (strElements.Length > 0)
                {
                    WASHOFF_DATA structWashoffData = new WASHOFF_DATA();

                    CurrentLine = Convert.ToString(strElements[(int)INP_WASHOFF_PROPERTIES.POLLUTANT_LABEL]);
                    // This lookup is not null-checked: an unknown pollutant label throws
                    // NullReferenceException. It also overwrites any handle the buildup step set.
                    StructPollutantData.PollutantHandle = CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, CurrentLine).EntityHandle;

                    // Uses the same uppercase, parse-by-name, then map-by-number conversion as the
                    // buildup function type, here between INP_WASHOFF_FUNCTION_TYPE and
                    // WASHOFF_FUNCTION_TYPE.
                    intValue = (int)Enum.Parse(typeof(INP_WASHOFF_FUNCTION_TYPE), strElements[(int)INP_WASHOFF_PROPERTIES.FUNCTION_TYPE].ToUpper());
                    structWashoffData.FunctionType = (WASHOFF_FUNCTION_TYPE)Enum.Parse(typeof(WASHOFF_FUNCTION_TYPE), intValue.ToString());

                    // The two coefficients and both efficiencies are read from their fixed column
                    // positions. A line with too few tokens throws IndexOutOfRangeException.
                    structWashoffData.C1Cofficent = strElements[(int)INP_WASHOFF_PROPERTIES.COEFFICIENT_C1].ToDoubleDef(0);
                    structWashoffData.C2Cofficent = strElements[(int)INP_WASHOFF_PROPERTIES.COEFFICIENT_C2].ToDoubleDef(0);
                    structWashoffData.CleaningEfficency = strElements[(int)INP_WASHOFF_PROPERTIES.CLEARING_EFFICIENCY].ToDoubleDef(0);
                    structWashoffData.BMPEfficency = strElements[(int)INP_WASHOFF_PROPERTIES.BMP_EFFICIENCY].ToDoubleDef(0);
                    StructPollutantData.WashOffData = structWashoffData;
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Creates one PollutantLandType per non-blank land-use line, each with a fresh handle from
        /// the document. They are collected in a local collection and added with a single AddRange
        /// at the end. If any line throws, no land use from this section reaches the document.
        /// </summary>
        private void ImportLanduses(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            PollutantLandTypes InpPollutantLandTypes = null;
            PollutantLandType InpPollutantLandType = null;
            string[] strSplitChar = new string[] { " " };
            string[] strElements = null;
            string CurrentLine = string.Empty;
            // Token count that a line must have, exactly, for the sweeping fields to be read.
            // Lines with any other count keep only their label and description.
            int i = 4;
            double dblSweepDays = 0;

            try
            {
                InpPollutantLandTypes = new PollutantLandTypes();

                foreach (SECTION_PARAMETERS current in ListData)
                {
                    strElements = current.Line.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);

                    if (strElements.Length > 0)
                    {
                        InpPollutantLandType = new PollutantLandType();
                        InpPollutantLandType.Description = current.Description;
                        InpPollutantLandType.EntityHandle = CurrDoc.GetNextHandle();
                        InpPollutantLandType.Label = Convert.ToString(strElements[(int)INP_LANDUSE_PROPERTIES.LANDUSE_LABEL]);

                        // The last-cleaned field is read from a fixed index, and that is only safe
                        // when all four tokens are present. TimeSpan.Parse reads a bare number as
                        // days, for example "7" is seven days, and throws FormatException on text
                        // it cannot parse.
                        if (strElements.Length == i)
                        {
                            // Sweeping Interval
                            InpPollutantLandType.SweepingInterval = TimeSpan.Parse(strElements[(int)INP_LANDUSE_PROPERTIES.CLEANING_INTERVAL]);

                            //Fraction Available
                            InpPollutantLandType.Availability = strElements[(int)INP_LANDUSE_PROPERTIES.FRACTION_AVAILABLE].ToDoubleDef(0);
                            //Last Swept

                            if (strElements[(int)INP_LANDUSE_PROPERTIES.LAST_CLEANED].Length > 0)
                            {
                                string[] arrSplitted;
                                // The last-swept value is converted to fractional days. With three
                                // colon-separated parts it is treated as h:m:s. For example,
                                // "12:30:00" gives minutes 30 + 0/60 = 30, then hours 12 + 30/60 =
                                // 12.5, then days 12.5/24 ≈ 0.521.
                                arrSplitted = strElements[(int)INP_LANDUSE_PROPERTIES.LAST_CLEANED].Split(new char[] { ':' });

                                if (arrSplitted.Length == 3)
                                {
                                    arrSplitted[1] = Convert.ToString(arrSplitted[1].ToDoubleDef(0) + arrSplitted[2].ToDoubleDef(0) / 60);
                                    // Reads back the minutes string rewritten on the previous
                                    // line, so these two lines must stay in this order.
                                    arrSplitted[0] = Convert.ToString(arrSplitted[0].ToDoubleDef(0) + arrSplitted[1].ToDoubleDef(0) / 60);
                                    dblSweepDays = arrSplitted[0].ToDoubleDef(0) / 24;
                                }
                                else
                                {
                                    // Any other shape has its colon turned into a decimal point
                                    // and is taken directly as days. For example, "1:30" becomes
                                    // "1.30", which is 1.3 days, not one day and thirty minutes.
                                    dblSweepDays = strElements[(int)INP_LANDUSE_PROPERTIES.LAST_CLEANED].Replace(':', '.').ToDoubleDef(0);
                                }

                                InpPollutantLandType.LastSwept = TimeSpan.FromDays(dblSweepDays);
                            }
                        }

                        InpPollutantLandTypes.Add(InpPollutantLandType);
                    }
                }

                CurrDoc.PollutantLandTypes.AddRange(InpPollutantLandTypes);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Dispatches a section by name. SectionType must exactly match an INP_SECTIONS member
        /// name, or Enum.Parse throws ArgumentException. WASHOFF deliberately does nothing here
        /// because ImportBuildup reads that section itself from m_INPData. Land uses must therefore
        /// be dispatched before BUILDUP.
        /// </summary>
        private void ImportPollutantLandType(SSADocument CurrDoc, string SectionType, List<SECTION_PARAMETERS> ListData)
        {
            try
            {
                switch ((INP_SECTIONS)Enum.Parse(typeof(INP_SECTIONS), SectionType))
                {
                    case INP_SECTIONS.BUILDUP:
                        ImportBuildup(CurrDoc, ListData);
                        break;
                    case INP_SECTIONS.WASHOFF:
                        break;
                    case INP_SECTIONS.LANDUSES:
                        ImportLanduses(CurrDoc, ListData);
                        break;
                    default:
                        break;
                }

            }
            catch { throw; }
        }
        #endregion
        #region Import Hydraulics
        #region Import Outfalls
        /// <summary>
        /// Creates one Outfall node per non-blank line and adds it to the document as soon as it is
        /// built. If a later line throws, the earlier outfalls stay in the document. The outfall
        /// type is mapped through INP_OUTFALL_TYPE by numeric value. Unlike the buildup parsing,
        /// the token is not uppercased, so it must match the enum name's case.
        /// </summary>
        private void ImportOutfalls(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            string[] strSplitChar = new string[] { " " };
            string[] strElements = null;
            int value = 0;
            Outfall NewOutfall = null;
            string CurveLabel = string.Empty;
            string TimeSName = string.Empty;

            try
            {
                foreach (SECTION_PARAMETERS current in ListData)
                {
                    strElements = current.Line.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);

                    if (strElements.Length > 0)
                    {
                        NewOutfall = new Outfall();
                        NewOutfall.Description = current.Description;
                        NewOutfall.EntityHandle = CurrDoc.GetNextHandle();
                        NewOutfall.Label = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.OUTFALL_LABEL]);
                        
                        NewOutfall.InvertElevation = strElements[(int)INP_OUTFALL_PROPERTIES.INVERT_ELEVATION].ToDoubleDef(0);
                        value = (int)Enum.Parse(typeof(INP_OUTFALL_TYPE), strElements[(int)INP_OUTFALL_PROPERTIES.OUTFALL_TYPE]);
                        NewOutfall.OutfallType = (OUTFALL_TYPE)Enum.Parse(typeof(OUTFALL_TYPE), value.ToString());

                        // The flap-gate flag is true only for the exact token "YES". Any other
                        // text, including lowercase "yes", gives false.
                        if (NewOutfall.OutfallType == OUTFALL_TYPE.FIXED)
                        {
                            // For a fixed outfall, the stage-table column holds the fixed water
                            // elevation itself rather than the name of a curve or time series.
                            NewOutfall.WaterElevation = strElements[(int)INP_OUTFALL_PROPERTIES.STAGE_TABLE].ToDoubleDef(0);
                            NewOutfall.IsFlapGate = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.TIDE_GATE]) == "YES" ? true : false;
                        }
                        else if (NewOutfall.OutfallType == OUTFALL_TYPE.FREE)
                        {
                            // Free outfalls take the gate flag from the last token rather than
                            // from the TIDE_GATE index, so the flag is found whatever number of
                            // fields the line has.
                            NewOutfall.IsFlapGate = Convert.ToString(strElements[strElements.Length - 1]) == "YES" ? true : false;
                        }
                        else if (NewOutfall.OutfallType == OUTFALL_TYPE.NORMAL)
                        {
                            NewOutfall.IsFlapGate = Convert.ToString(strElements[strElements.Length - 1]) == "YES" ? true : false;
                        }
                        else if (NewOutfall.OutfallType == OUTFALL_TYPE.TIDAL_CURVE)
                        {
                            Curve _tempCurve = null;

                            CurveLabel = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.STAGE_TABLE]);
                            // An unknown curve label leaves TidalCurveHandle unassigned while the
                            // outfall is still added.
                            _tempCurve = CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, CurveLabel);

                            if (_tempCurve != null)
                            {
                                NewOutfall.TidalCurveHandle = _tempCurve.EntityHandle;
                            }
                            NewOutfall.IsFlapGate = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.TIDE_GATE]) == "YES" ? true : false;

                        }
                        else if (NewOutfall.OutfallType == OUTFALL_TYPE.TIME_SERIES)
                        {
                            TimeSName = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.STAGE_TABLE]);
                            // As with tidal curves, an unknown time-series name leaves
                            // TimeSeriesHandle unassigned rather than failing the line.
                            if (CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TimeSName) != null)
                            {
                                NewOutfall.TimeSeriesHandle = CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TimeSName).EntityHandle;
                            }
                            NewOutfall.IsFlapGate = Convert.ToString(strElements[(int)INP_OUTFALL_PROPERTIES.TIDE_GATE]) == "YES" ? true : false;
                        }

                        CurrDoc.Nodes.Add(NewOutfall);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region Import Dividers
        /// <summary>
        /// Creates one FlowDiversion node per non-blank line and adds it to the document
        /// immediately. Depths on the line are turned into absolute elevations using the invert:
        /// rim = invert + max depth, initial WSEL = invert + initial depth, surcharge = rim +
        /// surcharge depth. For example, invert 100, max 5, initial 1 and surcharge 2 give rim 105,
        /// WSEL 101 and surcharge 107.
        /// </summary>
        private void ImportDividers(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            FlowDiversion NewDivider = null;
            string[] strSplitChar = new string[] { " " };
            string[] strElements = null;
            string CurveLabel = string.Empty;

            try
            {
                foreach (SECTION_PARAMETERS current in ListData)
                {
                    strElements = current.Line.Split(strSplitChar, StringSplitOptions.RemoveEmptyEntries);

                    if (strElements.Length > 0)
                    {
                        NewDivider = new FlowDiversion();
                        NewDivider.Description = current.Description;
                        NewDivider.EntityHandle = CurrDoc.GetNextHandle();
                        NewDivider.Label = Convert.ToString(strElements[(int)INP_FLOWDIVERSION_PROPERTIES.LABEL]);
                        NewDivider.InvertElevation = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.INVERT_ELEVATION].ToDoubleDef(0);

                        // Both "*" and a label with no matching link give a diverted-link handle
                        // of -1, so later code can treat -1 as "no link". Links must be imported
                        // before dividers for real handles to resolve.
                        if (strElements[(int)INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK].ToString() != "*")
                        {
                            if (CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, strElements[(int)INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK].ToString()) != null)
                            {
                                NewDivider.DivertedLinkHandle = CurrDoc.GetLink(LINK_SEARCH_ON.ON_LABEL, strElements[(int)INP_FLOWDIVERSION_PROPERTIES.DIVERTED_LINK].ToString()).EntityHandle;
                            }
                            else
                            {
                                NewDivider.DivertedLinkHandle = -1;
                            }//end if
                        }
                        else
                        {
                            NewDivider.DivertedLinkHandle = -1;
                        }

                        // Parsed by name with no uppercasing or number mapping, so the token must
                        // match a DIVIDER_TYPE member exactly.
                        NewDivider.FlowDiversionType = (DIVIDER_TYPE)Enum.Parse(typeof(DIVIDER_TYPE), strElements[(int)INP_FLOWDIVERSION_PROPERTIES.DIVIDER_TYPE].ToString());

                        if (NewDivider.FlowDiversionType.ToString() == DIVIDER_TYPE.TABULAR.ToString())
                        {
                            // For a tabular divider, the single parameter column names the
                            // diversion curve. A missing curve is stored as -1, the same no-link
                            // rule used for the diverted link.
                            CurveLabel = Convert.ToString(strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PARAMETERS]);
                            Curve _tempCurve = CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, CurveLabel);

                            if (_tempCurve != null)
                            {
                                NewDivider.DiversionCurveHandle = _tempCurve.EntityHandle;
                            }
                            else
                            {
                                NewDivider.DiversionCurveHandle = -1;
                            }

                            NewDivider.RimElevation = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.MAX_DEPTH].ToDoubleDef(0);
                            NewDivider.IntialWSEL = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.INITIAL_DEPTH].ToDoubleDef(0);
                            NewDivider.SurchageElevation = NewDivider.RimElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.SURCHARGE_DEPTH].ToDoubleDef(0);
                            NewDivider.PondedArea = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PONDED_AREA].ToDoubleDef(0);
                        }
                        else if (NewDivider.FlowDiversionType.ToString() == DIVIDER_TYPE.CUTOFF.ToString())
                        {
                            NewDivider.CutoffFlow = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PARAMETERS].ToDoubleDef(0);
                            NewDivider.RimElevation = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.MAX_DEPTH].ToDoubleDef(0);
                            NewDivider.IntialWSEL = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.INITIAL_DEPTH].ToDoubleDef(0);
                            NewDivider.SurchageElevation = NewDivider.RimElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.SURCHARGE_DEPTH].ToDoubleDef(0);
                            NewDivider.PondedArea = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PONDED_AREA].ToDoubleDef(0);
                        }
                        else if (NewDivider.FlowDiversionType.ToString() == DIVIDER_TYPE.OVERFLOW.ToString())
                        {
                            // Overflow lines carry no parameter column, so every depth field sits
                            // one position earlier than the enum index and is read at index - 1.
                            NewDivider.RimElevation = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.MAX_DEPTH - 1].ToDoubleDef(0);
                            NewDivider.IntialWSEL = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.INITIAL_DEPTH - 1].ToDoubleDef(0);
                            NewDivider.SurchageElevation = NewDivider.RimElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.SURCHARGE_DEPTH - 1].ToDoubleDef(0);
                            NewDivider.PondedArea = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PONDED_AREA - 1].ToDoubleDef(0);
                        }
                        else if (NewDivider.FlowDiversionType.ToString() == DIVIDER_TYPE.WEIR.ToString())
                        {
                            // A weir has three parameter columns, where the enum assumes one. The
                            // three weir values are read from PARAMETERS, +1 and +2, and every
                            // later depth field is shifted by +2.
                            DIVIDER_WEIR_PROPERTIES dividerWeirProp;

                            // The weir properties are copied to a local, filled, and assigned back
                            // at the end of this branch. Without that final assignment, the values
                            // set on the local would not reach the divider.
                            dividerWeirProp = NewDivider.DividerWeirProperties;
                            dividerWeirProp.MinimumFlow = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PARAMETERS].ToDoubleDef(0);
                            dividerWeirProp.Height = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PARAMETERS + 1].ToDoubleDef(0);
                            dividerWeirProp.Cofficent = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PARAMETERS + 2].ToDoubleDef(0);
                            NewDivider.RimElevation = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.MAX_DEPTH + 2].ToDoubleDef(0);
                            NewDivider.IntialWSEL = NewDivider.InvertElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.INITIAL_DEPTH + 2].ToDoubleDef(0);
                            NewDivider.SurchageElevation = NewDivider.RimElevation + strElements[(int)INP_FLOWDIVERSION_PROPERTIES.SURCHARGE_DEPTH + 2].ToDoubleDef(0);
                            NewDivider.PondedArea = strElements[(int)INP_FLOWDIVERSION_PROPERTIES.PONDED_AREA + 2].ToDoubleDef(0);
                            NewDivider.DividerWeirProperties = dividerWeirProp;
                        }
                        // A type matching none of the branches still adds a divider that has only
                        // its label, description, invert and diverted-link handle set.
                        CurrDoc.Nodes.Add(NewDivider);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion


        #endregion
    }
}
