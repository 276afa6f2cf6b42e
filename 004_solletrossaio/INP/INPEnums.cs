/*
 * Defines named integer codes for the IO.INP namespace: each enum gives a fixed number to a
 * section, option tag, property slot, shape, type or mode, and every enum's values run without
 * gaps. Each enum is marked ComVisible(false), which keeps it out of the COM type library even if
 * the assembly is exposed to COM. All but five start at 0, so a value can index an array sized to
 * the member count. The five that start at 1 have no named member for 0, and 0 is what default(T)
 * and an unset field hold. Several enums reuse a name with a different number, so converting
 * between them must go by name, not by cast.
 */
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.IO.INP
{
    [ComVisible(false)]
    public enum INP_CONDUIT_PROPERTIES
    {
        LABEL = 0,
        INLET_NODE = 1,
        OUTLET_NODE = 2,
        LENGTH = 3,
        MANNING_ROUGHNESS = 4,
        INLET_HEIGHT = 5,
        OUTLET_HEIGHT = 6,
        INITIAL_FLOW = 7,
        MAXIMUM_FLOW = 8,
    }

    /// <summary>
    /// The 25 values run from 0 to 24. The six names it shares with INP_OPEN_CHANNELS sit 18 higher
    /// here: IRREGULAR is 18 against 0, and TRIANGULAR is 23 against 5. A plain cast between the
    /// two types therefore lands on the wrong member; for example, CIRCULAR (3) cast to
    /// INP_OPEN_CHANNELS becomes RECT_OPEN.
    /// </summary>
    [ComVisible(false)]
    public enum INP_CONVEYANCE_SHAPES
    {
        ARCH = 0,
        BASKETHANDLE = 1,
        CATENARY = 2,
        CIRCULAR = 3,
        CUSTOM = 4,
        EGG = 5,
        FILLED_CIRCULAR = 6,
        FORCE_MAIN = 7,
        GOTHIC = 8,
        HORIZ_ELLIPSE = 9,
        HORSESHOE = 10,
        MODBASKETHANDLE = 11,
        RECT_CLOSED = 12,
        RECT_ROUND = 13,
        RECT_TRIANGULAR = 14,
        SEMICIRCULAR = 15,
        SEMIELLIPTICAL = 16,
        VERT_ELLIPSE = 17,
        /// <summary>
        /// This member and the five after it (18 to 23) are the ones also named in
        /// INP_OPEN_CHANNELS, and subtracting 18 gives that enum's value; for example, POWER is 20
        /// here and 2 there.
        /// </summary>
        IRREGULAR = 18,
        PARABOLIC = 19,
        POWER = 20,
        RECT_OPEN = 21,
        TRAPEZOIDAL = 22,
        TRIANGULAR = 23,
        DUMMY = 24
    }

    [ComVisible(false)]
    public enum INP_COORDINATE
    {
        LABEL = 0,
        X_COORDINATE = 1,
        Y_COORDINATE = 2
    }

    [ComVisible(false)]
    public enum INP_COVERAGES_PROPERTIES
    {
        SUBBASIN_LABEL = 0,
        LANDUSE_LABEL = 1,
        PERCENT = 2
    }

    /// <summary>
    /// TIMESERIES is 1 and FILE is 2 here, while INP_RAINDATA_SOURCE uses 0 and 1 and
    /// INP_WINDSPEED_TYPE gives FILE 0, so the same word maps to different numbers across these
    /// enums.
    /// </summary>
    [ComVisible(false)]
    public enum INP_EVAPORATION_TYPE
    {
        CONSTANT = 0,
        TIMESERIES = 1,
        FILE = 2,
        MONTHLY = 3
    }

    [ComVisible(false)]
    public enum INP_FLOWDIVERSION_PROPERTIES
    {
        LABEL = 0,
        INVERT_ELEVATION = 1,
        DIVERTED_LINK = 2,
        DIVIDER_TYPE = 3,
        PARAMETERS = 4,
        MAX_DEPTH = 5,
        INITIAL_DEPTH = 6,
        SURCHARGE_DEPTH = 7,
        PONDED_AREA = 8
    }

    [ComVisible(false)]
    public enum INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES
    {
        SUBBASIN_LABEL = 0,
        AQUIFER_LABEL = 1,
        NODE_LABEL = 2,
        SURFACE_ELEVATION = 3,
        GRD_WATER_FLOW_COEFF = 4,
        GRD_WATER_FLOW_EXP = 5,
        SUR_WATER_FLOW_COEFF = 6,
        SUR_WATER_FLOW_EXP = 7,
        SUR_GRD_INTERACTION_COEFF = 8,
        FIXED_WATER_DEPTH = 9,
        THRESHOLD_ELEVATION = 10
    }

    [ComVisible(false)]
    public enum INP_GREEN_AMPT_PROPERTIES
    {
        LABEL = 0,
        SUCTION = 1,
        CONDUCTIVITY = 2,
        INITIAL_DEFICIT = 3
    }

    [ComVisible(false)]
    public enum INP_HORTON_PROPERTIES
    {
        LABEL = 0,
        MAX_INFILTRATION_RATE = 1,
        MIN_INFILTRATION_RATE = 2,
        DECAY_CONSTANT = 3,
        DRYING_TIME = 4,
        MAX_INFILTRATION_VOLUME = 5
    }

    [ComVisible(false)]
    public enum INP_HYDROGRAPH_PROPERTIES
    {
        LABEL = 0,
        RAINGAGE_MONTH = 1,
        RESPONSE_TYPE = 2,
        RESPONSE_RATIO = 3,
        TIMETO_PEAK = 4,
        RECESSION_LIMB_RATIO = 5,
        MAX_DEPTH = 6,
        RECOVERY_RATE = 7,
        INITIAL_DEPTH = 8
    }

    [ComVisible(false)]
    public enum INP_INFLOW_PROPERTIES
    {
        NODE = 0,
        PARAMETER = 1,
        TIMESERIES = 2,
        PARAMTYPE = 3,
        UNIT_FACTOR = 4,
        SCALE_FACTOR = 5,
        BASELINE_VALUE = 6,
        BASELINE_PATTERNS = 7
    }

    [ComVisible(false)]
    public enum INP_INLET_PROPERTIES
    {
        LABEL = 0,
        INVERT_ELEVATION = 1,
        RIM_ELEVATION = 2,
        PONDED_AREA = 3,
        INITIAL_WSEL = 4,
        ADDITIONAL_INFLOW = 5,
        BYPASS_LINK = 6,
        INLET_LOCATION = 7
    }

    /// <summary>
    /// PERVIOUS is 1 and IMPERVIOUS 2 here, but INP_SNOWPACK_PARAM has IMPERVIOUS 1 and PERVIOUS 2,
    /// so casting one type to the other swaps the two.
    /// </summary>
    [ComVisible(false)]
    public enum INP_INTERNAL_ROUTING
    {
        OUTLET = 0,
        PERVIOUS = 1,
        IMPERVIOUS = 2
    }

    [ComVisible(false)]
    public enum INP_LANDUSE_PROPERTIES
    {
        LANDUSE_LABEL = 0,
        CLEANING_INTERVAL = 1,
        FRACTION_AVAILABLE = 2,
        LAST_CLEANED = 3
    }

    [ComVisible(false)]
    public enum INP_LOADINGS_PROPERTIES
    {
        SUBBASIN_LABEL = 0,
        POLLUTANT_LABEL = 1,
        LOADING = 2
    }

    [ComVisible(false)]
    public enum INP_LOSSES_PROPERTIES
    {
        LABEL = 0,
        INLET_LOSS = 1,
        OUTLET_LOSS = 2,
        AVERAGE_LOSS = 3,
        FLAP_GATE = 4
    }

    /// <summary>
    /// Starts at 1, so default(INP_MAP_PROPERTIES) is 0, which matches no member and fails
    /// Enum.IsDefined. An array indexed directly by these values needs length 5, or each value must
    /// be reduced by 1.
    /// </summary>
    [ComVisible(false)]
    public enum INP_MAP_PROPERTIES
    {
        X_MIN = 1,
        Y_MIN = 2,
        X_MAX = 3,
        Y_MAX = 4
    }

    /// <summary>
    /// Values 1 to 12 match DateTime.Month, so (INP_MONTH)date.Month gives the named month
    /// directly; 0, the default value, has no name.
    /// </summary>
    [ComVisible(false)]
    public enum INP_MONTH
    {
        JAN = 1,
        FEB = 2,
        MARCH = 3,
        APRIL = 4,
        MAY = 5,
        JUNE = 6,
        JULY = 7,
        AUG = 8,
        SEPT = 9,
        OCT = 10,
        NOV = 11,
        DEC = 12
    }

    /// <summary>
    /// Six members from 0 to 5; each equals the INP_CONVEYANCE_SHAPES member of the same name minus
    /// 18.
    /// </summary>
    [ComVisible(false)]
    public enum INP_OPEN_CHANNELS
    {
        IRREGULAR = 0,
        PARABOLIC = 1,
        POWER = 2,
        RECT_OPEN = 3,
        TRAPEZOIDAL = 4,
        TRIANGULAR = 5,
    }

    /// <summary>
    /// 37 contiguous values from 0 to 36, so an array of length 37 covers every tag.
    /// </summary>
    [ComVisible(false)]
    public enum INP_OPTION_TAGS
    {
        FLOW_UNITS = 0,
        SUBBASIN_HYDROGRAPH = 1,
        INFILTRATION = 2,
        LINK_ROUTING = 3,
        START_DATE = 4,
        START_TIME = 5,
        REPORT_START_DATE = 6,
        REPORT_START_TIME = 7,
        END_DATE = 8,
        END_TIME = 9,
        SWEEP_START = 10,
        SWEEP_END = 11,
        DRY_DAYS = 12,
        REPORT_STEP = 13,
        WET_STEP = 14,
        DRY_STEP = 15,
        ROUTING_STEP = 16,
        ALLOW_PONDING = 17,
        INERTIAL_DAMPING = 18,
        VARIABLE_STEP = 19,
        LENGTHENING_STEP = 20,
        MIN_SURFAREA = 21,
        NORMAL_FLOW_LIMITED = 22,
        SKIP_STEADY_STATE = 23,
        FORCE_MAIN_EQUATION = 24,
        LINK_OFFSETS = 25,
        MIN_SLOPE = 26,
        IGNORE_RAINFALL = 27,
        FLOW_ROUTING = 28,
        CURVE_NUMBER = 29,
        IGNORE_SNOWMELT = 30,
        IGNORE_GROUNDWATER = 31,
        IGNORE_ROUTING = 32,
        IGNORE_QUALITY = 33,
        INPUT = 34,
        CONTROLS = 35,
        TEMPDIR = 36
    }

    /// <summary>
    /// LABEL, INLET_NODE and OUTLET_NODE hold 0, 1 and 2 here, as in the conduit, outlet, pump and
    /// weir enums; from 3 on, the members of these enums differ.
    /// </summary>
    [ComVisible(false)]
    public enum INP_ORIFICE_PROPERTIES
    {
        LABEL = 0,
        INLET_NODE = 1,
        OUTLET_NODE = 2,
        TYPE = 3,
        INVERT_HEIGHT = 4,
        DISCHARG_COEFFICIENT = 5,
        FLAP_GATE = 6,
        OPENCLOSE_TIME = 7
    }

    [ComVisible(false)]
    public enum INP_OUTFALL_PROPERTIES
    {
        OUTFALL_LABEL = 0,
        INVERT_ELEVATION = 1,
        OUTFALL_TYPE = 2,
        STAGE_TABLE = 3,
        TIDE_GATE = 4
    }

    /// <summary>
    /// NORMAL is 0, so an unset INP_OUTFALL_TYPE reads as NORMAL.
    /// </summary>
    [ComVisible(false)]
    public enum INP_OUTFALL_TYPE
    {
        NORMAL = 0,
        FIXED = 1,
        FREE = 2,
        TIDAL = 3,
        TIMESERIES = 4
    }

    [ComVisible(false)]
    public enum INP_OUTLET_PROPERTIES
    {
        LABEL = 0,
        INLET_NODE = 1,
        OUTLET_NODE = 2,
        OUTFLOW_HEIGHT = 3,
        DISCHARGE_CURVE = 4,
        QCOEFFICIENT = 5,
        QEXPONENTIAL = 6,
        FLAP_GATE = 7
    }

    [ComVisible(false)]
    public enum INP_OUTLET_REFERENCE
    {
        DEPTH = 0,
        HEAD = 1
    }

    /// <summary>
    /// TABULAR is 0 and FUNCTIONAL 1, the reverse of INP_STORAGENODE_TYPE. A cast between the two
    /// swaps their meaning: INP_OUTLET_TYPE.FUNCTIONAL (1) becomes INP_STORAGENODE_TYPE.TABULAR.
    /// </summary>
    [ComVisible(false)]
    public enum INP_OUTLET_TYPE
    {
        TABULAR = 0,
        FUNCTIONAL = 1
    }

    [ComVisible(false)]
    public enum INP_PUMP_PROPERTIES
    {
        LABEL = 0,
        INLET_NODE = 1,
        OUTLET_NODE = 2,
        PUMP_CURVE = 3,
        INITIAL_STATUS = 4,
        STARTUP_DEPTH = 5,
        SHUTOFF_DEPTH = 6
    }

    /// <summary>
    /// TIMESERIES is 0 here, so an unset value reads as TIMESERIES; in INP_EVAPORATION_TYPE the
    /// same name is 1.
    /// </summary>
    [ComVisible(false)]
    public enum INP_RAINDATA_SOURCE
    {
        TIMESERIES = 0,
        FILE = 1
    }

    /// <summary>
    /// Members 0 to 7 line up one for one with RAINGAGE_PROPERTIES, RAINGAGE_NAME with
    /// RAINGAGE_LABEL at 0 through RAIN_UNITS at 7, so a cast between the two keeps the matching
    /// slot.
    /// </summary>
    [ComVisible(false)]
    public enum INP_READ_RAINGAGE_CODES
    {
        RAINGAGE_NAME = 0,
        RAIN_TYPE = 1,
        RECORD_FREQUENCY = 2,
        SNOW_CATCH = 3,
        DATA_SOURCE_TYPE = 4,
        DATA_SOURCE_NAME = 5,
        STATION_ID = 6,
        RAIN_UNITS = 7
    }

    [ComVisible(false)]
    public enum INP_ROADLINK_PROPERTIES
    {
        INLET_LABEL = 0,
        LINK_LABEL = 1
    }


    [ComVisible(false)]
    public enum INP_SCS_CURVE_NUMBER_PROPERTIES
    {
        LABEL = 0,
        CURVE_NUMBER = 1,
        CONDUCTIVITY = 2,
        DRYING_TIME = 3
    }

    /// <summary>
    /// 48 contiguous values from TITLE at 0 to BACKDROP at 47. Because every value is written out,
    /// a new member needs an unused number; reusing a taken one makes two names equal, and ToString
    /// then returns only one of them.
    /// </summary>
    [ComVisible(false)]
    public enum INP_SECTIONS
    {
        TITLE = 0,
        OPTIONS = 1,
        EVAPORATION = 2,
        TEMPERATURE = 3,
        RAINGAGES = 4,
        SUBCATCHMENTS = 5,
        SUBAREAS = 6,
        INFILTRATION = 7,
        AQUIFERS = 8,
        GROUNDWATER = 9,
        SNOWPACKS = 10,
        JUNCTIONS = 11,
        OUTFALLS = 12,
        DIVIDERS = 13,
        DIV_INL_PROPS = 14,
        STORAGE = 15,
        CONDUITS = 16,
        PUMPS = 17,
        ORIFICES = 18,
        WEIRS = 19,
        OUTLETS = 20,
        ROADLINKS = 21,
        XSECTIONS = 22,
        TRANSECTS = 23,
        LOSSES = 24,
        CONTROLS = 25,
        POLLUTANTS = 26,
        LANDUSES = 27,
        COVERAGES = 28,
        LOADINGS = 29,
        BUILDUP = 30,
        WASHOFF = 31,
        TREATMENT = 32,
        INFLOWS = 33,
        DWF = 34,
        HYDROGRAPHS = 35,
        RDII = 36,
        CURVES = 37,
        TIMESERIES = 38,
        PATTERNS = 39,
        REPORT = 40,
        TAGS = 41,
        MAP = 42,
        COORDINATES = 43,
        VERTICES = 44,
        POLYGONS = 45,
        SYMBOLS = 46,
        BACKDROP = 47
    }

    /// <summary>
    /// IMPERVIOUS is 1 and PERVIOUS 2 here, the reverse of INP_INTERNAL_ROUTING.
    /// </summary>
    [ComVisible(false)]
    public enum INP_SNOWPACK_PARAM
    {
        PLOWABLE = 0,
        IMPERVIOUS = 1,
        PERVIOUS = 2,
        REMOVAL = 3
    }

    [ComVisible(false)]
    public enum INP_STORAGENODE_PROPERTIES
    {
        LABEL = 0,
        INVERT_ELEVATION = 1,
        MAX_DEPTH = 2,
        INITIAL_DEPTH = 3,
        SHAPE_CURVE = 4,
        SHAPE_PARAMETER = 5,
        EXPONENT = 6,
        CONST_AREA = 7,
        PONDED_AREA = 8,
        EVAPORATION_FRACTION = 9
    }

    [ComVisible(false)]
    public enum INP_STORAGENODE_TYPE
    {
        FUNCTIONAL = 0,
        TABULAR = 1
    }

    [ComVisible(false)]
    public enum INP_SUBAREA_PROPERTIES
    {
        LABEL = 0,
        IMP_MANNINGS_ROUGHNESS = 1,
        PER_MANNINGS_ROUGHNESS = 2,
        IMP_DEPRESSION_DEPTH = 3,
        PER_DEPRESSION_DEPTH = 4,
        NO_DEPRESSION = 5,
        ROUTE_TO = 6,
        PERCENTAGE_ROUTED = 7
    }

    [ComVisible(false)]
    public enum INP_SUBBASIN_PROPERTIES
    {
        LABEL = 0,
        RAINGAGE = 1,
        OUTLET = 2,
        TOTAL_AREA = 3,
        PERCENT_IMP_AREA = 4,
        EQUIVALENT_WIDTH = 5,
        AVERAGE_SLOPE = 6,
        CURB_LENGTH = 7,
        SNOW_PACK = 8
    }

    [ComVisible(false)]
    public enum INP_TEMPRATURE_PROPERTIES
    {
        TEMPRATURE_TYPE = 0,
        VALUE = 1,
    }

    /// <summary>
    /// NO_DATA is 0, so an unset value reads as NO_DATA. TIMESERIES and FILE share the numbers 1
    /// and 2 with INP_EVAPORATION_TYPE.
    /// </summary>
    [ComVisible(false)]
    public enum INP_TEMPRATURE_TYPE
    {
        NO_DATA = 0,
        TIMESERIES = 1,
        FILE = 2,
    }

    [ComVisible(false)]
    public enum INP_TREATMENT_PROPERTIES
    {
        NODE = 0,
        POLLUTANT = 1,
        EXPRESSION = 2,
    }

    /// <summary>
    /// NONE is 0, so an unset washoff function reads as NONE.
    /// </summary>
    [ComVisible(false)]
    public enum INP_WASHOFF_FUNCTION_TYPE
    {
        NONE = 0,
        EXP = 1,
        RC = 2,
        EMC = 3,
    }

    [ComVisible(false)]
    public enum INP_WASHOFF_PROPERTIES
    {
        POLLUTANT_LANDTYPE = 0,
        POLLUTANT_LABEL = 1,
        FUNCTION_TYPE = 2,
        COEFFICIENT_C1 = 3,
        COEFFICIENT_C2 = 4,
        CLEARING_EFFICIENCY = 5,
        BMP_EFFICIENCY = 6
    }

    [ComVisible(false)]
    public enum INP_WEIR_PROPERTIES
    {
        LABEL = 0,
        INLET_NODE = 1,
        OUTLET_NODE = 2,
        TYPE = 3,
        CREST_HEIGHT = 4,
        DISCHARG_COEFFICIENT = 5,
        FLAP_GATE = 6,
        END_CONTRACTION = 7,
        TRAPEZOIDAL_END_COEFFICIENT = 8
    }

    [ComVisible(false)]
    public enum INP_WEIR_TYPE
    {
        RECTANGULAR = 0,
        SIDEFLOW = 1,
        TRANSVERSE = 2,
        TRAPEZOIDAL = 3,
        V_NOTCH = 4
    }

    [ComVisible(false)]
    public enum INP_WINDSPEED_TYPE
    {
        FILE = 0,
        MONTHLY = 1
    }


    /// <summary>
    /// Starts at 1, as do the two enums after it; 0 is not a member, so
    /// default(IRRSECTION_GEOMETRY) matches no name.
    /// </summary>
    [ComVisible(false)]
    public enum IRRSECTION_GEOMETRY
    {
        STATION = 1,
        ELEVATION = 2
    }

    /// <summary>
    /// Values run from 1 to 9 with no gap, so an array indexed directly by them needs length 10 or
    /// an offset of 1.
    /// </summary>
    [ComVisible(false)]
    public enum IRR_BANKSTATION_MODIFIER
    {
        LABEL = 1,
        NOOF_STATION = 2,
        LEFTBANK_STATION = 3,
        RIGHTBANK_STATION = 4,
        X = 5,
        XX = 6,
        OVERBANK_FLOWFACTOR = 7,
        STATION_MULTIPLIER = 8,
        XXX = 9,
    }

    [ComVisible(false)]
    public enum IRR_XROUGHNESS
    {
        LEFTBANK_ROUGHNESS = 1,
        RIGHTBANK_ROUGHNESS = 2,
        CHANNEL_ROUGHNESS = 3,
    }

    /// <summary>
    /// INVERT_ELEVATION, MAX_DEPTH and INITIAL_DEPTH hold 1, 2 and 3 here, as in
    /// INP_STORAGENODE_PROPERTIES. INP_FLOWDIVERSION_PROPERTIES puts MAX_DEPTH at 5, so a value
    /// from one enum can't stand in for the same name in another.
    /// </summary>
    [ComVisible(false)]
    public enum JUNCTION_PROPERTIES
    {
        JUNCTION_LABEL = 0,
        INVERT_ELEVATION = 1,
        MAX_DEPTH = 2,
        INITIAL_DEPTH = 3,
        SURCHARGE_DEPTH = 4,
        PONDED_AREA = 5
    }

    [ComVisible(false)]
    public enum PATTERN_PROPERTIES
    {
        PROPERTY_NAME = 0,
        PROPERTY_TYPE = 1,
        MULTIPLIERS = 2,
    }

    [ComVisible(false)]
    public enum POLLUTANT_PROPERTIES
    {
        POLLUTANT_LABEL = 0,
        MASS_UNIT = 1,
        RAIN_CONCENTRATION = 2,
        GW_CONCENTRATION = 3,
        II_CONCENTRATION = 4,
        DECAY_COEFFICIENT = 5,
        SNOW_ONLY = 6,
        COPOLLUTANT = 7,
        COFRACTION = 8
    }

    [ComVisible(false)]
    public enum RAINGAGE_PROPERTIES
    {
        RAINGAGE_LABEL = 0,
        TYPE = 1,
        FREQUENCY = 2,
        SNOWCATCH = 3,
        DATASOURCE = 4,
        SOURCENAME = 5,
        STATION_ID = 6,
        RAIN_UNITS = 7
    }

    [ComVisible(false)]
    public enum SNOWPACK_PROPERTIES
    {
        SNOWPACK_LABEL = 0,
        SNOWPACK_PARAM = 1,
        MELTING_COEFFICIENT = 2,
        MAX_MELT_COEFFICIENT = 3,
        BASE_TEMPRATURE = 4,
        FREE_WATER_CAPACITY = 5,
        INITIAL_SNOW_DEPTH = 6,
        INITIAL_FREE_WATER = 7,
        COVER_DEPTH = 8,
        PLOWABLE_IMPERVIOUS_AREA = 9
    }

    [ComVisible(false)]
    public enum TIMESERIES_PROPERTIES
    {
        TIMESERIES_LABEL = 0,
        TIMESERIES_DATE = 1,
        TIMESERIES_TIME = 2,
        TIMESERIES_VALUE = 3,
    }

    /// <summary>
    /// SUCCESS is 0, so a newly declared field or default(WRITE_ERROR_CODES) reads as SUCCESS until
    /// it is set to EMPTY_DOCUMENT or FAILURE.
    /// </summary>
    [ComVisible(false)]
    public enum WRITE_ERROR_CODES
    {
        SUCCESS = 0,
        EMPTY_DOCUMENT = 1,
        FAILURE = 2
    };

    /// <summary>
    /// DEFAULT is 0, so an unset WRITING_MODE field holds DEFAULT.
    /// </summary>
    [ComVisible(false)]
    public enum WRITING_MODE
    {
        DEFAULT = 0,
        EPASWMM = 1,
        LANDXML = 2,
        INPUT_DETAIL = 3
    };

}
