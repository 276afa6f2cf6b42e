#region Using Directives
using System;
using System.IO;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Autodesk.SOLLETRO.Utils;
#endregion

namespace Autodesk.SOLLETRO.SSA.IO
{
    #region Global Namespace Objects

    public partial class IniAccess
    {
        #region Private Import Methods
        /// <summary>
        /// Fills ProjectINI and GeneralOptions from the DEFAULTS section. It handles enum keys
        /// first, then numeric defaults, then conduit shape and geometry, and last the infiltration
        /// parameters for the chosen method.
        /// </summary>
        private void ImportDefaults()
        {
            IniFile objIniFile = null;
            SSALink objSSALink = null;
            string strValue = string.Empty;
            string strSubbasinModel = string.Empty;
            string strTOC = string.Empty;
            string strDepthElevation = string.Empty;
            string strFeeInch = string.Empty;
            string strAreaUnit = string.Empty;
            string strPondExfiltration = string.Empty;
            string strFeeInch_ForceMain = string.Empty;
            string strGlobalFlowUnits = string.Empty;
            string strInfiltrationMethod = string.Empty;
            string strRoutingModel = string.Empty;
            SHAPE_TYPE intPipeShapeType;
            // Four conduit geometry values, filled in order from CONDUIT_GEOM1 to CONDUIT_GEOM4
            // before the shape is created.
            double[] dblGeometry = new double[4];

            try
            {
                // A missing file is not an error: the method returns and every ProjectINI value
                // keeps its current setting.
                if (File.Exists(m_IniFilePath))
                {
                    objSSALink = new SSALink();
                    // Starts as Undefined so that CreateShape still gets a definite type when
                    // CONDUIT_SHAPE is absent or names no SHAPE_TYPE member.
                    intPipeShapeType = SHAPE_TYPE.Undefined;
                    objIniFile = new IniFile(m_IniFilePath);
                    // strValue holds FLOW_UNITS here and is reused for CONDUIT_SHAPE further down,
                    // after this value has been consumed.
                    strValue = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "FLOW_UNITS");
                    strSubbasinModel = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "Subbasin_Method");
                    strTOC = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "Time_of_Conc");
                    strDepthElevation = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "DEPTH_ELEVATION");
                    strFeeInch = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "FEET_INCH");
                    strAreaUnit = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "AREA_UNIT");
                    strPondExfiltration = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "POND_EXFILTRATION");
                    strFeeInch_ForceMain = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "FORCE_MAIN_EQUATION");
                    strGlobalFlowUnits = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "GLOBAL_FLOW_UNITS");
                    strInfiltrationMethod = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "INFILTRATION");
                    strRoutingModel = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "ROUTING_MODEL");

                    // Every enum key below follows the same rule: an empty value or a name that is
                    // not defined leaves the existing ProjectINI setting as it is, so a bad entry
                    // never throws from Enum.Parse.
                    if (strValue.Length > 0)
                    {
                        // Enum.IsDefined with a string compares against member names,
                        // case-sensitively. Uppercasing lets a lower-case entry in the file match,
                        // but only upper-case member names can ever match. A numeric string such
                        // as "2" is not a name and is ignored.
                        if (Enum.IsDefined(typeof(FLOW_UNITS), strValue.ToUpper()) == true)
                        {
                            ProjectINI.FlowUnit = (FLOW_UNITS)Enum.Parse(typeof(FLOW_UNITS),
                                strValue.ToUpper());
                        }
                    }
                    if (strSubbasinModel.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(HYDROLOGY_METHOD), strSubbasinModel.ToUpper()) == true)
                        {
                            ProjectINI.HydrologyMethod = (HYDROLOGY_METHOD)Enum.Parse(typeof(HYDROLOGY_METHOD),
                                strSubbasinModel.ToUpper());
                        }
                    }
                    if (strTOC.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(TOC_METHOD), strTOC.ToUpper()) == true)
                        {
                            ProjectINI.TimeofConc = (TOC_METHOD)Enum.Parse(typeof(TOC_METHOD),
                                strTOC.ToUpper());
                        }
                    }
                    if (strDepthElevation.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(DEPTH_ELEVATION), strDepthElevation.ToUpper()) == true)
                        {
                            ProjectINI.DepthElevation = (DEPTH_ELEVATION)Enum.Parse(typeof(DEPTH_ELEVATION),
                                strDepthElevation.ToUpper());
                        }
                    }
                    // FEET_INCH sets the diameter unit on the link defaults, not a project-wide
                    // unit.
                    if (strFeeInch.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(DIAMETER_UNIT), strFeeInch.ToUpper()) == true)
                        {
                            ProjectINI.LINKS_DEFAULTS.DiaUnit = (DIAMETER_UNIT)Enum.Parse(typeof(DIAMETER_UNIT),
                                strFeeInch.ToUpper());
                        }
                    }
                    if (strAreaUnit.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(AREA_UNIT), strAreaUnit.ToUpper()) == true)
                        {
                            ProjectINI.SUBBASIN_DEFAULTS.AreaUnit = (AREA_UNIT)Enum.Parse(typeof(AREA_UNIT),
                                strAreaUnit.ToUpper());
                        }
                    }
                    if (strPondExfiltration.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(POND_EXFILTRATION), strPondExfiltration.ToUpper()) == true)
                        {
                            ProjectINI.Exfiltration = (POND_EXFILTRATION)Enum.Parse(typeof(POND_EXFILTRATION),
                                strPondExfiltration.ToUpper());
                        }
                    }
                    if (strFeeInch_ForceMain.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(FORCE_MAINEQ_TYPES), strFeeInch_ForceMain.ToUpper()) == true)
                        {
                            ProjectINI.ForceMainEquation = (FORCE_MAINEQ_TYPES)Enum.Parse(typeof(FORCE_MAINEQ_TYPES),
                                strFeeInch_ForceMain.ToUpper());
                        }
                    }
                    // GLOBAL_FLOW_UNITS is checked against the same FLOW_UNITS enum as the
                    // FLOW_UNITS key, but it is stored in a separate property.
                    if (strGlobalFlowUnits.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(FLOW_UNITS), strGlobalFlowUnits.ToUpper()) == true)
                        {
                            ProjectINI.GlobalFlowUnit = (FLOW_UNITS)Enum.Parse(typeof(FLOW_UNITS),
                                strGlobalFlowUnits.ToUpper());
                        }
                    }
                    // The infiltration method set here decides which INFIL_PARAM set is read at
                    // the end of the method, so this parse has to stay ahead of that branch.
                    if (strInfiltrationMethod.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(EPA_INFILTRATION_METHODS), strInfiltrationMethod.ToUpper()) == true)
                        {
                            ProjectINI.InfiltrationMethod = (EPA_INFILTRATION_METHODS)Enum.Parse(typeof(EPA_INFILTRATION_METHODS),
                                strInfiltrationMethod.ToUpper());
                        }
                    }
                    if (strRoutingModel.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(LINK_ROUTING_METHODS), strRoutingModel.ToUpper()) == true)
                        {
                            ProjectINI.FlowRouting = (LINK_ROUTING_METHODS)Enum.Parse(typeof(LINK_ROUTING_METHODS),
                                strRoutingModel.ToUpper());
                        }
                    }

                    ProjectINI.MinAllowableTOC = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "MINIMUM_ALLOWABLE_TOC").ToDoubleDef(5));
                    ProjectINI.StormDuration = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "STORM_DURATION").ToDoubleDef(7));
                    ProjectINI.AscendingLimb = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "ASCENDING_LIMB").ToDoubleDef(1));
                    // The key is looked up exactly as spelled in this string, so the file entry
                    // must use the same spelling.
                    ProjectINI.ResendingLimb = (objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS),
                        "RESCEDING_LIMB").ToDoubleDef(1));
                    ProjectINI.INLET_DEFAULTS.GutterSpreadWarning = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "Gutter_Spread_Warning").ToDoubleDef(5));
                    // Only the exact text "FALSE" turns auto-open off. An empty value, a missing
                    // key or lower-case "false" all give true.
                    GeneralOptions.IsAutoOpenLastProject = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "AUTO_START_LAST_PROJECT") == "FALSE" ? false : true);
                    ProjectINI.SUBBASIN_DEFAULTS.Area = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_AREA").ToDoubleDef(5));
                    ProjectINI.SUBBASIN_DEFAULTS.EquivalentLength = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_WIDTH").ToDoubleDef(500));
                    ProjectINI.SUBBASIN_DEFAULTS.AverageSlope = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_SLOPE").ToDoubleDef(0.5));
                    ProjectINI.SUBBASIN_DEFAULTS.ImperviousArea = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_IMPERV").ToDoubleDef(0));
                    ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_IMPERV_N").ToDoubleDef(0.015));
                    ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_PERV_N").ToDoubleDef(0.1));
                    ProjectINI.SUBBASIN_DEFAULTS.ImperviousDepressionDepth = (objIniFile.IniReadValue(
                        StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_IMPERV_DS").ToDoubleDef(98));
                    ProjectINI.SUBBASIN_DEFAULTS.PerviousDepressionDepth = (objIniFile.IniReadValue(
                        StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_PERV_DS").ToDoubleDef(76));
                    ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "SUBCATCH_PCTZERO").ToDoubleDef(0));
                    // Plain nodes and inlets keep separate invert, height and sump defaults, read
                    // from separate keys with their own fallbacks. For example, NODE_DEPTH falls
                    // back to 0 while INLET_STUCTURE_HEIGHT falls back to 6.
                    ProjectINI.NODE_DEFAULTS.InvertElevation = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "NODE_INVERT").ToDoubleDef(0));
                    ProjectINI.INLET_DEFAULTS.InvertElevation = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "INLET_NODE_INVERT").ToDoubleDef(0));
                    ProjectINI.NODE_DEFAULTS.StrutureHeight = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "NODE_DEPTH").ToDoubleDef(0));
                    ProjectINI.INLET_DEFAULTS.StructureHeight = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "INLET_STUCTURE_HEIGHT").ToDoubleDef(6));
                    ProjectINI.NODE_DEFAULTS.SumpDepth = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "NODE_SUMP_DEPTH").ToDoubleDef(0));
                    ProjectINI.INLET_DEFAULTS.SumpDepth = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "INLET_SUMP_DEPTH").ToDoubleDef(0));
                    ProjectINI.LINKS_DEFAULTS.Length = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_LENGTH").ToDoubleDef(400));
                    // CONDUIT_SHAPE feeds two settings: the pipe shape type stored on the link
                    // defaults, and the local shape type passed to CreateShape.
                    strValue = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_SHAPE");
                    if (strValue != string.Empty)
                    {
                        // The two enum checks are independent. A value defined in only one enum
                        // sets that one, and the other keeps its previous value (or Undefined for
                        // the local).
                        if (Enum.IsDefined(typeof(PIPE_SHAPE_TYPE), strValue.ToUpper()) == true)
                        {
                            ProjectINI.LINKS_DEFAULTS.GeometryType = (PIPE_SHAPE_TYPE)Enum.Parse(typeof(PIPE_SHAPE_TYPE),
                                strValue.ToUpper());
                        }
                        if (Enum.IsDefined(typeof(SHAPE_TYPE), strValue.ToUpper()) == true)
                        {
                            intPipeShapeType = (SHAPE_TYPE)Enum.Parse(typeof(SHAPE_TYPE), strValue.ToUpper());
                        }
                    }
                    // Geometry defaults are 1.5 for the first slot and 1 for the other three, used
                    // whenever a key gives no usable number.
                    dblGeometry[0] = objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_GEOM1").ToDoubleDef(1.5);
                    dblGeometry[1] = objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_GEOM2").ToDoubleDef(1);
                    dblGeometry[2] = objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_GEOM3").ToDoubleDef(1);
                    dblGeometry[3] = objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_GEOM4").ToDoubleDef(1);
                    ProjectINI.LINKS_DEFAULTS.ManningRoughness = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.DEFAULTS), "CONDUIT_ROUGHNESS").ToDoubleDef(0.015));
                    // Runs after all four geometry slots are filled, so it always gets a complete
                    // array, even when the shape type is still Undefined.
                    Shape.CreateShape(intPipeShapeType, dblGeometry);
                    // The INFIL_PARAM keys are shared by all methods and mean different things
                    // depending on the method. Curve number reads two of them, Green-Ampt three
                    // and Horton five. Any other method value reads none of them.
                    if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.CURVE_NUMBER)
                    {
                        ProjectINI.CURVE_NUMBER_INFIL.DryingTime = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM1").ToDoubleDef(7));
                        ProjectINI.CURVE_NUMBER_INFIL.Conductivity = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM2").ToDoubleDef(0.15));
                    }
                    else if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.GREEN_AMPT)
                    {
                        ProjectINI.GREEN_AMPT_INFIL.SuctionHead = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM1").ToDoubleDef(3.5));
                        ProjectINI.GREEN_AMPT_INFIL.Conductivity = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM2").ToDoubleDef(0.5));
                        ProjectINI.GREEN_AMPT_INFIL.InitialDeficit = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM3").ToDoubleDef(0.25));
                    }
                    else if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.HORTON)
                    {
                        ProjectINI.HORTON_INFIL.MaxInfilRate = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM1").ToDoubleDef(3));
                        ProjectINI.HORTON_INFIL.MinInfilRate = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM2").ToDoubleDef(0.5));
                        ProjectINI.HORTON_INFIL.DecayConstant = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM3").ToDoubleDef(4));
                        ProjectINI.HORTON_INFIL.DryingTime = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM4").ToDoubleDef(7));
                        ProjectINI.HORTON_INFIL.MaxVolume = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.DEFAULTS), "INFIL_PARAM5").ToDoubleDef(0));
                    }
                }
            }
            catch
            {
                // Rethrows with the original stack trace, so a failure reading any key reaches the
                // caller and the rest of the defaults are not loaded.
                throw;
            }
        }

        /// <summary>
        /// Loads the AVAILABLE_PIPE_SIZES section: the unit system, a fixed table of candidate pipe
        /// diameters with their on/off status, and the pipe sizing and surcharging options.
        /// </summary>
        private void ImportAvailablePipeSize()
        {
            IniFile objIniFile = null;
            PIPE_SIZES_OPTIONS objPipeSize;
            int intCounter = 0;
            int intBackdrop = 0;
            string strPipeIsUsed = string.Empty;
            string strUnitSize = string.Empty;

            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);
                    strUnitSize = objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "Unit System");
                    // The whole table and every sizing option are read only when "Unit System" has
                    // a value. If the key is empty, the current pipe list and sizing settings stay
                    // as they are.
                    if (strUnitSize.Length > 0)
                    {
                        // No ToUpper here, so the stored text has to match a UNIT_SYSTEM member
                        // name in exact case to be applied. The pipe list is still rebuilt even
                        // when it does not match.
                        if (Enum.IsDefined(typeof(UNIT_SYSTEM), strUnitSize) == true)
                        {
                            ProjectINI.UnitSystem = (UNIT_SYSTEM)Enum.Parse(typeof(UNIT_SYSTEM),
                                strUnitSize);
                        }

                        // Cleared first, so the list holds only entries from this file and
                        // repeated imports do not add duplicates.
                        ProjectINI.AvailablePipeSizeOptions.Clear();
                        // Always adds exactly 50 entries, indexed 0 to 49, whether or not each
                        // PipeSize_n key exists. Slots with no usable number get diameter 0 and
                        // stay in the list.
                        for (intCounter = 0; intCounter < 50; intCounter++)
                        {
                            objPipeSize = new PIPE_SIZES_OPTIONS();
                            objPipeSize.Index = intCounter;
                            objPipeSize.Diameter = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                                INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "PipeSize_" + intCounter).ToDoubleDef(0));
                            strPipeIsUsed = objIniFile.IniReadValue(StringEnum.GetStringValue(
                                INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "PipeStatus_" + intCounter);
                            // Only the exact text "1" marks a size as used. For example, "0",
                            // "true", an empty value or a missing key all give false.
                            objPipeSize.IsUsed = (strPipeIsUsed == "1" ? true : false);

                            ProjectINI.AvailablePipeSizeOptions.Add(objPipeSize);
                        }
                        // Read as integers with defaults of 90 for maximum flow depth and 30 for
                        // the surcharging return period. The minimum velocity is read as a double
                        // with a default of 0.6.
                        ProjectINI.SizingMaxDepth = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "MaxFlowDepth").ToIntDef(90));
                        ProjectINI.SizingMinVelocity = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "MinFlowVelocity").ToDoubleDef(0.6));
                        ProjectINI.SurchargingReturnPeriod = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "SurReturnPeriod").ToIntDef(30));

                        // Both flags are true only when the stored integer is negative. For
                        // example, "-1" gives true, while "1", "0" or a missing key (default 0)
                        // give false.
                        ProjectINI.IsSurchargingAnalysis = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "PipeSurchargingOn").ToIntDef(0) < 0 ? true : false);
                        ProjectINI.IsPipeSizing = (objIniFile.IniReadValue(StringEnum.GetStringValue(
                            INI_FILE_SECTIONS.AVAILABLE_PIPE_SIZES), "PipeSizingOn").ToIntDef(0) < 0 ? true : false);
                    }
                }
            }
            catch
            {
                // Rethrows unchanged. If a read fails partway through the loop, the list keeps
                // only the entries added before the failure.
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the most-recently-used project list from the MRU section.
        /// </summary>
        private void ImportMRU()
        {
            IniFile objIniFile = null;

            // Get the MRU from the ini file
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);

                    // Cleared and refilled with exactly four entries in key order, "0" first, so
                    // position in the list matches the key number.
                    ProjectINI.MruList.Clear();
                    // Each entry is added without a check, so whatever IniReadValue returns for a
                    // missing key still takes up its slot.
                    ProjectINI.MruList.Add(objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.MRU), "0"));
                    ProjectINI.MruList.Add(objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.MRU), "1"));
                    ProjectINI.MruList.Add(objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.MRU), "2"));
                    ProjectINI.MruList.Add(objIniFile.IniReadValue(StringEnum.GetStringValue(
                        INI_FILE_SECTIONS.MRU), "3"));
                }
            }
            catch
            {
                // Rethrows unchanged. A failure after the Clear leaves the list with only the
                // entries added before it.
                throw;
            }
        }
        #endregion
    }

    #endregion
}
