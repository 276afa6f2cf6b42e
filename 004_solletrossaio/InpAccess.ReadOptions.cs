/*
 * Reads parsed INP section lines into an SSADocument: project and analysis options, junction
 * nodes, aquifers and pollutants. Each import method splits every SECTION_PARAMETERS line on
 * spaces and maps token positions, given by property enums, onto new entities or document
 * settings. Each new entity takes its handle from CurrDoc.GetNextHandle, so handles follow the
 * order in which lines are read. Pollutants take two passes: all of them are added first, and
 * co-pollutant labels are then resolved against the document's list. ConvertToTimeSpan turns
 * colon-separated step values into TimeSpans for the options import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Quality;
using Autodesk.SOLLETRO.SSA.IO.INP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        /// <summary>
        /// Import options section of INP file
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="ListData"></param>
        private void ImportOptions(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Splitting on a single space with RemoveEmptyEntries collapses runs of spaces, but
            // other whitespace such as tabs does not separate tokens.
            string[] separatingChars = { " " };
            // Option and Value are declared outside the loop, so Value keeps the last assigned
            // value until a line with a second token replaces it.
            string Option = string.Empty;
            string Value = string.Empty;
            string[] Tokens = null;
            // Shared by all four step options; each case builds it again before storing it.
            TimeSpan timeValue;
            try
            {

                foreach (var currSecPara in ListData)
                {
                    // A line with no tokens is skipped without changing any setting.
                    Tokens = currSecPara.Line.Split(separatingChars, StringSplitOptions.RemoveEmptyEntries);
                    if (Tokens.Length > 0)
                    {
                        Option = Tokens[0];
                        if (Tokens.Length > 1)
                        {
                            Value = Tokens[1];
                        }
                        // Enum.Parse is case-sensitive and throws on a name that is not in
                        // INP_OPTION_TAGS, so an unknown option keyword stops the whole options
                        // import.
                        switch ((INP_OPTION_TAGS)Enum.Parse(typeof(INP_OPTION_TAGS), Option))
                        {
                            case INP_OPTION_TAGS.FLOW_UNITS:
                                CurrDoc.ProjectOptions.FlowUnit = (FLOW_UNITS)Enum.Parse(typeof(FLOW_UNITS), Value);
                                // The unit system follows from the flow unit: CFS, GPM and MGD
                                // select US units, and any other parsed flow unit selects METRIC.
                                if (CurrDoc.ProjectOptions.FlowUnit == FLOW_UNITS.CFS ||
                                    CurrDoc.ProjectOptions.FlowUnit == FLOW_UNITS.GPM ||
                                    CurrDoc.ProjectOptions.FlowUnit == FLOW_UNITS.MGD)
                                {
                                    CurrDoc.ProjectOptions.UnitSystem = UNIT_SYSTEM.US;
                                }
                                else
                                {
                                    CurrDoc.ProjectOptions.UnitSystem = UNIT_SYSTEM.METRIC;
                                }
                                break;
                            case INP_OPTION_TAGS.INFILTRATION:
                                // The value is upper-cased before the check, so "horton" and
                                // "HORTON" both match; a name not in the enum falls back to HORTON
                                // rather than throwing.
                                if (Enum.IsDefined(typeof(EPA_INFILTRATION_METHODS), Value.ToUpper()))
                                {
                                    CurrDoc.ProjectOptions.InfiltrationMethod = (EPA_INFILTRATION_METHODS)Enum.Parse(typeof(EPA_INFILTRATION_METHODS), Value.ToUpper());
                                }
                                else
                                {
                                    CurrDoc.ProjectOptions.InfiltrationMethod = EPA_INFILTRATION_METHODS.HORTON;
                                }
                                break;
                            case INP_OPTION_TAGS.FLOW_ROUTING:
                                // Same pattern as INFILTRATION: upper-cased match, and STEADY when
                                // the name is not recognised.
                                if (Enum.IsDefined(typeof(LINK_ROUTING_METHODS), Value.ToUpper()))
                                {
                                    CurrDoc.ProjectOptions.FlowRouting = (LINK_ROUTING_METHODS)Enum.Parse(typeof(LINK_ROUTING_METHODS), Value.ToUpper());
                                }
                                else
                                {
                                    CurrDoc.ProjectOptions.FlowRouting = LINK_ROUTING_METHODS.STEADY;
                                }
                                break;
                            case INP_OPTION_TAGS.START_DATE:
                                // Each date and time option is parsed on its own with the
                                // invariant culture, so the parse does not depend on the machine's
                                // regional settings; date and time stay in separate properties.
                                CurrDoc.AnalysisOption.StartDate = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.START_TIME:
                                CurrDoc.AnalysisOption.StartTime = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.END_DATE:
                                CurrDoc.AnalysisOption.EndDate = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.END_TIME:
                                CurrDoc.AnalysisOption.EndTime = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.REPORT_START_DATE:
                                CurrDoc.AnalysisOption.ReportStartDate = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.REPORT_START_TIME:
                                CurrDoc.AnalysisOption.ReportStartTime = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.SWEEP_START:
                                CurrDoc.AnalysisOption.SweepStart = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.SWEEP_END:
                                CurrDoc.AnalysisOption.SweepEnd = Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case INP_OPTION_TAGS.DRY_DAYS:
                                CurrDoc.AnalysisOption.DryDays = Value.ToDoubleDef(0);
                                break;
                            case INP_OPTION_TAGS.REPORT_STEP:
                                // A plain number is read as hours, so "0.25" gives 15 minutes; a
                                // value with a colon goes through ConvertToTimeSpan instead.
                                timeValue = new TimeSpan();
                                if (!Value.Contains(char.Parse(":")))
                                {
                                    timeValue = TimeSpan.FromHours(Value.ToDoubleDef(0));
                                }
                                else
                                {
                                    timeValue = this.ConvertToTimeSpan(Value);
                                }
                                CurrDoc.AnalysisOption.ReportStep = timeValue;
                                break;
                            // Uses the same rule as REPORT_STEP: a bare number is hours, and a
                            // colon form is parsed by ConvertToTimeSpan.
                            case INP_OPTION_TAGS.WET_STEP:
                                timeValue = new TimeSpan();
                                if (!Value.Contains(char.Parse(":")))
                                {
                                    timeValue = TimeSpan.FromHours(Value.ToDoubleDef(0));
                                }
                                else
                                {
                                    timeValue = this.ConvertToTimeSpan(Value);
                                }
                                CurrDoc.AnalysisOption.WetStep = timeValue;
                                break;
                            // Uses the same rule as REPORT_STEP: a bare number is hours, and a
                            // colon form is parsed by ConvertToTimeSpan.
                            case INP_OPTION_TAGS.DRY_STEP:
                                timeValue = new TimeSpan();
                                if (!Value.Contains(char.Parse(":")))
                                {
                                    timeValue = TimeSpan.FromHours(Value.ToDoubleDef(0));
                                }
                                else
                                {
                                    timeValue = this.ConvertToTimeSpan(Value);
                                }
                                CurrDoc.AnalysisOption.DryStep = timeValue;
                                break;
                            // Unlike the other step options, a bare number is read as seconds, so
                            // "30" gives a 30-second routing step; the colon form is still read as
                            // hours:minutes:seconds.
                            case INP_OPTION_TAGS.ROUTING_STEP:
                                timeValue = new TimeSpan();
                                if (!Value.Contains(char.Parse(":")))
                                {
                                    timeValue = TimeSpan.FromSeconds(Value.ToDoubleDef(0));
                                }
                                else
                                {
                                    timeValue = this.ConvertToTimeSpan(Value);
                                }
                                CurrDoc.AnalysisOption.RoutingStep = timeValue;
                                break;
                            case INP_OPTION_TAGS.ALLOW_PONDING:
                                // The comparison is exact and case-sensitive: only "YES" enables
                                // ponding, and "yes" or any other text disables it.
                                CurrDoc.ProjectOptions.IsAllowPonding = (Value == "YES" ? true : false);
                                break;
                            case INP_OPTION_TAGS.INERTIAL_DAMPING:
                                // Enum.Parse without ignoreCase, so the value must match an
                                // INTIAL_TERMS name exactly or the import throws.
                                CurrDoc.AnalysisOption.InitalTerm = (INTIAL_TERMS)Enum.Parse(typeof(INTIAL_TERMS), Value);
                                break;
                            case INP_OPTION_TAGS.VARIABLE_STEP:
                                CurrDoc.AnalysisOption.SafetyFactor = Value.ToDoubleDef(0.75);
                                break;
                            case INP_OPTION_TAGS.LENGTHENING_STEP:
                                CurrDoc.AnalysisOption.LengtheningStep = Value.ToDoubleDef(0);
                                break;
                            case INP_OPTION_TAGS.MIN_SURFAREA:
                                CurrDoc.AnalysisOption.MinSurfaceArea = Value.ToDoubleDef(0);
                                break;
                            case INP_OPTION_TAGS.NORMAL_FLOW_LIMITED:
                                // An unrecognised value leaves SuperCrticalFlowCond at whatever it
                                // held before, instead of throwing or using a default.
                                if (Enum.IsDefined(typeof(FLOW_CONDITION), Value))
                                {
                                    CurrDoc.AnalysisOption.SuperCrticalFlowCond = (FLOW_CONDITION)Enum.Parse(typeof(FLOW_CONDITION), Value);
                                }
                                break;
                            case INP_OPTION_TAGS.SKIP_STEADY_STATE:
                                CurrDoc.ProjectOptions.IsSkipSteadyState = (Value == "YES" ? true : false);
                                break;
                            case INP_OPTION_TAGS.IGNORE_RAINFALL:
                                // The IGNORE_* options are inverted into Compute flags: "YES"
                                // turns the computation off, and any other value, including
                                // lowercase "yes", leaves it on.
                                CurrDoc.AnalysisOption.IsComputeRunoff = (Value == "YES" ? false : true);
                                break;
                            case INP_OPTION_TAGS.IGNORE_QUALITY:
                                CurrDoc.AnalysisOption.IsComputeWaterQaulity = (Value == "YES" ? false : true);
                                break;
                            case INP_OPTION_TAGS.IGNORE_ROUTING:
                                CurrDoc.AnalysisOption.IsComputeFlowRouting = (Value == "YES" ? false : true);
                                break;
                            case INP_OPTION_TAGS.IGNORE_SNOWMELT:
                                CurrDoc.AnalysisOption.IsComputeSnowMelt = (Value == "YES" ? false : true);
                                break;
                            case INP_OPTION_TAGS.IGNORE_GROUNDWATER:
                                CurrDoc.AnalysisOption.IsComputeGorundWater = (Value == "YES" ? false : true);
                                break;
                            case INP_OPTION_TAGS.FORCE_MAIN_EQUATION:
                                // Only the exact text "H-W" selects Hazen-Williams; every other
                                // value selects Darcy-Weisbach.
                                CurrDoc.ProjectOptions.ForceMainEquation = (Value == "H-W" ? FORCE_MAINEQ_TYPES.HAZEN_WILLIAMS : FORCE_MAINEQ_TYPES.DARCY_WEISBACH);
                                break;
                            case INP_OPTION_TAGS.LINK_OFFSETS:

                                break;
                            case INP_OPTION_TAGS.MIN_SLOPE:
                                CurrDoc.ProjectOptions.MinConduitSlope = Value.ToDoubleDef(0);
                                break;
                        }
                    }
                }

            }
            catch
            {
                // Rethrows with the original stack trace, so a failed line ends the import with
                // whatever settings were already applied still in place.
                throw;
            }
        }

        /// <summary>
        /// Convert custom time string to TimeSpan
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private TimeSpan ConvertToTimeSpan(string Value)
        {
            // Stays zero when the value has neither two nor three colon-separated parts.
            TimeSpan timeResult = TimeSpan.Parse("00:00:00");
            double dHours = 0;
            try
            {
                // Every part is turned into hours and summed, and the total goes through
                // TimeSpan.FromHours.
                string[] timeArea = Value.Split(new char[] { ':' });
                // For hours:minutes:seconds, "01:30:36" gives 1 + 30/60 + 36/3600 = 1.51 hours,
                // which is 1 h 30 min 36 s.
                if (timeArea.Length == 3)
                {
                    timeArea[2] = Convert.ToString((timeArea[2].ToDoubleDef(0) / 3600));
                    timeArea[1] = Convert.ToString((timeArea[1].ToDoubleDef(0) / 60));
                    dHours = (timeArea[0].ToDoubleDef(0) + timeArea[1].ToDoubleDef(0) + timeArea[2].ToDoubleDef(0));
                    timeResult = TimeSpan.FromHours(dHours);
                }
                else if (timeArea.Length == 2)
                {
                    timeArea[0] = Convert.ToString((timeArea[0].ToDoubleDef(0)));
                    timeArea[1] = Convert.ToString((timeArea[1].ToDoubleDef(0) / 60));
                    dHours = (timeArea[0].ToDoubleDef(0) + timeArea[1].ToDoubleDef(0));
                    timeResult = TimeSpan.FromHours(dHours);
                }
                return timeResult;
            }
            catch
            {
                // Rethrows unchanged to the options import, which also rethrows.
                throw;
            }
        }

        /// <summary>
        /// Import junctions from INP
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="ListData"></param>
        private void ImportJunctions(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Each token line becomes one Junction, added straight to CurrDoc.Nodes in file order.
            Junction junction = null;
            string[] separatingChars = { " " };
            string[] Tokens = null;
            try
            {
                foreach (var currSecPara in ListData)
                {
                    // Columns are located by the integer values of JUNCTION_PROPERTIES, so that
                    // enum's order must match the INP column order.
                    Tokens = currSecPara.Line.Split(separatingChars, StringSplitOptions.RemoveEmptyEntries);
                    if (Tokens.Length > 0)
                    {
                        junction = new Junction();
                        // Takes a new handle for each junction, so handles follow the order of the
                        // lines.
                        junction.EntityHandle = CurrDoc.GetNextHandle();
                        junction.Label = Convert.ToString(Tokens[(int)JUNCTION_PROPERTIES.JUNCTION_LABEL]);
                        junction.Description = currSecPara.Description;
                        junction.InvertElevation = Tokens[(int)JUNCTION_PROPERTIES.INVERT_ELEVATION].ToDoubleDef(0);
                        // The INP line holds depths, but the model stores elevations, so depths
                        // are added to the invert. For example, invert 100 with max depth 8 gives
                        // rim 108; when the column is missing, 6 is used, giving 106.
                        junction.RimElevation = junction.InvertElevation + (Tokens.Length > (int)JUNCTION_PROPERTIES.MAX_DEPTH ? Tokens[(int)JUNCTION_PROPERTIES.MAX_DEPTH].ToDoubleDef(6) : 6);
                        // The initial water surface is the invert plus the initial depth, so a
                        // missing column makes it equal to the invert.
                        junction.IntialWSEL = junction.InvertElevation + (Tokens.Length > (int)JUNCTION_PROPERTIES.INITIAL_DEPTH ? Tokens[(int)JUNCTION_PROPERTIES.INITIAL_DEPTH].ToDoubleDef(0) : 0);
                        // Surcharge builds on the rim rather than the invert: rim 108 with
                        // surcharge depth 2 gives 110.
                        junction.SurchargeElevation = junction.RimElevation + (Tokens.Length > (int)JUNCTION_PROPERTIES.SURCHARGE_DEPTH ? Tokens[(int)JUNCTION_PROPERTIES.SURCHARGE_DEPTH].ToDoubleDef(0) : 0);
                        // The Tokens.Length check guards the optional trailing column; a missing
                        // ponded area becomes 0.
                        junction.PondedArea = Tokens.Length > (int)JUNCTION_PROPERTIES.PONDED_AREA ? Tokens[(int)JUNCTION_PROPERTIES.PONDED_AREA].ToDoubleDef(0) : 0;
                        CurrDoc.Nodes.Add(junction);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Import aquifers from INP
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="ListData"></param>
        private void ImportAquifers(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // Aquifers are gathered in a separate collection and added to the document in one
            // AddRange.
            Aquifer aquifer = null;
            string[] separatingChars = { " " };
            string[] Tokens = null;
            Aquifers objAquifers = null;
            try
            {
                objAquifers = new Aquifers();
                foreach (var currSecPara in ListData)
                {
                    Tokens = currSecPara.Line.Split(separatingChars, StringSplitOptions.RemoveEmptyEntries);
                    // A line must reach the UPPER_MOISTURE column; a shorter line is skipped
                    // without error, so no aquifer is created from partial data.
                    if (Tokens.Length > (int)AQUIFER_PROPERTIES.UPPER_MOISTURE)
                    {
                        aquifer = new Aquifer();
                        aquifer.EntityHandle = CurrDoc.GetNextHandle();
                        aquifer.Label = Convert.ToString(Tokens[(int)AQUIFER_PROPERTIES.AQUIFER_LABEL]);
                        aquifer.Porosity = Tokens[(int)AQUIFER_PROPERTIES.POROSITY].ToDoubleDef(0);
                        aquifer.WiltingPoint = Tokens[(int)AQUIFER_PROPERTIES.WILTING_POINT].ToDoubleDef(0);
                        aquifer.FieldCapacity = Tokens[(int)AQUIFER_PROPERTIES.FIELD_CAPACITY].ToDoubleDef(0);
                        aquifer.Conductivity = Tokens[(int)AQUIFER_PROPERTIES.CONDUCTIVITY].ToDoubleDef(0);
                        aquifer.ConductivitySlope = Tokens[(int)AQUIFER_PROPERTIES.CONDUCTIVITY_SLOPE].ToDoubleDef(0);
                        aquifer.TensionSlope = Tokens[(int)AQUIFER_PROPERTIES.TENSION_SLOPE].ToDoubleDef(0);
                        aquifer.UpperEvaporationFraction = Tokens[(int)AQUIFER_PROPERTIES.UPPER_EVAPORATION_FRACTION].ToDoubleDef(0);
                        // These property names differ from the enum names they are read from; the
                        // mapping is by column position, so the enum order decides which value
                        // each field gets.
                        aquifer.LowerEvapDepth = Tokens[(int)AQUIFER_PROPERTIES.LOWER_EVAPORATION_FRACTION].ToDoubleDef(0);
                        aquifer.LowerGWLoss = Tokens[(int)AQUIFER_PROPERTIES.LOWER_LOSS].ToDoubleDef(0);
                        aquifer.BottomElevation = Tokens[(int)AQUIFER_PROPERTIES.BOTTOM_ELEVATION].ToDoubleDef(0);
                        aquifer.WaterTableElev = Tokens[(int)AQUIFER_PROPERTIES.LOWER_DEPTH].ToDoubleDef(0);
                        aquifer.UnsaturatedMoisture = Tokens[(int)AQUIFER_PROPERTIES.UPPER_MOISTURE].ToDoubleDef(0);
                        objAquifers.Add(aquifer);
                    }
                }
                // When no line is long enough, the document's aquifer list is left untouched.
                if (objAquifers.Count > 0)
                {
                    CurrDoc.Aquifers.AddRange(objAquifers);

                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Import pollutants from INP
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="ListData"></param>
        private void ImportPollutants(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Pollutant pollutant = null;
            // Holds the pollutant that a co-pollutant label resolves to in the second pass.
            Pollutant objCoPollutant = null;
            string[] separatingChars = { " " };
            string[] Tokens = null;
            Pollutants objPollutants = null;
            // A line with exactly this many tokens is treated as carrying both co-fraction and
            // co-pollutant columns; any other length gets neither.
            int cofractionCount = 9;
            // Index into objPollutants for the second pass; it only moves forward for lines that
            // pass the same length filter as the first pass, so it stays aligned with the
            // pollutants created there.
            int count = 0;
            string strCopollName = string.Empty;
            try
            {
                objPollutants = new Pollutants();
                foreach (var currSecPara in ListData)
                {
                    Tokens = currSecPara.Line.Split(separatingChars, StringSplitOptions.RemoveEmptyEntries);
                    // Lines that stop before the SNOW_ONLY column are skipped in both passes.
                    if (Tokens.Length > (int)POLLUTANT_PROPERTIES.SNOW_ONLY)
                    {
                        pollutant = new Pollutant();
                        pollutant.EntityHandle = CurrDoc.GetNextHandle();
                        pollutant.Description = currSecPara.Description;
                        pollutant.Label = Convert.ToString(Tokens[(int)POLLUTANT_PROPERTIES.POLLUTANT_LABEL]);
                        // The unit token is upper-cased and resolved through the document's
                        // Pollutants collection rather than parsed here.
                        pollutant.MassUnit = CurrDoc.Pollutants.GetPollutantUnits((Convert.ToString(Tokens[(int)POLLUTANT_PROPERTIES.MASS_UNIT]).ToUpper()));
                        pollutant.RainConcentration = Tokens[(int)POLLUTANT_PROPERTIES.RAIN_CONCENTRATION].ToDoubleDef(0);
                        pollutant.GWConcentration = Tokens[(int)POLLUTANT_PROPERTIES.GW_CONCENTRATION].ToDoubleDef(0);
                        pollutant.IIConcentration = Tokens[(int)POLLUTANT_PROPERTIES.II_CONCENTRATION].ToDoubleDef(0);
                        pollutant.DecayCoefficient = Tokens[(int)POLLUTANT_PROPERTIES.DECAY_COEFFICIENT].ToDoubleDef(0);
                        // Only the exact text "YES" sets SnowOnly.
                        pollutant.SnowOnly = Tokens[(int)POLLUTANT_PROPERTIES.SNOW_ONLY] == "YES" ? true : false;
                        if (Tokens.Length == cofractionCount)
                        {
                            pollutant.CoFraction = Tokens[(int)POLLUTANT_PROPERTIES.COFRACTION].ToDoubleDef(0);
                        }
                        objPollutants.Add(pollutant);
                    }
                }
                if (objPollutants.Count > 0)
                {
                    CurrDoc.Pollutants.AddRange(objPollutants);
                }

                // The second pass runs after AddRange, so a co-pollutant label can point to a
                // pollutant declared later in the same section.
                foreach (var currSecPara in ListData)
                {
                    Tokens = currSecPara.Line.Split(separatingChars, StringSplitOptions.RemoveEmptyEntries);
                    if (Tokens.Length > (int)POLLUTANT_PROPERTIES.SNOW_ONLY)
                    {
                        if (Tokens.Length == cofractionCount)
                        {
                            strCopollName = Convert.ToString(Tokens[(int)POLLUTANT_PROPERTIES.COPOLLUTANT]);
                            // The label lookup searches the whole document list, so the match can
                            // also be a pollutant that was already present before this import.
                            objCoPollutant = CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, strCopollName);
                            if (objCoPollutant != null)
                            {
                                objPollutants[count].CoPollutantHandle = objCoPollutant.EntityHandle;
                            }
                            else
                            {
                                // -1 marks a co-pollutant label that matched no pollutant.
                                objPollutants[count].CoPollutantHandle = -1;
                            }
                        }
                        // Incremented for every line that passes the length filter, including
                        // lines without co-pollutant columns, so the indices line up with the
                        // first pass.
                        count++;
                    }

                }
            }
            catch
            {
                // Rethrows; pollutants already added in the first pass stay in the document if the
                // second pass fails.
                throw;
            }

        }
    }
}
