/*
 * Copies subbasin hydrology settings from parsed AINP section lines onto subbasins that already
 * exist in an SSADocument. Each method handles one section. It splits every line on spaces, looks
 * up the subbasin whose label is the first token, and skips the line if no subbasin matches. It
 * reads the remaining tokens by the column positions that the AINP enums define. Nested settings
 * are read from the subbasin, edited, and assigned back through the same properties.
 * ImportKinematicSubarea and ImportHEC1Loss both edit the LstHec1Subarea entry under one
 * HEC1_SUBAREA_KEY, so whichever runs first creates the entry and the other updates it.
 */
using System;
using System.Collections.Generic;

using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        #region "Private Methods"
        #region "Hydrology"

        /// <summary>
        /// Fills sheet-flow path A, B or C of each matched subbasin's SCSTR55toc, choosing the path
        /// from SheetFlowSection. Any other section value falls back to path A, so a wrong section
        /// argument overwrites path A instead of failing.
        /// </summary>
        private void ImportSheetFlow(SSADocument Document, List<SECTION_PARAMETERS> ListData, AINP.AINP_SECTIONS SheetFlowSection)
        {
            // Splitting on a single space with RemoveEmptyEntries lets runs of spaces act as one
            // separator, so "S1   0.15  300" gives three tokens.
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            SCSTR_55_TOC.SHEET_FLOW currentSheetFlow;
            SCSTR_55_TOC currentSCSTR_55;
            try
            {
                foreach (var linedata in ListData)
                {
                    // A blank line yields no tokens and is passed over by the length check below.
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        // Labels are matched with AREA_SEARCH_ON.ON_LABEL, so a line for a
                        // subbasin not yet in the document is silently ignored.
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            // The TOC settings are read out here, edited, and then stored back on
                            // the subbasin after both switches have run.
                            currentSCSTR_55 = currentsubbasin.SCSTR55toc;                            
                            // This switch must pick the same path as the write-back switch further
                            // down. Otherwise one path's values would end up stored into another
                            // path.
                            switch (SheetFlowSection)
                            {
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA:
                                    currentSheetFlow = currentSCSTR_55.SheetFlowpathA;
                                    break;
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB:
                                    currentSheetFlow = currentSCSTR_55.SheetFlowpathB;
                                    break;
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC:
                                    currentSheetFlow = currentSCSTR_55.SheetFlowpathC;
                                    break;
                                default:
                                    currentSheetFlow = currentSCSTR_55.SheetFlowpathA;
                                    break;
                            }

                            // Each column is found by casting an AINP_SHEET_FLOW member to an
                            // index. A line with fewer tokens than the largest index throws
                            // IndexOutOfRangeException, and the catch rethrows it to the caller.
                            currentSheetFlow.ManningsRoughness = lines[(int)AINP.AINP_SHEET_FLOW.MANNINGS_ROUGHNESS].ToDoubleDef(0.0);
                            currentSheetFlow.FlowLength = lines[(int)AINP.AINP_SHEET_FLOW.FLOW_LENGTH].ToDoubleDef(0.0);
                            currentSheetFlow.Slope = lines[(int)AINP.AINP_SHEET_FLOW.SLOPE].ToDoubleDef(0.0);
                            currentSheetFlow.RainfallIntensity = lines[(int)AINP.AINP_SHEET_FLOW.RAINFALL_INTENSITY].ToDoubleDef(0.0);
                           // Stores the edited flow path back into the same slot it was read from,
                           // following the same fallback to A.
                           switch (SheetFlowSection)
                            {
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA:
                                    currentSCSTR_55.SheetFlowpathA = currentSheetFlow;
                                    break;
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB:
                                    currentSCSTR_55.SheetFlowpathB = currentSheetFlow;
                                    break;
                                case AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC:
                                    currentSCSTR_55.SheetFlowpathC = currentSheetFlow;
                                    break;
                                default:
                                    currentSCSTR_55.SheetFlowpathA = currentSheetFlow;
                                    break;
                            }
                           // Assigning the TOC settings back to the subbasin is what puts the
                           // edits of this pass on the subbasin.
                           currentsubbasin.SCSTR55toc = currentSCSTR_55;
                        }
                    }
                }
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // callers see exactly which parse step failed.
                throw;
            }
        }

        /// <summary>
        /// Fills shallow concentrated flow path A, B or C of each matched subbasin, selected by
        /// ShallowFlowSection. Unknown section values fall back to path A. It adds a surface type
        /// column and an optional trailing velocity to the numeric fields.
        /// </summary>
        private void ImportShallowFlow(SSADocument Document, List<SECTION_PARAMETERS> ListData, AINP.AINP_SECTIONS ShallowFlowSection)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            SCSTR_55_TOC.SHALLOW_FLOW currentShallowFlow;
            SCSTR_55_TOC currentSCSTR_55;
            try
            {
                foreach (var linedata in ListData)
                {
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            currentSCSTR_55 = currentsubbasin.SCSTR55toc;
                            // Picks the path to edit; the write-back switch below repeats the same
                            // mapping.
                            switch (ShallowFlowSection)
                            {
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA:
                                    currentShallowFlow = currentSCSTR_55.ShallowFlowpathA;
                                    break;
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB:
                                    currentShallowFlow = currentSCSTR_55.ShallowFlowpathB;
                                    break;
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC:
                                    currentShallowFlow = currentSCSTR_55.ShallowFlowpathC;
                                    break;
                                default:
                                    currentShallowFlow = currentSCSTR_55.ShallowFlowpathA;
                                    break;
                            }

                            // Flow length and slope are required columns; a shorter line throws
                            // and the exception is rethrown.
                            currentShallowFlow.FlowLength = lines[(int)AINP.AINP_SHALLOW_FLOW.FLOW_LENGTH].ToDoubleDef(0.0);
                            currentShallowFlow.Slope = lines[(int)AINP.AINP_SHALLOW_FLOW.SLOPE].ToDoubleDef(0.0);
                            // The token is uppercased before the lookup because Enum.IsDefined
                            // with a string compares member names case-sensitively. For example
                            // "paved" becomes "PAVED" and matches. A numeric token such as "1" is
                            // not a name and so is not defined.
                            if (Enum.IsDefined(typeof(SURFACE_TYPE), (lines[(int)AINP.AINP_SHALLOW_FLOW.SURFACE_TYPE]).ToUpper()))
                            {
                                currentShallowFlow.SurfaceType = (SURFACE_TYPE)Enum.Parse(typeof(SURFACE_TYPE), lines[(int)AINP.AINP_SHALLOW_FLOW.SURFACE_TYPE].ToUpper());
                            }
                            else
                            {
                                // An unrecognised or misspelled surface type is not an error; it
                                // is stored as PAVED.
                                currentShallowFlow.SurfaceType = SURFACE_TYPE.PAVED;
                            }

                            // Velocity is the one optional column. On a line that stops before it,
                            // the path keeps whatever velocity it already had.
                            if (lines.Length > (int)AINP.AINP_SHALLOW_FLOW.VELOCITY)
                            {
                                currentShallowFlow.Velocity = lines[(int)AINP.AINP_SHALLOW_FLOW.VELOCITY].ToDoubleDef(0.0);
                            }
                           
                            // Writes the edited path back to the slot chosen above, with the same
                            // default to A.
                            switch (ShallowFlowSection)
                            {
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA:
                                    currentSCSTR_55.ShallowFlowpathA = currentShallowFlow;
                                    break;
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB:
                                    currentSCSTR_55.ShallowFlowpathB = currentShallowFlow;
                                    break;
                                case AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC:
                                    currentSCSTR_55.ShallowFlowpathC = currentShallowFlow;
                                    break;
                                default:
                                    currentSCSTR_55.ShallowFlowpathA = currentShallowFlow;
                                    break;
                            }
                            // Stores the TOC settings back on the subbasin.
                            currentsubbasin.SCSTR55toc = currentSCSTR_55;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills channel flow path A, B or C of each matched subbasin from ChannelFlowSection, with
        /// path A as the fallback. Channel lines carry five numeric columns and none of them is
        /// optional.
        /// </summary>
        private void ImportChannelFlow(SSADocument Document, List<SECTION_PARAMETERS> ListData, AINP.AINP_SECTIONS ChannelFlowSection)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            SCSTR_55_TOC.CHANNEL_FLOW currentChannelFlow;
            SCSTR_55_TOC currentSCSTR_55;
            try
            {
                foreach (var linedata in ListData)
                {
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            currentSCSTR_55 = currentsubbasin.SCSTR55toc;
                            // Selects the channel path; it must agree with the write-back switch
                            // that follows.
                            switch (ChannelFlowSection)
                            {
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA:
                                    currentChannelFlow = currentSCSTR_55.ChannelFlowpathA;
                                    break;
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB:
                                    currentChannelFlow = currentSCSTR_55.ChannelFlowpathB;
                                    break;
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC:
                                    currentChannelFlow = currentSCSTR_55.ChannelFlowpathC;
                                    break;
                                default:
                                    currentChannelFlow = currentSCSTR_55.ChannelFlowpathA;
                                    break;
                            }

                            // Roughness, length, slope, cross-section area and wetted perimeter
                            // are all read by AINP_CHANNEL_FLOW index. A line that stops early
                            // throws IndexOutOfRangeException.
                            currentChannelFlow.ManningsRoughness = lines[(int)AINP.AINP_CHANNEL_FLOW.MANNINGS_ROUGHNESS].ToDoubleDef(0.0);
                            currentChannelFlow.FlowLength = lines[(int)AINP.AINP_CHANNEL_FLOW.FLOW_LENGTH].ToDoubleDef(0.0);
                            currentChannelFlow.ChannelSlope = lines[(int)AINP.AINP_CHANNEL_FLOW.SLOPE].ToDoubleDef(0.0);
                            currentChannelFlow.XSectionArea = lines[(int)AINP.AINP_CHANNEL_FLOW.XSECTION_AREA].ToDoubleDef(0.0);
                            currentChannelFlow.WettedPerimeter = lines[(int)AINP.AINP_CHANNEL_FLOW.WETTED_PERIMETER].ToDoubleDef(0.0);
                            // Puts the edited channel path back in the slot it came from.
                            switch (ChannelFlowSection)
                            {
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA:
                                    currentSCSTR_55.ChannelFlowpathA = currentChannelFlow;
                                    break;
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB:
                                    currentSCSTR_55.ChannelFlowpathB = currentChannelFlow;
                                    break;
                                case AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC:
                                    currentSCSTR_55.ChannelFlowpathC = currentChannelFlow;
                                    break;
                                default:
                                    currentSCSTR_55.ChannelFlowpathA = currentChannelFlow;
                                    break;
                            }
                            // Stores the TOC settings back on the subbasin.
                            currentsubbasin.SCSTR55toc = currentSCSTR_55;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the PERCENTAGEAREA section straight from m_AINPData rather than taking a list
        /// argument. It sets the share of each subbasin assigned to subareas A, B and C.
        /// </summary>
        private void ImportPercentageArea(SSADocument Document)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null; 
            try
            {
                // The section entry is cast to List<SECTION_PARAMETERS>, so the stored value must
                // be that list type.
                foreach (SECTION_PARAMETERS linedata in (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.PERCENTAGEAREA])
                {
                    SCSTR_55_TOC currentSCSTR_55;
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            currentSCSTR_55 = currentsubbasin.SCSTR55toc;
                            // Columns are fixed positions rather than enum indexes: token 1 feeds
                            // A, token 2 feeds B and token 3 feeds C. So "S1 50 30 20" sets 50, 30
                            // and 20. Nothing here checks that the three add up to 100.
                            currentSCSTR_55.PercentageAreaA = lines[1].ToDoubleDef(0.0);
                            currentSCSTR_55.PercentageAreaB = lines[2].ToDoubleDef(0.0);
                            currentSCSTR_55.PercentageAreaC = lines[3].ToDoubleDef(0.0);
                            // The edited TOC settings are stored back on the subbasin.
                            currentsubbasin.SCSTR55toc = currentSCSTR_55;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }        

        /// <summary>
        /// Reads the TOCANDCN section from m_AINPData and sets each matched subbasin's time of
        /// concentration, curve number and runoff coefficient. Where the runoff coefficient goes
        /// depends on the project's hydrology method.
        /// </summary>
        private void ImportTOCandCN(SSADocument Document)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS linedata in (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.TOCANDCN])
                {
                    SUBAREA currentsubarea;
                    UK_MODIFIED_RATIONAL currentUKHydrology;
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            // SubArea is edited and assigned back at the end of the block.
                            // UKHydrology is only read here and then edited.
                            currentsubarea = currentsubbasin.SubArea;
                            currentUKHydrology = currentsubbasin.UKHydrology;
                            // The time-of-concentration column is read for every hydrology method.
                            currentsubbasin.TimeofConc = lines[(int)AINP.AINP_TOC_AND_CN.TIME_OF_CONC].ToDoubleDef(0.0);
                            currentsubarea.WhtCurveNumber = lines[(int)AINP.AINP_TOC_AND_CN.WHT_CURVE_NUMBER].ToDoubleDef(72.0);
                            // Under UK modified rational, the runoff coefficient column becomes
                            // the volumetric runoff coefficient, and the time-of-concentration
                            // column also fills the time of entry. Under any other method, the
                            // same column becomes the subarea's weighted runoff coefficient.
                            if (Document.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                            {
                                currentUKHydrology.VolRunoffCoeff = lines[(int)AINP.AINP_TOC_AND_CN.WHT_RUNOFF_COEFF].ToDoubleDef(0.76);
                                // Reuses the TIME_OF_CONC column, so time of entry equals the time
                                // of concentration just read.
                                currentUKHydrology.TimeofEntry = lines[(int)AINP.AINP_TOC_AND_CN.TIME_OF_CONC].ToDoubleDef(0.0);
                            }
                            else
                            {
                                currentsubarea.WhtRunoffCoeff = lines[(int)AINP.AINP_TOC_AND_CN.WHT_RUNOFF_COEFF].ToDoubleDef(0.72);
                            }
                            // The user-defined flag is optional. When the column is missing,
                            // IsUserDefinedTOC keeps its current value.
                            if (lines.Length > (int)AINP.AINP_TOC_AND_CN.IS_USER_DEFINED)
                            {
                                // Only a negative number counts as user-defined: "-1" gives true,
                                // while "0" or "1" give false.
                                currentsubbasin.IsUserDefinedTOC = (lines[(int)AINP.AINP_TOC_AND_CN.IS_USER_DEFINED].ToDoubleDef(0.0)) < 0 ? true : false;
                            }
                            // Stores the edited subarea back on the subbasin.
                            currentsubbasin.SubArea = currentsubarea;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }        
        #endregion Hydrology
        #region "Hec1"
        /// <summary>
        /// Sets the kinematic-wave subarea parameters held under SubAreaKey in each matched
        /// subbasin's LstHec1Subarea. It updates the existing entry or starts a fresh HEC1SUBAREA.
        /// The dictionary indexer at the end adds or replaces the entry under that key.
        /// </summary>
        private void ImportKinematicSubarea(SSADocument Document, List<SECTION_PARAMETERS> ListData, HEC1_SUBAREA_KEY SubAreaKey)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            HEC1SUBAREA thisHec1Subarea = new HEC1SUBAREA();
            try
            {
                foreach (var linedata in ListData)
                {
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            // Reusing an existing entry keeps fields set elsewhere, such as the
                            // loss settings, which ImportHEC1Loss may already have stored under
                            // this key.
                            if (currentsubbasin.LstHec1Subarea.ContainsKey(SubAreaKey))
                            {
                                thisHec1Subarea = currentsubbasin.LstHec1Subarea[SubAreaKey];
                            }
                            else
                            {
                                thisHec1Subarea = new HEC1SUBAREA();
                            }
                            thisHec1Subarea.FlowLength = lines[(int)AINP.AINP_KINEMATIC_SUBAREA.FLOW_LENGTH].ToDoubleDef(100);
                            thisHec1Subarea.AverageSlope = lines[(int)AINP.AINP_KINEMATIC_SUBAREA.SLOPE].ToDoubleDef(0.01);
                            thisHec1Subarea.ManningsRoughness = lines[(int)AINP.AINP_KINEMATIC_SUBAREA.MANNINGS_ROUGHNESS].ToDoubleDef(0.30);
                            thisHec1Subarea.ContributingArea = lines[(int)AINP.AINP_KINEMATIC_SUBAREA.PERCENTAGE_AREA].ToDoubleDef(50);
                            // The in-use flag is optional. A positive value turns it on and zero
                            // or negative turns it off. When the column is missing, the entry
                            // keeps its previous flag, or the new object's initial value.
                            if (lines.Length > (int)AINP.AINP_KINEMATIC_SUBAREA.IS_SUBAREA)
                            {
                                thisHec1Subarea.IsSubareaInUse = (lines[(int)AINP.AINP_KINEMATIC_SUBAREA.IS_SUBAREA].ToDoubleDef(0.0)) > 0 ? true : false;
                            }
                           
                            // The indexer assignment adds the key when it is new and overwrites it
                            // otherwise, so running this twice for one subbasin cannot raise a
                            // duplicate-key error.
                            currentsubbasin.LstHec1Subarea[SubAreaKey] = thisHec1Subarea;                            
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the HEC-1 loss settings of the LstHec1Subarea entry under SubAreaKey for each
        /// matched subbasin. The column layout of each line is chosen by the project's LossMethod,
        /// not by anything in the line, so a file must match the project setting.
        /// </summary>
        private void ImportHEC1Loss(SSADocument Document, List<SECTION_PARAMETERS> ListData, HEC1_SUBAREA_KEY SubAreaKey)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            HEC1LOSS currentHec1Loss;
            HEC1LOSS.EXPONENTIAL currentExponential;
            HEC1LOSS.GREEN_AMPT currentGreenAmpt;
            HEC1LOSS.HOLTAN currentHoltan;
            HEC1LOSS.SCS_CURVE_NUMBER currentSCSCurveNumber;
            HEC1LOSS.UNIFORM currentUniform;
            HEC1SUBAREA thisHec1Subarea = new HEC1SUBAREA();
            try
            {
                foreach (var linedata in ListData)
                {
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {                            
                            // Checking ContainsKey before reading avoids a KeyNotFoundException
                            // from the indexer.
                            if (currentsubbasin.LstHec1Subarea.Count > 0 && currentsubbasin.LstHec1Subarea.ContainsKey(SubAreaKey))
                            {
                                thisHec1Subarea = currentsubbasin.LstHec1Subarea[SubAreaKey];
                            }
                            else
                            {
                                thisHec1Subarea = new HEC1SUBAREA();
                                // A new entry is added to the dictionary at once under SubAreaKey.
                                // The indexer assignment at the end then replaces it with the
                                // edited object.
                                currentsubbasin.LstHec1Subarea.Add(SubAreaKey, thisHec1Subarea);
                            }
                            currentHec1Loss = thisHec1Subarea.HEC1LossMethod;
                            // Only the settings for the active loss method are edited; the other
                            // methods' settings on the same entry are left as they were.
                            switch (Document.ProjectOptions.LossMethod)
                            {
                                // Exponential lines carry four loss coefficients plus a percent
                                // impervious column, each read by its AINP_HEC1_EXPONENTIAL index.
                                case HEC1_LOSS_METHOD.EXPONENTIAL:
                                    currentExponential = currentHec1Loss.ExponentialLoss;
                                    currentExponential.InitialLossCoeff = lines[(int)AINP.AINP_HEC1_EXPONENTIAL.INITIAL_LOSS_COEFF].ToDoubleDef(1.0);
                                    currentExponential.InitialRainfallLoss = lines[(int)AINP.AINP_HEC1_EXPONENTIAL.INITIAL_RAINFALL_LOSS].ToDoubleDef(0.1);
                                    currentExponential.RainLossRate = lines[(int)AINP.AINP_HEC1_EXPONENTIAL.RAIN_LOSS_RATE].ToDoubleDef(3.5);
                                    currentExponential.Exponent = lines[(int)AINP.AINP_HEC1_EXPONENTIAL.EXPONENT].ToDoubleDef(0.1);
                                    currentHec1Loss.PercentImperviousArea = lines[(int)AINP.AINP_HEC1_EXPONENTIAL.IMPERVIOUS_AREA].ToDoubleDef(25.0d);
                                    // Stores the edited exponential settings back into the loss
                                    // object.
                                    currentHec1Loss.ExponentialLoss = currentExponential;
                                    break;
                                // Green-Ampt lines use their own AINP_HEC1_GREEN_AMPT indexes for
                                // initial loss, deficit, suction head, conductivity and percent
                                // impervious.
                                case HEC1_LOSS_METHOD.GREEN_AMPT:
                                    currentGreenAmpt = currentHec1Loss.GreenAmptLoss;
                                    currentGreenAmpt.InitialLoss = lines[(int)AINP.AINP_HEC1_GREEN_AMPT.INITIAL_LOSS].ToDoubleDef(1.0);
                                    currentGreenAmpt.InitialDeficit = lines[(int)AINP.AINP_HEC1_GREEN_AMPT.INITIAL_DEFICIT].ToDoubleDef(0.1);
                                    currentGreenAmpt.SuctionHead = lines[(int)AINP.AINP_HEC1_GREEN_AMPT.SUCTION_HEAD].ToDoubleDef(3.5);
                                    currentGreenAmpt.Conductivity = lines[(int)AINP.AINP_HEC1_GREEN_AMPT.CONDUCTIVITY].ToDoubleDef(0.1);
                                    currentHec1Loss.PercentImperviousArea = lines[(int)AINP.AINP_HEC1_GREEN_AMPT.IMPERVIOUS_AREA].ToDoubleDef(25.0d);
                                    currentHec1Loss.GreenAmptLoss = currentGreenAmpt;
                                    break;
                                // Holtan lines read loss rate, infiltration rate, initial storage,
                                // exponent and percent impervious by AINP_HEC1_HOLTAN index.
                                case HEC1_LOSS_METHOD.HOLTAN:
                                    currentHoltan = currentHec1Loss.HoltanLoss;
                                    currentHoltan.LossRate = lines[(int)AINP.AINP_HEC1_HOLTAN.LOSS_RATE].ToDoubleDef(1.0);
                                    currentHoltan.InfiltrationRate = lines[(int)AINP.AINP_HEC1_HOLTAN.INFILTRATION_RATE].ToDoubleDef(0.1);
                                    currentHoltan.InitialStorage = lines[(int)AINP.AINP_HEC1_HOLTAN.INITIAL_STORAGE].ToDoubleDef(3.5);
                                    currentHoltan.Exponent = lines[(int)AINP.AINP_HEC1_HOLTAN.EXPONENT].ToDoubleDef(0.1);
                                    currentHec1Loss.PercentImperviousArea = lines[(int)AINP.AINP_HEC1_HOLTAN.IMPERVIOUS_AREA].ToDoubleDef(25.0d);
                                    currentHec1Loss.HoltanLoss = currentHoltan;
                                    break;
                                // Curve number lines carry only three values: curve number,
                                // initial abstraction and percent impervious.
                                case HEC1_LOSS_METHOD.SCS_CURVE_NUMBER:
                                    currentSCSCurveNumber = currentHec1Loss.CurveNumberLoss;
                                    currentSCSCurveNumber.CurveNumber = lines[(int)AINP.AINP_HEC1_CURVE_NUMBER.CURVE_NUMBER].ToDoubleDef(72);
                                    currentSCSCurveNumber.InitialAbstraction = lines[(int)AINP.AINP_HEC1_CURVE_NUMBER.INITIAL_ABSTRACTION].ToDoubleDef(0.77);
                                    currentHec1Loss.PercentImperviousArea = lines[(int)AINP.AINP_HEC1_CURVE_NUMBER.IMPERVIOUS_AREA].ToDoubleDef(25.0d);
                                    currentHec1Loss.CurveNumberLoss = currentSCSCurveNumber;
                                    break;
                                case HEC1_LOSS_METHOD.UNIFORM:
                                    currentUniform = currentHec1Loss.UniformLoss;
                                    // Uniform values are read only when the line reaches the
                                    // impervious area column. A shorter line leaves the uniform
                                    // settings and percent impervious unchanged instead of
                                    // throwing.
                                    if (lines.Length > (int)AINP.AINP_HEC1_UNIFORM.IMPERVIOUS_AREA)
                                    {
                                        currentUniform.InitialLoss = lines[(int)AINP.AINP_HEC1_UNIFORM.INITIAL_LOSS].ToDoubleDef(1.0);
                                        currentUniform.UniformLoss = lines[(int)AINP.AINP_HEC1_UNIFORM.UNIFORM_LOSS].ToDoubleDef(1.0);
                                        currentHec1Loss.PercentImperviousArea = lines[(int)AINP.AINP_HEC1_UNIFORM.IMPERVIOUS_AREA].ToDoubleDef(25.0d);
                                    }

                                    currentHec1Loss.UniformLoss = currentUniform;
                                    break;
                            }
                            // Stores the edited loss settings on the subarea and then the subarea
                            // under its key.
                            thisHec1Subarea.HEC1LossMethod = currentHec1Loss;
                            currentsubbasin.LstHec1Subarea[SubAreaKey] = thisHec1Subarea;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the PHYSICAL_HEC1 section from m_AINPData and sets each matched subbasin's
        /// measured area and its HEC1 base-flow settings.
        /// </summary>
        private void ImportHEC1PhysicalProps(SSADocument Document)
        {
            const char delimiter = ' ';
            string[] flowlines = { delimiter.ToString() };
            string[] lines = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin currentsubbasin = null;
            HEC1 currentHEC1;
            try
            {
                foreach (SECTION_PARAMETERS linedata in (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.PHYSICAL_HEC1])
                {
                    lines = linedata.Line.Split(flowlines, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 0)
                    {
                        currentsubbasin = (Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, lines[0].Trim()) as Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin);
                        if (currentsubbasin != null)
                        {
                            currentHEC1 = currentsubbasin.HEC1;
                            currentsubbasin.AreaMeasured = lines[(int)AINP.AINP_HEC1_PHYSICAL_PROPS.AREA].ToDoubleDef(5.0);
                            currentHEC1.InitialBaseFlow = lines[(int)AINP.AINP_HEC1_PHYSICAL_PROPS.BASE_FLOW].ToDoubleDef(0.0);
                            currentHEC1.RecessionBaseFlow = lines[(int)AINP.AINP_HEC1_PHYSICAL_PROPS.RECESSION_BASE_FLOW].ToDoubleDef(0.0);
                            currentHEC1.RecessionConstant = lines[(int)AINP.AINP_HEC1_PHYSICAL_PROPS.RECESSION_CONSTANT].ToDoubleDef(0.0);
                            // Unlike the optional flags elsewhere in this class, the base-flow
                            // flag is required, so a short line throws. A positive value turns
                            // base flow on and zero or negative turns it off.
                            currentHEC1.IsBaseFlow = (lines[(int)AINP.AINP_HEC1_PHYSICAL_PROPS.IS_BASE_FLOW].ToDoubleDef(0.0)) > 0 ? true : false;                            
                            // Stores the edited HEC1 settings back on the subbasin.
                            currentsubbasin.HEC1 = currentHEC1;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion Hec1
        #endregion "Private Methods"
    }
}
