using System.Runtime.InteropServices;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

using Autodesk.SOLLETRO.Utils;

using Autodesk.SOLLETRO.SSA.IO.AINP;
namespace Autodesk.SOLLETRO.SSA.IO.INP
{
    /// <summary>
    /// This enum specifies all the keys available in the Aquifer Properties section
    /// </summary>
    [ComVisible(false)]
    public enum AQUIFER_PROPERTIES
    {
        /// <summary>
        /// The enums in this file have no explicit values. Members count from 0 in declaration
        /// order (here AQUIFER_LABEL 0 to UPPER_MOISTURE 12), so inserting or moving one shifts
        /// every later value.
        /// </summary>
        AQUIFER_LABEL,
        POROSITY,
        WILTING_POINT,
        FIELD_CAPACITY ,
        CONDUCTIVITY,
        CONDUCTIVITY_SLOPE,
        TENSION_SLOPE,
        UPPER_EVAPORATION_FRACTION,
        LOWER_EVAPORATION_FRACTION,
        LOWER_LOSS,
        BOTTOM_ELEVATION,
        LOWER_DEPTH,
        UPPER_MOISTURE
    }

    /// <summary>
    /// This enum specifies the curve properties tags
    /// </summary>
    [ComVisible(false)]
    public enum CURVE_PROPERTIES
    {
        CURVE_NAME,
        CURVE_TYPE,
        CURVE_X_COORDINATE,
        CURVE_Y_COORDINATE
    }

    /// <summary>
    /// This specifies all the keys available in the Evaporation Properties section
    /// </summary>
    [ComVisible(false)]
    public enum EVAPORATION_PROPERTIES
    {
        EVAPORATION_TYPE,
        EVAPORATION_VALUE
    }


    /// <summary>
    /// This specifies all the keys for the Hydrograph response types
    /// </summary>
    [ComVisible(false)]
    public enum HYDROGRAPH_RESPONSE_TYPE
    {
        SHORT,
        MEDIUM,
        LONG
    }

    /// <summary>
    /// Ther values in this enumeration represent all the available INP curve types
    /// </summary>
    [ComVisible(false)]
    public enum INPCURVE_TYPE
    {
        /// <summary>
        /// Implicit values 0 to 16. PUMP1 to PUMP4 are 4 to 7, so PUMP1 + 2 is PUMP3 (6).
        /// </summary>
        STORAGE,
        DIVERSION,
        TIDAL,
        SHAPE,
        PUMP1,
        PUMP2,
        PUMP3,
        PUMP4,
        RATING,
        CONTROL,
        INLETCURVE,
        INLET_FLOW,
        INLET_DEPTH,
        HEC1TIMEVSAREACURVE,
        HEC1UNITHYDROGRAPH,
        HEC1MARICOPACOUNTYCURVE,
        HEC1XSECTION
    }

    /// <summary>
    /// This specifies all the keys avalable for the INP_BACKDROP section
    /// </summary>
    [ComVisible(false)]
    public enum INP_BACKDROP_PROP
    {
        FILE,
        DIMENSIONS
    }

    /// <summary>
    /// This represents the Build_up_function_type_pr
    /// </summary>
    [ComVisible(false)]
    public enum INP_BUILDUP_FUNCTION_TYPE
    {
        /// <summary>
        /// NONE comes first and is therefore 0, the value an unset INP_BUILDUP_FUNCTION_TYPE holds.
        /// </summary>
        NONE,
        POW,
        EXP,
        SAT
    }

    /// <summary>
    /// This enumeration defines the Build_up_normalizer_type_pr
    /// </summary>
    [ComVisible(false)]
    public enum INP_BUILDUP_NORMALIZER_TYPE
    {
        AREA,
        CURB
    }

    /// <summary>
    /// This Enumeration is used to store Build_up_pr
    /// </summary>
    [ComVisible(false)]
    public enum INP_BUILDUP_PROPERTIES
    {
        /// <summary>
        /// Implicit values 0 (POLLUTANT_LANDTYPE) to 6 (NORMALIZER).
        /// </summary>
        POLLUTANT_LANDTYPE,
        POLLUTANT_LABEL,
        FUNCTION_TYPE,
        MAX_BUILDUP,
        RATE_CONSTANT,
        POWER_SATCONSTANT,
        NORMALIZER
    }

}
