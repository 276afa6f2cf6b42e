/*
 * Reads several sections from the parsed section table m_AINPData and writes them onto an
 * SSADocument: storage pipes, the dimensionless unit hydrograph, rainfall designer data, version
 * tags, sizing and surcharging options, available pipe sizes, flow control devices and applied
 * computed diameters. Each import walks the SECTION_PARAMETERS list for one section, splits every
 * Line on single spaces with empty entries dropped, and picks fields by fixed token position.
 * Curves, time series, nodes and links are looked up by label, and lines whose label finds nothing
 * are skipped, so those sections only take effect once the referenced objects are already in the
 * document. Parse errors and too-short lines raise exceptions that the rethrowing catch blocks
 * pass straight to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        #region Private Members

        /// <summary>
        /// Imports the Piped Storage Data from the AINP file to the Document.
        /// </summary>
        /// <param name="Document">SSADocunent.</param>
        private void ImportPipeStorageData(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;

            try
            {
                // Each line names an existing storage curve in token 0 and a pipe type in token 1;
                // the remaining columns sit at the same positions for every type, so a given index
                // means the same field in each case below.
                foreach (SECTION_PARAMETERS objParameter in (List<SECTION_PARAMETERS>)(m_AINPData[
                                                                                            AINP.
                                                                                                AINP_SECTIONS.
                                                                                                PIPESTORAGE]))
                {
                    // RemoveEmptyEntries makes runs of spaces act as one separator, so "A  ARC 2"
                    // yields three tokens rather than five.
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // The direct cast assumes any curve found under this label is a
                        // StorageCurve; a missing label gives null and the line is ignored.
                        var objStorageCurve =
                            (StorageCurve)
                            Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, sLineAsTokens[0].Trim());

                        if (objStorageCurve != null)
                        {
                            // Enum.Parse is case-sensitive, hence the upper-casing; a type token
                            // that matches no member throws ArgumentException, and one that parses
                            // to another member falls through the switch with nothing stored.
                            switch ((STORAGE_PIPE_TYPE)Enum.Parse(typeof(STORAGE_PIPE_TYPE), sLineAsTokens[1].ToUpper()))
                            {
                                // Arch pipes read tokens 2 and 4 through 13, so the line needs at
                                // least 14 tokens or indexing throws.
                                case STORAGE_PIPE_TYPE.ARC:
                                    var undergroundArcchPipeData = new UNDERGROUND_ARCH_PIPE_DATA();
                                    undergroundArcchPipeData.Barrels = sLineAsTokens[2].ToIntDef(0);
                                    undergroundArcchPipeData.Rise = sLineAsTokens[4].ToDoubleDef(0);
                                    undergroundArcchPipeData.DepthIncrement = sLineAsTokens[5].ToDoubleDef(0);
                                    undergroundArcchPipeData.Length = sLineAsTokens[6].ToDoubleDef(0);
                                    // Any casing of "yes" gives true; every other token, including
                                    // "NO" or "1", gives false.
                                    undergroundArcchPipeData.IsIncludeHeaders = sLineAsTokens[7].ToUpper() == "YES";
                                    undergroundArcchPipeData.Span = sLineAsTokens[8].ToDoubleDef(0);
                                    undergroundArcchPipeData.StoneBase = sLineAsTokens[9].ToDoubleDef(0);
                                    undergroundArcchPipeData.AdditionalWidth = sLineAsTokens[10].ToDoubleDef(0);
                                    undergroundArcchPipeData.IsStoneFill = sLineAsTokens[11].ToUpper() == "YES";
                                    undergroundArcchPipeData.StoneCover = sLineAsTokens[12].ToDoubleDef(0);
                                    undergroundArcchPipeData.StoneVoids = sLineAsTokens[13].ToDoubleDef(0);

                                    // Only the property for the parsed type is assigned, so a
                                    // curve keeps whatever data it already held for the other two
                                    // types.
                                    objStorageCurve.UnderGroundArchPipeData = undergroundArcchPipeData;
                                    break;

                                // Circular pipes read the same layout as arches minus rise and
                                // span, with diameter in token 4; at least 14 tokens are still
                                // required.
                                case STORAGE_PIPE_TYPE.CIRCULAR:
                                    var undergroundPipeData = new UNDERGROUND_PIPES_DATA();
                                    undergroundPipeData.Barrels = sLineAsTokens[2].ToIntDef(0);
                                    undergroundPipeData.Diameter = sLineAsTokens[4].ToDoubleDef(0);
                                    undergroundPipeData.DepthIncrement = sLineAsTokens[5].ToDoubleDef(0);
                                    undergroundPipeData.Length = sLineAsTokens[6].ToDoubleDef(0);
                                    undergroundPipeData.IsIncludeHeaders = sLineAsTokens[7].ToUpper() == "YES";
                                    undergroundPipeData.StoneBase = sLineAsTokens[9].ToDoubleDef(0);
                                    undergroundPipeData.AdditionalWidth = sLineAsTokens[10].ToDoubleDef(0);
                                    undergroundPipeData.IsStoneFill = sLineAsTokens[11].ToUpper() == "YES";
                                    undergroundPipeData.StoneCover = sLineAsTokens[12].ToDoubleDef(0);
                                    undergroundPipeData.StoneVoids = sLineAsTokens[13].ToDoubleDef(0);

                                    objStorageCurve.UnderGroundPipeData = undergroundPipeData;
                                    break;

                                // Chambers skip the barrel and depth columns and add the chamber
                                // count and model in tokens 14 and 15, so these lines need at
                                // least 16 tokens.
                                case STORAGE_PIPE_TYPE.CHAMBERS:
                                    var storageChamber = new STORAGE_CHAMBERS_DATA();
                                    storageChamber.Length = sLineAsTokens[6].ToDoubleDef(0);
                                    storageChamber.StoneBase = sLineAsTokens[9].ToDoubleDef(0);
                                    storageChamber.AdditionalWidth = sLineAsTokens[10].ToDoubleDef(0);
                                    storageChamber.IsStoneFill = sLineAsTokens[11].ToUpper() == "YES";
                                    storageChamber.StoneCover = sLineAsTokens[12].ToDoubleDef(0);
                                    storageChamber.StoneVoids = sLineAsTokens[13].ToDoubleDef(0);
                                    storageChamber.NumChambers = sLineAsTokens[14].ToIntDef(0);
                                    // The model text goes through GetStorageChamberType, which
                                    // never throws and falls back to a default member.
                                    storageChamber.Type = GetStorageChamberType(sLineAsTokens[15].Trim());

                                    objStorageCurve.StorageChambersData = storageChamber;
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A bare throw passes the original exception on with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Gets the storage chamber types.
        /// </summary>
        /// <param name="ChamberType">The chamber type.</param>
        /// <returns>STORAGE_CHAMBERS_TYPE.</returns>
        private STORAGE_CHAMBERS_TYPE GetStorageChamberType(string ChamberType)
        {
            if (Enum.IsDefined(typeof(STORAGE_CHAMBERS_TYPE), ChamberType)) // the writer writes the enum name
                return (STORAGE_CHAMBERS_TYPE)Enum.Parse(typeof(STORAGE_CHAMBERS_TYPE), ChamberType);
            // Tokens that are not exact member names are compared in upper case against the
            // spellings below, so a token that differs from a case label only in letter case still
            // maps to that label's member.
            switch (ChamberType.ToUpper())
            {
                case "ADS_STORMTECH_SC_310":
                    return STORAGE_CHAMBERS_TYPE.ADS_StormTech_SC_310;

                case "ADS_STORMTECH_SC_740":
                    return STORAGE_CHAMBERS_TYPE.ADS_StormTech_SC_740;

                case "CULTEC_CONTACTOR_100":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Contactor_100;

                case "CULTEC_CONTACTOR_100HD":
                    // Several labels differ from their member names by underscores or suffixes,
                    // which is why exact-name parsing alone does not cover them.
                    return STORAGE_CHAMBERS_TYPE.Cultec_Contactor_100_HD;

                case "CULTEC_CONTACTOR_125":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Contactor_125;

                case "CULTEC_CONTACTOR_EZ24":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Contactor_EZ_24;

                case "CULTEC_CONTACTOR_FIELD_DRAIN_C4":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Contactor_Field_Drain_C_4;

                case "CULTEC_HVLV_180":
                    return STORAGE_CHAMBERS_TYPE.Cultec_HVLV_180_Header;

                case "CULTEC_HVLV_F110":
                    return STORAGE_CHAMBERS_TYPE.Cultec_HVLV_F_110_Feed_Connector;

                case "CULTEC_HVLV_F24":
                    return STORAGE_CHAMBERS_TYPE.Cultec_HVLV_F_24_Feed_Connector;

                case "CULTEC_HVLV_V8":
                    return STORAGE_CHAMBERS_TYPE.Cultec_HVLV_V8_Header;

                case "CULTEC_RECHARGER_150":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_150;

                case "CULTEC_RECHARGER_180_HD":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_180;

                case "CULTEC_RECHARGER_280_HD":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_280;

                case "CULTEC_RECHARGER_330_HD":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_330;

                case "CULTEC_RECHARGER_330XL":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_330_XL;

                case "CULTEC_RECHARGER_V8_HD":
                    return STORAGE_CHAMBERS_TYPE.Cultec_Recharger_V8_HD;

                case "HYDROLOGIC_STORMCHAMBER":
                    return STORAGE_CHAMBERS_TYPE.HydroLogic_StormChamber;
                // Unrecognised text maps silently to the same member as the first label, so a
                // misspelt model loads without error.
                default:
                    return STORAGE_CHAMBERS_TYPE.ADS_StormTech_SC_310;
            }
        }

        /// <summary>
        /// Imports the UD Hydro Graph Data from the AINP File to the Current Document.
        /// </summary>
        /// <param name="Document">Document.</param>
        private void ImportDUHydrographData(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;

            try
            {
                // A fresh graph replaces any existing one, so repeated imports do not merge
                // points, and the new graph takes the next handle from the document.
                Document.DUHydroGraph = new DUHGraph();
                Document.DUHydroGraph.EntityHandle = Document.GetNextHandle();
                foreach (SECTION_PARAMETERS objParameter in (List<SECTION_PARAMETERS>)(m_AINPData[
                                                                                            AINP.
                                                                                                AINP_SECTIONS.
                                                                                                DIMENSIONLESSUH]))
                {
                    // Each line carries label, type and peak rate factor in tokens 0 to 2 and one
                    // row of four values in tokens 3 to 6, so at least 7 tokens are needed.
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // The description is copied only while it still equals the empty string,
                        // so the first line that supplies one wins.
                        if (Document.DUHydroGraph.Description == string.Empty)
                        {
                            Document.DUHydroGraph.Description = objParameter.Description;
                        }
                        // Header fields are read only before the first point is added, so label,
                        // type and peak factor come from the first line and later lines contribute
                        // only their points.
                        if (Document.DUHydroGraph.DHPoints.Count == 0)
                        {
                            Document.DUHydroGraph.Label = sLineAsTokens[0].Trim();
                            Document.DUHydroGraph.Type = GetDHUType(sLineAsTokens[1].Trim());
                            Document.DUHydroGraph.PeakRateFactor = sLineAsTokens[2].ToDoubleDef(0);
                        }

                        // One DH_POINTS entry is appended per line in file order; for example,
                        // three lines give three points with the header taken from line one.
                        var points = new DH_POINTS();
                        points.APoint = sLineAsTokens[3].ToDoubleDef(0);
                        points.BPoint = sLineAsTokens[4].ToDoubleDef(0);
                        points.CPoint = sLineAsTokens[5].ToDoubleDef(0);
                        points.DPoint = sLineAsTokens[6].ToDoubleDef(0);

                        Document.DUHydroGraph.DHPoints.Add(points);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the type of the DHU.
        /// </summary>
        /// <param name="DHUType">The DHU type.</param>
        /// <returns>DUH_TYPE.</returns>
        private DUH_TYPE GetDHUType(string DHUType)
        {
            // Upper-casing and swapping underscores for hyphens lets both spellings reach the same
            // case, so "Georgia_323" and "GEORGIA-323" both become "GEORGIA-323".
            switch (DHUType.ToUpper().Replace('_', '-')) // the writer writes the enum name (USER_DEFINED)
            {
                case "USER-DEFINED":
                    return DUH_TYPE.USER_DEFINED;


                case "SWFWMD-256":
                    return DUH_TYPE.SWFWMD_256;

                case "SCS":
                    return DUH_TYPE.SCS;

                case "GEORGIA-323":
                    return DUH_TYPE.GEORGIA_323;

                case "GEORGIA-300":
                    return DUH_TYPE.GEORGIA_300;

                case "DELMARVA":
                    return DUH_TYPE.DELMARVA;

                // Any unmatched text, including an empty token, becomes USER_DEFINED rather than
                // throwing.
                default:
                    return DUH_TYPE.USER_DEFINED;
            }
        }

        /// <summary>
        /// Imports the Rainfall Designer from the AINP File.
        /// </summary>
        /// <param name="Document">Document.</param>
        private void ImportRainfallDesignerData(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;
            TimeSeries objTimeSeries = null;


            try
            {
                // Token 0 names a time series that must already be in the document; lines for
                // unknown labels are skipped.
                foreach (SECTION_PARAMETERS objParameter in (List<SECTION_PARAMETERS>)(m_AINPData[
                                                                                            AINP.
                                                                                                AINP_SECTIONS.
                                                                                                GRAINFALLDESIGNER]))
                {
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        objTimeSeries = (TimeSeries)
                                        Document.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, sLineAsTokens[0]);
                        if (objTimeSeries != null)
                        {
                            // The type is found by substring search on the whole raw line, so
                            // "UserDefined" is checked first and wins if both words appear; if
                            // neither appears the series keeps its current type.
                            if (objParameter.Line.Contains("UserDefined"))
                            {
                                objTimeSeries.Type = TIMESERIES_TYPE.USER_DEFINED;
                            }
                            else if (objParameter.Line.Contains("Standard"))
                            {
                                objTimeSeries.Type = TIMESERIES_TYPE.STANDARD_RAINFALL;
                            }

                            // Only lines with exactly 11 tokens fill rainfall data; shorter or
                            // longer lines change at most the type set above.
                            if (sLineAsTokens.Length == 11)
                            {
                                // The fields are edited on a local that GetCountyState also takes
                                // by ref, and the finished value is stored back through the
                                // property at the end.
                                var rainfallData = objTimeSeries.RainfallData;

                                // Token 1 must name a RAINFALL_TYPE member once upper-cased,
                                // otherwise Enum.Parse throws.
                                rainfallData.RainfallType = (RAINFALL_TYPE)Enum.Parse(typeof(RAINFALL_TYPE), sLineAsTokens[1].ToUpper().Trim());
                                // Tokens 2, 3 and 8 are handed to GetCountyState together with the
                                // document so it can fill location-related fields of rainfallData.
                                objTimeSeries.GetCountyState(Document, sLineAsTokens[2].Trim(), sLineAsTokens[3].Trim(), sLineAsTokens[8].Trim(), ref rainfallData);

                                // Convert.ToInt32 throws on non-numeric text; numbers other than
                                // 1, 2, 5, 10, 25, 50 or 100 match no case and leave the existing
                                // return period unchanged.
                                switch (Convert.ToInt32(sLineAsTokens[4]))
                                {
                                    case 1:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.ONE_YEAR;
                                        break;
                                    case 2:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.TWO_YEAR;
                                        break;
                                    case 5:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.FIVE_YEAR;
                                        break;
                                    case 10:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.TEN_YEAR;
                                        break;
                                    case 25:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.TWENTY_FIVE_YEAR;
                                        break;
                                    case 50:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.FIFITY_YEAR;
                                        break;
                                    case 100:
                                        rainfallData.ReturnPeriod = RETURN_PERIOD.HUNDRED_YEAR;
                                        break;
                                }

                                rainfallData.RainfallDepth = sLineAsTokens[5].ToDoubleDef(0);
                                // The interval and duration are parsed as DateTime values under
                                // the current culture, so a malformed token throws
                                // FormatException.
                                rainfallData.DataInterval = Convert.ToDateTime(sLineAsTokens[6]);
                                // The storm day count uses 1 as its default instead of 0.
                                rainfallData.StormDays = sLineAsTokens[9].ToIntDef(1);
                                rainfallData.StormDuration = Convert.ToDateTime(sLineAsTokens[10].Trim());

                                objTimeSeries.RainfallData = rainfallData;
                            }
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
        /// Gets the Return Period Enumeration from the Return Period value.
        /// </summary>
        /// <param name="ReturnPeriod">Return Period As Integer</param>
        /// <returns></returns>
        private RETURN_PERIOD GetReturnPeriod(int ReturnPeriod)
        {
            // Maps the same numbers as the rainfall switch above, but here any other value, such
            // as 3, returns ONE_YEAR.
            switch (ReturnPeriod)
            {
                case 1:
                    return RETURN_PERIOD.ONE_YEAR;

                case 2:
                    return RETURN_PERIOD.TWO_YEAR;

                case 5:
                    return RETURN_PERIOD.FIVE_YEAR;

                case 10:
                    return RETURN_PERIOD.TEN_YEAR;

                case 25:
                    return RETURN_PERIOD.TWENTY_FIVE_YEAR;
                case 50:
                    return RETURN_PERIOD.FIFITY_YEAR;
                case 100:
                    return RETURN_PERIOD.HUNDRED_YEAR;
            }
            return RETURN_PERIOD.ONE_YEAR;
        }

        /// <summary>
        /// Imports the version from the AINP File to the Document.
        /// </summary>
        /// <param name="Document">SSADocument.</param>
        private void ImportVersion(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            var sKey = string.Empty;
            var sValue = string.Empty;
            string[] sLineAsTokens = null;

            try
            {
                // Each line is a tag followed by a value; lines with fewer than two tokens are
                // skipped.
                foreach (SECTION_PARAMETERS objParameter in (List<SECTION_PARAMETERS>)(m_AINPData[AINP.AINP_SECTIONS.VERSION]))
                {
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 1)
                    {
                        sKey = sLineAsTokens[0];
                        sValue = sLineAsTokens[1];

                        // Tags must match AINP_SPF_VERSION_TAGS names exactly in case; an unknown
                        // tag throws, and a known tag without a case here is ignored.
                        switch ((AINP.AINP_SPF_VERSION_TAGS)(Enum.Parse(typeof(AINP.AINP_SPF_VERSION_TAGS), sKey)))
                        {
                            case AINP.AINP_SPF_VERSION_TAGS.SPF_VERSION:
                                // Values are kept in the class fields m_SPFVersion and
                                // m_BuildVersion, so they outlive this call.
                                m_SPFVersion = sValue.Trim();
                                break;
                            case AINP.AINP_SPF_VERSION_TAGS.PRODUCT_VERSION:
                                m_BuildVersion = sValue.Trim();
                                break;
                        }
                    }

                }
                // Called once after the loop even for an empty section, in which case it passes
                // whatever the two fields already held.
                Document.SetDocumentVersion(m_SPFVersion, m_BuildVersion);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Imports the Uk Sizing and Surcharging Options.
        /// </summary>
        /// <param name="Document">SSADocument.</param>
        private void ImportSizingSurchargingOptions(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string sKey = string.Empty;
            string sValue = string.Empty;
            string[] sLineAsTokens = null;
            // The options object is fetched once and every tag below writes into it.
            var ukOptions = Document.ProjectOptions.UKOptions;

            try
            {
                foreach (SECTION_PARAMETERS objParameter in
                    (List<SECTION_PARAMETERS>)(m_AINPData[AINP.AINP_SECTIONS.SIZING_SURCHARGING_OPTIONS]))
                {
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // A line with only a key does not reset sValue, so such a line reuses the
                        // value from the line before it.
                        sKey = sLineAsTokens[0];
                        if (sLineAsTokens.Length > 1)
                        {
                            sValue = sLineAsTokens[1];
                        }
                        // Keys go through a case-sensitive Enum.Parse, so an unknown tag throws
                        // and aborts the remaining lines of the section.
                        switch ((AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS)(Enum.Parse(typeof(AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS), sKey)))
                        {
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_RET_PERIOD:
                                ukOptions.SizingReturnPeriod = sValue.ToIntDef(0);
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SURCHARGING_RET_PERIOD:
                                ukOptions.SurchargingReturnPeriod = sValue.ToIntDef(0);
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_MAX_DEPTH:
                                ukOptions.SizingMaxDepth = sValue.ToIntDef(0);
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_MIN_VELOCITY:
                                ukOptions.SizingMinVelocity = sValue.ToDoubleDef(0);
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.TOP_NODE_ID:
                                // The node is matched by label and only its entity handle is
                                // stored; if no node has that label, the previous handle stays.
                                var objTopNode = Document.GetNode(NODE_SEARCH_ON.ON_LABEL, sValue.Trim());
                                if (objTopNode != null)
                                {
                                    ukOptions.TopNodeHandle = objTopNode.EntityHandle;
                                }
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_RISIZE_ALL_PIPES:
                                // Flags use a sign test: a negative value such as -1 reads as
                                // true, while 0, 1 or a value read as 0 all read as false.
                                ukOptions.IsResizeAllPipes = sValue.ToIntDef(0) < 0;
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SURCHARGING_ANALYSIS_STATUS:
                                ukOptions.IsSurchargingAnalysis = sValue.ToIntDef(0) < 0;
                                break;
                            case AINP.AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS.SIZING_OPTIONS:
                                ukOptions.IsPipeSizing = sValue.ToIntDef(0) < 0;
                                break;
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
        /// Imports the Uk Pipe Available Pipe Sizing Options.
        /// </summary>
        /// <param name="Document">SSADocument.</param>
        private void ImportAvailablePipeSizingOptions(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;
            try
            {
                foreach (SECTION_PARAMETERS objParameter in
                    (List<SECTION_PARAMETERS>)(m_AINPData[AINP.AINP_SECTIONS.AVAILABLE_PIPE_SIZES_OPTIONS]))
                {
                    // Each line is index, diameter and a used flag, so at least three tokens are
                    // needed.
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // Entries are appended to the existing list and nothing here clears it, so
                        // running the import twice gives each size twice.
                        var pipeSizes = new PIPE_SIZES_OPTIONS();
                        // The index goes through Convert.ToInt32, which throws on non-numeric
                        // text, unlike the default-taking parses on the other columns.
                        pipeSizes.Index = Convert.ToInt32(sLineAsTokens[0]);
                        pipeSizes.Diameter = sLineAsTokens[1].ToDoubleDef(0);
                        // As with the options flags, only a negative value such as -1 marks a size
                        // as used.
                        pipeSizes.IsUsed = sLineAsTokens[2].ToIntDef(0) < 0;
                        Document.ProjectOptions.UKOptions.AvailablePipeSizeOptions.Add(pipeSizes);
                    }

                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Imports the Flow Control Device Data.
        /// </summary>
        /// <param name="Document">SSADocument</param>
        private void ImportFlowControlDeviceData(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;
            Junction outFallSctuctureAssembly = null;
            try
            {
                foreach (SECTION_PARAMETERS objParameter in
                    (List<SECTION_PARAMETERS>)(m_AINPData[AINP.AINP_SECTIONS.FLOW_CONTROL_DEVICE]))
                {
                    // Token 0 is a node label and token 1 the maximum outflow.
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // A missing label yields null and the line is skipped; a node that exists
                        // but is not a Junction makes the cast throw InvalidCastException.
                        outFallSctuctureAssembly = (Junction)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, sLineAsTokens[0]);
                        if (outFallSctuctureAssembly != null)
                        {
                            outFallSctuctureAssembly.MaximumOutflow = sLineAsTokens[1].ToDoubleDef(0);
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
        /// Imports the Computed Diameter Applied Data.
        /// </summary>
        /// <param name="Document">SSADocunment.</param>
        private void ImportAppliedCompDiameterData(SSADocument Document)
        {
            string[] Delimiter = new[] { " " };
            string[] sLineAsTokens = null;
            Pipe pipe = null;
            SSALink link = null;
            try
            {
                foreach (SECTION_PARAMETERS objParameter in
                    (List<SECTION_PARAMETERS>)(m_AINPData[AINP.AINP_SECTIONS.APPLY_COMPUTED_DIAMETER]))
                {
                    sLineAsTokens = objParameter.Line.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (sLineAsTokens.Length > 0)
                    {
                        // Cleared for every line so a pipe found on an earlier line is never
                        // updated by a later one whose label fails to match.
                        pipe = null;
                        // The link is fetched as an SSALink first so its conveyance type can be
                        // checked before the narrower cast to Pipe.
                        link = (SSALink)Document.GetLink(LINK_SEARCH_ON.ON_LABEL, sLineAsTokens[0]);
                        if (link != null && link.Type == CONVEYANCE_TYPE.PIPE)
                        {
                            // Only pipe links reach this cast; other conveyance types are skipped
                            // without an exception.
                            pipe = (Pipe)Document.GetLink(LINK_SEARCH_ON.ON_LABEL, sLineAsTokens[0]);
                        }
                        if (pipe != null)
                        {
                            // Token 1 is trimmed and upper-cased, so any casing of "yes" applies
                            // the computed diameter and every other value clears the flag.
                            pipe.IsComputedDiaApplied = sLineAsTokens[1].Trim().ToUpper() == "YES";
                        }
                    }

                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
