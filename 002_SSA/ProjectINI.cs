/*
 * Holds the active project's settings and the defaults for new objects in static fields, so any
 * code can read them without a document reference. The values start at the initializers below.
 * UpdateProjectOptionData replaces most of them from an SSADocument's ProjectOptions,
 * UpdateRainfallDesignerData fills the rainfall designer block from a separate record, and
 * UpdateIDFCurveTypeData sets only the IDF curve type. Grouped defaults live in nested structs
 * whose members are all static, so they are read and written through the struct name and an
 * instance of one carries no data. Because every field is static, loading another document
 * overwrites the previous values, and readers see whichever update ran last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// This class manages various
    /// project properties 
    /// </summary>
    public static class ProjectINI
    {
        /// <summary>
        /// Replaced as a whole by UpdateProjectOptionData with the dictionary the document's
        /// options return, so entries added here before a load are not merged into it.
        /// </summary>
        public static Dictionary<int, ID_LABELS> IDLabelData = new Dictionary<int, ID_LABELS>();

        /// <summary>
        /// Starts as US and is overwritten from ProjectOptions.UnitSystem each time
        /// UpdateProjectOptionData runs.
        /// </summary>
        public static UNIT_SYSTEM UnitSystem = UNIT_SYSTEM.US;


        /// <summary>
        /// This field, the four after it and the pipe size list are loaded from
        /// ProjectOptions.UKOptions rather than from ProjectOptions itself.
        /// </summary>
        public static int SurchargingReturnPeriod = 30;//30 Yrs
        public static bool IsPipeSizing = false;
        public static bool IsSurchargingAnalysis = false;
        /// <summary>
        /// An int, so the limit is held as a whole percentage such as 90, not as a fraction like
        /// 0.9.
        /// </summary>
        public static int SizingMaxDepth = 90;//90%
        public static double SizingMinVelocity = 0.6;
        /// <summary>
        /// Starts empty; a load assigns the list that UKOptions returns instead of adding items to
        /// this one.
        /// </summary>
        public static List<PIPE_SIZES_OPTIONS> AvailablePipeSizeOptions = new List<PIPE_SIZES_OPTIONS>();

        #region UK Design Storm Properties

        /// <summary>
        /// All fourteen fields in this region are reloaded from ProjectOptions.UKOptions by
        /// UpdateProjectOptionData.
        /// </summary>
        public static UK_GEO_LOCATION GeographicalLoction = UK_GEO_LOCATION.ENGLAND_WALES;
        /// <summary>
        /// PostalCode and Town are empty strings, not null, until a document is loaded. After a
        /// load they hold whatever UKOptions returns, and nothing here checks that value for null.
        /// </summary>
        public static string PostalCode = string.Empty;
        public static string Town = string.Empty;
        public static double SAAR = 820;
        public static double WRAP = 4.0;
        public static double HourIntensity = 14.5;
        public static double RRatio = 0.23;
        public static double TimeOfEntry = 5;
        public static double VolRunoffCoeff = 0.75;
        public static double MaxRainfallRate = 200.0;
        public static double SandRoughness = 0.6;
        /// <summary>
        /// Separate from SUBBASIN_DEFAULTS.ImperviousArea, which starts at 25. Inside that struct
        /// the plain name means the struct's own field, while elsewhere in ProjectINI it means this
        /// one.
        /// </summary>
        public static double ImperviousArea = 75;
        public static UK_RAINFALL_PROFILE RainfallProfile = UK_RAINFALL_PROFILE.SUMMER;
        public static bool IsARF = false;
        #endregion

        #region EPA SWMM Properties

        /// <summary>
        /// UpdateProjectOptionData does not set this field; only UpdateIDFCurveTypeData copies it
        /// from the document, so that method must also be called to pick up the document's curve
        /// type.
        /// </summary>
        public static IDF_CURVE_TYPE IDFCurveType = IDF_CURVE_TYPE.IDFDATA;
        public static HYDROLOGY_METHOD HydrologyMethod = HYDROLOGY_METHOD.EPA_SWMM;
        public static TOC_METHOD TimeofConc = TOC_METHOD.KIRPICH;
        public static EPA_INFILTRATION_METHODS InfiltrationMethod = EPA_INFILTRATION_METHODS.CURVE_NUMBER;
        public static LINK_ROUTING_METHODS FlowRouting = LINK_ROUTING_METHODS.KINWAVE;
        public static FORCE_MAINEQ_TYPES ForceMainEquation = FORCE_MAINEQ_TYPES.HAZEN_WILLIAMS;
        public static POND_EXFILTRATION Exfiltration = POND_EXFILTRATION.NONE_EXFIL;
        /// <summary>
        /// RetrunPeriod, MinConduitSlope, IsComputeWhileDigitizing and the four bool flags below
        /// are not assigned by any method in this class. They keep their initial values unless
        /// other code sets them.
        /// </summary>
        public static double RetrunPeriod = 1.0;
        public static double MinAllowableTOC = 0.0;//Automatic
        public static double StormDuration = 0.0;//Use Data from the Rain Gage
        public static DEPTH_ELEVATION DepthElevation = DEPTH_ELEVATION.ELEVATION;
        /// <summary>
        /// GlobalFlowUnit and FlowUnit are read from two separate ProjectOptions members, so after
        /// a load they can differ even though both start as CFS.
        /// </summary>
        public static FLOW_UNITS GlobalFlowUnit = FLOW_UNITS.CFS;
        public static FLOW_UNITS FlowUnit = FLOW_UNITS.CFS;
        /// <summary>
        /// Has no initializer, so it starts as false, the default for bool.
        /// </summary>
        public static bool IsComputeWhileDigitizing;
        public static double MinConduitSlope = 0.0;
        public static bool IsAllowPonding = true;
        public static bool IsSkipSteadyState = false;
        public static bool IsIncInputInOutputInOutRep = true;
        public static bool IsIncControlActionInOutRep = true;
        /// <summary>
        /// AscendingLimb and ResendingLimb both start at 1.0 and are refreshed, along with
        /// MinAllowableTOC and StormDuration, by UpdateProjectOptionData.
        /// </summary>
        public static double AscendingLimb = 1.0;
        public static double ResendingLimb = 1.0;

        #endregion

        #region Subbasin Default Properties


        /// <summary>
        /// UpdateProjectOptionData refreshes every field here except ImperviousRoughness,
        /// CurveNumber and RunoffCoefficient, which keep these initial values unless other code
        /// assigns them.
        /// </summary>
        public struct SUBBASIN_DEFAULTS
        {
            public static double Area = 0.0;
            public static AREA_UNIT AreaUnit = AREA_UNIT.AC;
            public static double EquivalentLength = 500.0;
            public static double AverageSlope = 0.5;
            public static double ImperviousArea = 25.0;//%
            public static double PerviousArea = 0.0;//%
            public static double ImperviousRoughness = 0.015;
            public static double PerviousRoughness = 0.1;
            public static double ImperviousDepressionDepth = 0.08;
            public static double PerviousDepressionDepth = 0.2;
            public static double ImperviousNoDepression = 25.0;//% of impervious area with no depression
            public static double CurveNumber = 72.0;
            public static double RunoffCoefficient = 0.77;
        }

        #endregion

        #region Inlet Properties

        /// <summary>
        /// None of the five inlet structs in this region is written by the methods in this class,
        /// so their values are the initializers unless other code changes them.
        /// </summary>
        public struct INLET_RODAWAY_GUTTER_PROPERTIES
        {
            public static double RoadwaySlope = 0.01;
            public static double RodwayCrossSlope = 0.02;
            public static double ManningRoughness = 0.016;
            public static double GutterCrossSlope = 0.062;
            public static double GutterWidth = 2.0;
            public static double GutterDepression = 0.167;
        }

        public struct GRATEPROPERTIES
        {
            public static GRATE_TYPE GrateType = GRATE_TYPE.CURVED_VANE;
            public static double GrateLength = 3.0;
            public static double GrateWidthDia = 2.0;
        }

        public struct CURB_SLOTTED_DRAIN_PROERTIES
        {
            /// <summary>
            /// CloggingFactor is an int here, while INLET_PHYSICAL_PROPERTIES.GrateCloggingFactor
            /// is a double; both start at zero, and IsCloggingFactor starts false.
            /// </summary>
            public static int CloggingFactor = 0;
            public static double OpeningLength = 2.0;
            public static double OpeningHeight = 0.146;
            public static bool IsCloggingFactor = false;
        }

        public struct INLET_PHYSICAL_PROPERTIES
        {
            public static double GrateCloggingFactor = 0.0;
            /// <summary>
            /// Handles are long values, and this one starts at -1.
            /// </summary>
            public static long ByPassLinkHandle = -1;
        }

        public struct INLET_MEDIAN_DITCH_PROPERTIES
        {
            public static double ChannelSlope = 0.01;
            public static double ChannelBottomWidth = 2.0;
            public static double LeftSideSlope = 4.0;
            public static double RightSideSlope = 4.0;
            public static double ManningRoughness = 0.016;
        }

        #endregion


        #region Node Default Properties


        /// <summary>
        /// All three fields are refreshed from ProjectOptions.NodeDefaults on each load;
        /// StrutureHeight is spelled the same way on both sides of the assignment.
        /// </summary>
        public struct NODE_DEFAULTS
        {
            public static double InvertElevation = 0.0;
            public static double StrutureHeight = 6.0;
            public static double SumpDepth = 0.0;
        }


        #endregion

        #region Links Defaults

        /// <summary>
        /// UpdateProjectOptionData copies all four fields from ProjectOptions.LinksDefaults.
        /// </summary>
        public struct LINKS_DEFAULTS
        {
            public static DIAMETER_UNIT DiaUnit = DIAMETER_UNIT.INCH;
            public static double Length = 400.0;
            public static PIPE_SHAPE_TYPE GeometryType = PIPE_SHAPE_TYPE.CIRCULAR;
            public static double ManningRoughness = 0.015;
        }
        #endregion

        #region Inlet Node Default Properties


        /// <summary>
        /// Carries the same three values as NODE_DEFAULTS, with StructureHeight spelled
        /// differently, plus GutterSpreadWarning. All four come from ProjectOptions.InletDefaults
        /// on each load.
        /// </summary>
        public struct INLET_DEFAULTS
        {
            public static double InvertElevation = 0.0;
            public static double GutterSpreadWarning = 7.0;
            public static double StructureHeight = 6.0;
            public static double SumpDepth = 0.0;
        }

        #endregion

        #region Horton Parameters


        /// <summary>
        /// Neither this struct nor the curve number and Green-Ampt structs below is assigned by any
        /// method in this class, so these parameters stay at their initial values unless other code
        /// sets them.
        /// </summary>
        public struct HORTON_INFIL
        {
            public static double MaxInfilRate = 3.0;//in/hr
            public static double MinInfilRate = 0.5;//in/hr
            public static double DecayConstant = 4.0;//1/hr
            public static double DryingTime = 7.0;//days
            public static double MaxVolume = 0.0;
        }


        #endregion

        #region Curve Number Infiltration


        public struct CURVE_NUMBER_INFIL
        {
            public static double DryingTime = 7.0;//days
            public static double Conductivity = 0.15;//in/hr
        }


        #endregion

        #region Green Ampt infiltration


        public struct GREEN_AMPT_INFIL
        {
            public static double SuctionHead = 3.5;
            public static double Conductivity = 0.5;
            public static double InitialDeficit = 0.25;
        }


        #endregion

        /// <summary>
        /// MruList and MainForm start empty and are not filled by the methods in this class.
        /// </summary>
        public static List<string> MruList = new List<string>();
        public static Dictionary<MAIN_FORM_PROP, int> MainForm = new Dictionary<MAIN_FORM_PROP, int>();

        /// <summary>
        /// Copies the document's options into the static fields one plain assignment at a time,
        /// with no rollback. If reading any option throws, fields assigned earlier keep their new
        /// values and the rest keep their old ones. A null CurrDoc fails on the first assignment,
        /// before anything has changed.
        /// </summary>
        public static void UpdateProjectOptionData(SSADocument CurrDoc)
        {
            // The catch block only rethrows with a bare throw, which keeps the original stack
            // trace, so every failure reaches the caller unchanged.
            try
            {
                IDLabelData = CurrDoc.ProjectOptions.IDLabelData;
                FlowUnit = CurrDoc.ProjectOptions.FlowUnit;
                HydrologyMethod = CurrDoc.ProjectOptions.HydrologyMethod;
                TimeofConc = CurrDoc.ProjectOptions.TimeofConc;
                DepthElevation = CurrDoc.ProjectOptions.DepthElevation;
                Exfiltration = CurrDoc.ProjectOptions.Exfiltration;
                ForceMainEquation = CurrDoc.ProjectOptions.ForceMainEquation;
                GlobalFlowUnit = CurrDoc.ProjectOptions.GlobalFlowUnit;
                InfiltrationMethod = CurrDoc.ProjectOptions.InfiltrationMethod;
                FlowRouting = CurrDoc.ProjectOptions.FlowRouting;

                MinAllowableTOC = CurrDoc.ProjectOptions.MinAllowableTOC;
                StormDuration = CurrDoc.ProjectOptions.StormDuration;
                AscendingLimb = CurrDoc.ProjectOptions.AscendingLimb;

                ResendingLimb = CurrDoc.ProjectOptions.ResendingLimb;
                UnitSystem = CurrDoc.ProjectOptions.UnitSystem;

                AvailablePipeSizeOptions = CurrDoc.ProjectOptions.UKOptions.AvailablePipeSizeOptions;

                SizingMaxDepth = CurrDoc.ProjectOptions.UKOptions.SizingMaxDepth;
                SizingMinVelocity = CurrDoc.ProjectOptions.UKOptions.SizingMinVelocity;
                SurchargingReturnPeriod = CurrDoc.ProjectOptions.UKOptions.SurchargingReturnPeriod;
                IsSurchargingAnalysis = CurrDoc.ProjectOptions.UKOptions.IsSurchargingAnalysis;
                IsPipeSizing = CurrDoc.ProjectOptions.UKOptions.IsPipeSizing;

                //Subbasin Defaults
                SUBBASIN_DEFAULTS.AreaUnit = CurrDoc.ProjectOptions.SubbasinDefaults.AreaUnit;
                SUBBASIN_DEFAULTS.Area = CurrDoc.ProjectOptions.SubbasinDefaults.Area;
                SUBBASIN_DEFAULTS.EquivalentLength = CurrDoc.ProjectOptions.SubbasinDefaults.EquivalentLength;
                SUBBASIN_DEFAULTS.AverageSlope = CurrDoc.ProjectOptions.SubbasinDefaults.AverageSlope;
                SUBBASIN_DEFAULTS.ImperviousArea = CurrDoc.ProjectOptions.SubbasinDefaults.ImperviousArea;
                SUBBASIN_DEFAULTS.ImperviousNoDepression = CurrDoc.ProjectOptions.SubbasinDefaults.ImperviousNoDepression;
                SUBBASIN_DEFAULTS.PerviousArea = CurrDoc.ProjectOptions.SubbasinDefaults.PerviousArea;
                SUBBASIN_DEFAULTS.ImperviousDepressionDepth = CurrDoc.ProjectOptions.SubbasinDefaults.ImperviousDepressionDepth;
                SUBBASIN_DEFAULTS.PerviousDepressionDepth = CurrDoc.ProjectOptions.SubbasinDefaults.PerviousDepressionDepth;
                SUBBASIN_DEFAULTS.PerviousRoughness = CurrDoc.ProjectOptions.SubbasinDefaults.PerviousRoughness;

                //Node Defaults
                NODE_DEFAULTS.InvertElevation = CurrDoc.ProjectOptions.NodeDefaults.InvertElevation;
                NODE_DEFAULTS.StrutureHeight = CurrDoc.ProjectOptions.NodeDefaults.StrutureHeight;
                NODE_DEFAULTS.SumpDepth = CurrDoc.ProjectOptions.NodeDefaults.SumpDepth;

                //Inlet Node Defaults
                INLET_DEFAULTS.GutterSpreadWarning = CurrDoc.ProjectOptions.InletDefaults.GutterSpreadWarning;
                INLET_DEFAULTS.InvertElevation = CurrDoc.ProjectOptions.InletDefaults.InvertElevation;
                INLET_DEFAULTS.StructureHeight = CurrDoc.ProjectOptions.InletDefaults.StructureHeight;
                INLET_DEFAULTS.SumpDepth = CurrDoc.ProjectOptions.InletDefaults.SumpDepth;

                //Links Defaults
                LINKS_DEFAULTS.DiaUnit = CurrDoc.ProjectOptions.LinksDefaults.DiaUnit;
                LINKS_DEFAULTS.GeometryType = CurrDoc.ProjectOptions.LinksDefaults.GeometryType;
                LINKS_DEFAULTS.Length = CurrDoc.ProjectOptions.LinksDefaults.Length;
                LINKS_DEFAULTS.ManningRoughness = CurrDoc.ProjectOptions.LinksDefaults.ManningRoughness;

                //UK Design Storm Properties
                PostalCode = CurrDoc.ProjectOptions.UKOptions.PostalCode;
                Town = CurrDoc.ProjectOptions.UKOptions.Town;
                SAAR = CurrDoc.ProjectOptions.UKOptions.SAAR;
                WRAP = CurrDoc.ProjectOptions.UKOptions.WRAP;
                HourIntensity = CurrDoc.ProjectOptions.UKOptions.HourIntensity;
                RRatio = CurrDoc.ProjectOptions.UKOptions.RRatio;
                TimeOfEntry = CurrDoc.ProjectOptions.UKOptions.TimeOfEntry;
                VolRunoffCoeff = CurrDoc.ProjectOptions.UKOptions.VolRunoffCoeff;
                MaxRainfallRate = CurrDoc.ProjectOptions.UKOptions.MaxRainfallRate;
                SandRoughness = CurrDoc.ProjectOptions.UKOptions.SandRoughness;
                ImperviousArea = CurrDoc.ProjectOptions.UKOptions.ImperviousArea;
                GeographicalLoction = CurrDoc.ProjectOptions.UKOptions.GeographicalLoction;
                RainfallProfile = CurrDoc.ProjectOptions.UKOptions.RainfallProfile;
                IsARF = CurrDoc.ProjectOptions.UKOptions.IsARF;
            }
            catch
            {
                throw;
            }
        }

        #region Rainfall Designer Data

        /// <summary>
        /// Inside ProjectINI this nested name hides the Others.RAINFALL_DESIGNER_DATA type. That is
        /// why UpdateRainfallDesignerData names its parameter type with the Others prefix.
        /// </summary>
        public struct RAINFALL_DESIGNER_DATA
        {
            public static RAINFALL_TYPE RainfallType = RAINFALL_TYPE.CUMULATIVE;
            public static string State = String.Empty;
            public static int County = 0;
            public static RETURN_PERIOD ReturnPeriod = RETURN_PERIOD.TWO_YEAR;
            public static double RainfallDepth = 2.5;
            /// <summary>
            /// Convert.ToDateTime with a time-only string gives the current date at that time of
            /// day. The date part is fixed when ProjectINI's statics are first initialized, so it
            /// differs between runs.
            /// </summary>
            public static DateTime DataInterval = Convert.ToDateTime("00:06:00");
            public static int StormDays = 1;
            /// <summary>
            /// Midnight on that same current date, which is a zero time of day.
            /// </summary>
            public static DateTime StormDuration = Convert.ToDateTime("00:00:00");
            public static int UnitIntensity = 0;//NOAA 14 PA
        }

        /// <summary>
        /// Copies all nine designer fields from the record into the static struct of the same name.
        /// The fields are independent, so the order of the assignments does not matter. Any
        /// exception is rethrown unchanged.
        /// </summary>
        public static void UpdateRainfallDesignerData(Others.RAINFALL_DESIGNER_DATA RainFallData)
        {
            try
            {
                RAINFALL_DESIGNER_DATA.County = RainFallData.County;
                RAINFALL_DESIGNER_DATA.DataInterval = RainFallData.DataInterval;
                RAINFALL_DESIGNER_DATA.RainfallDepth = RainFallData.RainfallDepth;
                RAINFALL_DESIGNER_DATA.RainfallType = RainFallData.RainfallType;
                RAINFALL_DESIGNER_DATA.ReturnPeriod = RainFallData.ReturnPeriod;
                RAINFALL_DESIGNER_DATA.State = RainFallData.State;
                RAINFALL_DESIGNER_DATA.StormDays = RainFallData.StormDays;
                RAINFALL_DESIGNER_DATA.StormDuration = RainFallData.StormDuration;
                RAINFALL_DESIGNER_DATA.UnitIntensity = RainFallData.UnitIntensity;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Sets only IDFCurveType from the document and is kept apart from UpdateProjectOptionData,
        /// so a full refresh needs both calls.
        /// </summary>
        public static void UpdateIDFCurveTypeData(SSADocument CurrDoc)
        {
            try
            {
                IDFCurveType = CurrDoc.ProjectOptions.IDFCurveType;
            }
            catch
            {
                throw;
            }
        }


    }
}
