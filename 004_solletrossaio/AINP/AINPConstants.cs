using System;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.IO.INP;

namespace Autodesk.SOLLETRO.SSA.IO.AINP
{
    #region Enumerations
   

   

    #region AINP SEction Tags

    /// <summary>
    /// This enumeration is for HEC1 SUbbasin Clark Properties
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_CLARK
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so SUBBASIN_LABEL is 0 and
        /// IS_DIRECTKB is 11. Inserting or reordering a member shifts every later value.
        /// </summary>
        SUBBASIN_LABEL,
        CLARK_TOC,
        STORAGE_COEFF,
        TIME_AREA_CURVE,
        MARICOPA_M,
        MARICOPA_B,
        MARICOPA_KB,
        IS_TIME_AREA_CURVE,
        IS_MARICOPA_COUNTY,
        FLOW_LENGTH,
        AVERAGE_SLOPE,
        IS_DIRECTKB



    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for HEC1 curve number
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_CURVE_NUMBER
    {
        /// <summary>
        /// As in the other per-subbasin enums here, SUBBASIN_LABEL is declared first and so has the
        /// value 0.
        /// </summary>
        SUBBASIN_LABEL,
        CURVE_NUMBER,
        INITIAL_ABSTRACTION,
        IMPERVIOUS_AREA


    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for HEC1 exponential
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_EXPONENTIAL
    {
        SUBBASIN_LABEL,
        INITIAL_LOSS_COEFF,
        INITIAL_RAINFALL_LOSS,
        RAIN_LOSS_RATE,
        EXPONENT,
        IMPERVIOUS_AREA


    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for HEC1 green apl. This enumeration is for HEC1 GREEN_AMPT Loss values
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_GREEN_AMPT
    {
        SUBBASIN_LABEL,
        INITIAL_LOSS,
        INITIAL_DEFICIT,
        SUCTION_HEAD,
        CONDUCTIVITY,
        IMPERVIOUS_AREA


    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for HEC1 Holtan 
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_HOLTAN
    {
        SUBBASIN_LABEL,
        LOSS_RATE, 
        INFILTRATION_RATE,
        INITIAL_STORAGE,
        EXPONENT,
        IMPERVIOUS_AREA


    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for User Defined HYdrogrph  
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_USERDEFINED_UH
    {
        SUBBASIN_LABEL,
        UNIT_HYDROGRAPH_HANDLE,
        IS_MARICOPA_COUNTY,
        S_GRAPH_TYPE,
        /// <summary>
        /// LAG_TIME is last, at 4; a new member added after it takes 5 and leaves the existing
        /// values unchanged.
        /// </summary>
        LAG_TIME 
        
        


    }
    /// <summary>
    /// This Enum value used ti read the Imule parameter for HEC1 Uniform
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_UNIFORM
    {
        SUBBASIN_LABEL,
        INITIAL_LOSS,
        UNIFORM_LOSS,
        IMPERVIOUS_AREA


    }

    /// <summary>
    /// This enumeration is for Snyder 
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_SNYDER
    {

        SUBBASIN_LABEL,
        STANDARD_LAG,
        PEAKING_COEFF,
        IS_TIME_AREA_CURVE,
        TIME_AREA_CURVE_HANDLE
        


    }
    /// <summary>
    /// This enumeration is for HEC1 Channel prop fro svk2k
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_CHANNEL_PROPS
    {
        SUBBASIN_LABEL,
        CHANNEL_LENGTH,
        CHANNEL_SLOPE,
        MANNINGS_ROUGHNESS,
        CONTRIBUTING_AREA,
        WIDTH_DIAMETER,
        SIDE_SLOPE,
        CHANNEL_SHAPE,
        CURVE_HANDLE,
        CHANNEL_ROUTING,
        IS_CHANNEL_INUSE


    }

    /// <summary>
    /// This instance has properties of the Physical_HEC1_Section
    /// </summary>
    [ComVisible(false)]
    public enum AINP_HEC1_PHYSICAL_PROPS
    {
        SUBBASIN_LABEL,
        AREA,
        BASE_FLOW,
        RECESSION_BASE_FLOW,
        RECESSION_CONSTANT,
        IS_BASE_FLOW



    }

    /// <summary>
    /// This enumeration is for Channel Flow SubAreaA 
    /// </summary>
    [ComVisible(false)]
    public enum AINP_CHANNEL_FLOW
    {
        SUBBASIN_LABEL,
        MANNINGS_ROUGHNESS,
        FLOW_LENGTH,
        SLOPE,
        XSECTION_AREA,
        WETTED_PERIMETER



    }
    /// <summary>
    /// ComVisible(false) keeps this enum out of the COM type library even if the assembly is
    /// exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public enum AINP_SHEET_FLOW
    {
        /// <summary>
        /// Each enum numbers its own members, so FLOW_LENGTH is 2 here and in AINP_CHANNEL_FLOW but
        /// 1 in AINP_SHALLOW_FLOW and AINP_KINEMATIC_SUBAREA.
        /// </summary>
        SUBBASIN_LABEL,
        MANNINGS_ROUGHNESS,
        FLOW_LENGTH,
        SLOPE,
        RAINFALL_INTENSITY,
        STATES,
        COUNTY



    }
    [ComVisible(false)]
    public enum AINP_SHALLOW_FLOW
    {
        SUBBASIN_LABEL,
        FLOW_LENGTH,
        SLOPE,
        SURFACE_TYPE,
        VELOCITY

    }
    [ComVisible(false)]
    public enum AINP_KINEMATIC_SUBAREA
    {
        SUBBASIN_LABEL,
        FLOW_LENGTH,
        SLOPE,
        MANNINGS_ROUGHNESS,
        PERCENTAGE_AREA,
        IS_SUBAREA


    }

    /// <summary>
    /// This section has keys for the properties of the Add Additional option option
    /// </summary>
    [ComVisible(false)]
    public enum AINP_ADDITIONAL_OPTION_TAGS
    {
        SUBBASIN_HYDROGRAPH_METHOD,
        TIME_OF_CONCENTRATION,
        MINIMUM_ALLOWABLE_TOC,
        STORM_DURATION_INDEX,
        RETURN_PERIOD,
        DIRECT_INTENSITY,
        IDFCURVE_TYPE,
        SCS_TR55_METHOD,
        DEPTH_ELEVATION_INDEX,
        DIAMETER_UNIT_INDEX,
        POND_EXFILTRATION,
        AREA_UNIT_INDEX,

        /// <summary>
        /// The blank line above leaves no gap in the numbering: ASCENDING_LIMB follows
        /// AREA_UNIT_INDEX as 12, and GLOBAL_FLOW_UNITS ends the list at 16.
        /// </summary>
        ASCENDING_LIMB,
        RESCEDING_LIMB,
        UNIT_HYDROGRAPH_METHOD,
        LOSS_METHOD,
        GLOBAL_FLOW_UNITS
    }

    /// <summary>
    /// THis enum for SCS Tr 55 method
    /// </summary>
    [ComVisible(false)]
    public enum AINP_SCSTR55_TOC_METHOD
    {
        /// <summary>
        /// Values run from AVERAGE = 0 to WAVERAGE = 4.
        /// </summary>
        AVERAGE,
        MAXIMUM,
        MINIMUM,
        SUMMATION,
        WAVERAGE
    }

    /// <summary>
    /// This specifies all the keys for the UK Hydrology section
    /// </summary>
    [ComVisible(false)]
    public enum AINP_UK_HYDROLOGY_OPTIONS_TAGS
    {
        GEOGRAPHICAL_LOCATION,
        POSTAL_CODE,
        TOWNS,
        SAAR,
        WRAP,
        HOUR_INTENSITY,
        R_RATIO,
        TIME_OF_ENTRY,
        VOL_RUNOFF_COEFF,
        MAX_RAINFALL_RATE,
        SAND_ROUGHNESS,
        PERCENTAGE_IMPAREA,
        RAINFALL_PROFILE,
        ARF,
        /// <summary>
        /// The CHECKED_* members follow the value keys and start at 14. Adding a value key above
        /// this point would renumber every CHECKED_* member.
        /// </summary>
        CHECKED_SAAR,
        CHECKED_WRAP,
        CHECKED_M5_60,
        CHECKED_RRATIO,
        CHECKED_POSTAL,
        CHECKED_TOWN,
        CHECKED_LOCATION
    }


    /// <summary>
    /// This section specifies all the keys in the UK Sizing & Surcharging Options section
    /// </summary>
    [ComVisible(false)]
    public enum AINP_UK_SIZING_SURCHARGING_OPTIONS_TAGS
    {
        SIZING_RET_PERIOD,
        SURCHARGING_RET_PERIOD,
        SIZING_MAX_DEPTH,
        SIZING_MIN_VELOCITY,
        TOP_NODE_ID,
        SIZING_RISIZE_ALL_PIPES,
        SURCHARGING_ANALYSIS_STATUS,
        SIZING_OPTIONS
    }

    [ComVisible(false)]
    public enum AINP_FDOT_PROP
    {
        NAME,
        PART_NAME,
        GRATE_TYPE,
        STRUCTURE_LENGTH,
        STRUCTURE_WIDTH

    }

    /// <summary>
    /// This specifies all the keys in the spf version number section
    /// </summary>
    [ComVisible(false)]
    public enum AINP_SPF_VERSION_TAGS
    {
        SPF_VERSION,
        PRODUCT_VERSION
    }
    /// <summary>
    /// KB and MB are the only members, at 0 and 1.
    /// </summary>
    [ComVisible(false)]
    public enum AINP_PAPADAKIS_EQUATION
    {
        KB,
        MB
    }
    /// <summary>
    /// B is 2 here and in AINP_HARRIS_COUNTY, but 3 in AINP_IDEQUA2_PROP and 2 in
    /// AINP_IDEDATA_PROP. Same-named members of different enums do not convert into each other
    /// without a cast.
    /// </summary>
    [ComVisible(false)]
    public enum AINP_PAPADAKIS_KAZAN
    {
        IS_DIRECTKB,
        KB_M,
        B
    }
    [ComVisible(false)]
    public enum AINP_TOC_AND_CN
    {
        SUBBASIN_LABEL,
        TIME_OF_CONC,
        WHT_CURVE_NUMBER,
        WHT_RUNOFF_COEFF,
        IS_USER_DEFINED

    }
    [ComVisible(false)]
    public enum AINP_HARRIS_COUNTY
    {
        IS_IMPERVIOUSCOEFF,
        AREA_COEFF,
        B
    }

    [ComVisible(false)]
    public enum AINP_IDFDATA_PROP
    {
        LABEL
    }
    /// <summary>
    /// A to D follow LABEL and RETURN_PERIOD, so A is 2 and D is 5.
    /// </summary>
    [ComVisible(false)]
    public enum AINP_IDEQUA2_PROP
    {
        LABEL,
        RETURN_PERIOD,
        A,
        B,
        C,
        D
    }

    [ComVisible(false)]
    public enum AINP_IDEDATA_PROP
    {
        LABEL,
        RETURN_PERIOD,
        B,
        D,
        E
    }


    /// <summary>
    /// This enum defines The large Section which is available in .ainp file
    /// </summary>
    [ComVisible(false)]
    public enum AINP_SECTIONS
    {
        /// <summary>
        /// The list is mostly alphabetical but not strictly: ZOOMCOORDINATES is 15,
        /// MULTIPLE_STORM_ANALYSIS is 50 and FDOT is last at 68. Sorting it would renumber members,
        /// so new sections go after FDOT to keep existing values.
        /// </summary>
        ACURVENUMBER, 
        ADDITIONALOPTION, 
        APPLY_COMPUTED_DIAMETER, 
        ARUNOFFCOEFF, 
        AVAILABLE_PIPE_SIZES_OPTIONS, 
        BACKDROP, 
        CAL_VOL_RUNOFF_COEFF, 
        CALTRANS,
        CCS_CURVES, 
        CCS_PROPS_HEC1,
        CHANNELFLOWSUBAREAA, 
        CHANNELFLOWSUBAREAB, 
        CHANNELFLOWSUBAREAC, 
        CLARK_HEC1, 
        COEFFICIENT_DIVIDER,        
        ZOOMCOORDINATES, 
        CUTOFF_CURVE, 
        DEPTHVSVOLUME, 
        DIMENSIONLESS_HEC1, 
        DIMENSIONLESSUH, 
        EPA_SINGLE_STORM_ANALYSIS, 
        EXFILTRATION, 
        FILE, 
        FLOW_CONTROL_DEVICE, 
        GRAINFALLDESIGNER,
        GRATE, 
        GUTTER, 
        HARRISCOUNTY, 
        HEC1_CURVES,
        HEC1_MARICOPA_PROPS, 
        IDEDATA,
        IDEQUA2,
        IDFDATA, 
        INDEXRUN, 
        INITIAL_ABSTRACTION, 
        INL_CURVES, 
        INLET,
        KINEMATIC_HEC1_SUBAREAA, 
        KINEMATIC_HEC1_SUBAREAB,
        LABELS,
        LAYERS, 
        MAIN_CHANNEL_HEC1, 
        MEDIANINLET, 
        PAPADAKISKAZAN, 
        PERCENTAGEAREA, 
        PHYSICAL_HEC1, 
        PIPESTORAGE, 
        PRIMARY_LOSS_HEC1, 
        PROFILE, 
        RATIONAL_SINGLE_STORM_ANALYSIS, 
        MULTIPLE_STORM_ANALYSIS,
        SECOND_CHANNEL_HEC1,
        SECONDRY_LOSS_HEC1,
        SHALLOWCONCFLOWSUBAREAA,
        SHALLOWCONCFLOWSUBAREAB, 
        SHALLOWCONCFLOWSUBAREAC, 
        SHEETFLOWSUBAREAA, 
        SHEETFLOWSUBAREAB, 
        SHEETFLOWSUBAREAC, 
        SIZING_SURCHARGING_OPTIONS, 
        SNYDER_HEC1,
        TABLE, 
        THIRD_CHANNEL_HEC1,
        TOCANDCN,
        UK_HYDROLOGY_OPTIONS,
        UK_SINGLE_STORM_ANALYSIS, 
        USER_DEFINED_HEC1, 
        VERSION,
        FDOT


        
    }

    /// <summary>
    /// This Property related to writing mode of methods
    /// </summary>
    [ComVisible(false)]
    public enum SECTION_WRITING_MODE
    {
        /// <summary>
        /// INP is 0, so an unassigned field of this type reads as INP.
        /// </summary>
        INP,
        AINP,
        SIMULATION
    }

    /// <summary>
    /// This is the AINP storm type.
    /// </summary>
    [ComVisible(false)]
    public enum STORM_TYPE
    {
        /// <summary>
        /// The EPA storm type value.
        /// </summary>
        EPA,

        /// <summary>
        /// The Rational storm type value.
        /// </summary>
        RATIONAL,

        /// <summary>
        /// The UK storm type value.
        /// </summary>
        UK,
    }
    #endregion
    #endregion

}
