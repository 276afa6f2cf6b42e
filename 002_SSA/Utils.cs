/*
 * Sets a thread's UI culture from a locale id kept in the local machine registry, and falls back
 * to 1033 when the key or value cannot be read. It also declares the enumerations shared across
 * the data model. Most enums give each member an explicit number, and those without numbers count
 * up from zero in declaration order. Several members carry StringValue text that differs from the
 * member name. Several enums give the same name different numbers, so values must not be cast from
 * one enum to another.
 */
using System;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data
{
        public static class Utils
        {
            /// <summary>
            /// Takes the thread to change as a parameter rather than using the calling thread. The
            /// locale id is read and parsed inside the try, then applied in the finally block, so
            /// the culture is set even when the read fails, using the fallback id.
            /// </summary>
            public static void SetThreadCulture(Thread CurrThread)
            {
                // Only this one key under HKEY_LOCAL_MACHINE is consulted; no per-user setting is
                // read.
                string regKeyPath = "SOFTWARE\\Autodesk\\SSA\\R6.0";
                // Fallback id: hexadecimal 409 is 4×256 + 0×16 + 9 = 1033, the same id that the
                // default value text gives, so a missing value and a missing key lead to the same
                // culture.
                int localeId = 1033;
                // The empty catch swallows any failure here. localeId is assigned only after
                // int.Parse succeeds, so a failed read or parse leaves it at 1033.
                try
                {
                    // OpenSubKey returns null when the key is absent. The using block accepts
                    // null, and the call to GetValue on null then throws inside the try, so
                    // control passes to the catch.
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regKeyPath))
                    {
                        // The value is turned into text and always read as hexadecimal digits, so
                        // the text 809 gives 8×256 + 9 = 2057. A value stored as a number is first
                        // written out in decimal and then read as hex. Text with non-hex
                        // characters or a 0x prefix fails to parse.
                        localeId = int.Parse(Convert.ToString(key.GetValue("LocaleID", "409")), NumberStyles.HexNumber);
                    }
                }
                catch
                {
                }
                finally
                {
                    // Sets only CurrentUICulture, so the thread's CurrentCulture, which drives
                    // number and date formatting, stays as it was. The CultureInfo constructor
                    // throws for an id the runtime does not know, and because that exception is
                    // raised in the finally block, outside the try, it leaves this method.
                    CurrThread.CurrentUICulture = new CultureInfo(localeId);
                }
            }
        }

		#region Enumerated Types
                        
			#region Common
			/// <summary>
			/// default(AREA_UNIT), the value of an unassigned field, is AC, the zero member.
			/// </summary>
			public enum AREA_UNIT
			{
				AC = 0,
				SQ_FT = 1,
                HA = 2,
                SQ_M = 3
			}

			public enum DIAMETER_UNIT
			{
				FT = 0,
				INCH = 1,
                M = 2,
                CM = 3,
                MM = 4
			}

			/// <summary>
			/// Numbers run from 0 to 28 without gaps, so a stored integer names a member exactly
			/// when it lies in that range.
			/// </summary>
			public enum ELEMENT_TYPE
			{
				RAIN_GAGE = 0,
				SUBBASIN = 1,
				JUNCTION = 2,
				OUTFALL = 3,
				FLOW_DIVERSION = 4,
				INLET = 5,
				STORAGE_NODE = 6,
				CONVEYANCE_LINK = 7,
				PUMP = 8, 
				ORIFICE = 9,
				WEIR = 10,
				OUTLET = 11,
				STORAGE_CURVE = 12,
				FLOW_DIVERSION_CURVE = 13,
				OUTFALL_TIDAL_CURVE = 14,
				PUMP_CURVE = 15,
				OUTLET_RATING_CURVE = 16,
				CUSTOM_PIPE = 17,
				CONTROL_SETTINGS = 18,
				TIME_SERIES = 19,
				SANITARY_TIME_PATTERN = 20,
				IRREGULAR_CROSS_SECTION = 21,
				RDII_UNIT_HYDROGRAPH = 22,
				POLLUTANT = 23,
				POLLUTANT_LAND_TYPE = 24,
				GROUNDWATER_AQUIFER = 25,
				SNOW_PACK = 26,
				CONTROL_RULE = 27,
				CLIMATOLOGY = 28
			}

			/// <summary>
			/// Zero is CFS, so any FLOW_UNITS field that has not been assigned reads as CFS.
			/// </summary>
			public enum FLOW_UNITS
			{
				CFS = 0,
				GPM = 1, 
				MGD = 2,
				CMS = 3,
				LPS = 4,
				MLD = 5
			}
           
			#endregion

        #region HEC1
            public enum CONVEYANCE_TYPE
            {
                OPEN_CHANNEL = 0,
                PIPE = 1,
                CULVERT = 2,
                DIRECT = 3
            }

			/// <summary>
			/// Numbers run from 0 to 24 without gaps. UNDEFINED is 23, neither last nor zero, so an
			/// unset CURVE_TYPE reads as STORAGE rather than UNDEFINED. HEC1 at 24 is a separate
			/// member from the four HEC1_ entries.
			/// </summary>
			public enum CURVE_TYPE
			{
				STORAGE = 0,
				FLOW_DIVERSION = 1,
				OUTFALL_TIDAL = 2, 
				CUSTOM_SHAPE = 3,
				PUMP_TYPE1 = 4,
				PUMP_TYPE2 = 5, 
				PUMP_TYPE3 = 6,
				PUMP_TYPE4 = 7,
				OUTLET_RATING = 8,
				CONTROL_SETTINGS = 9,
				INLET = 10,
				INLET_FLOW = 11,
				INLET_DEPTH = 12,

                /// <summary>
                /// Only the four HEC1_ members of this enum carry StringValue text. That text joins
                /// words without separators and can add words, as here, so it cannot in general be
                /// rebuilt from the member name.
                /// </summary>
                [StringValue("HEC1TIMEVSAREACURVE")]
                HEC1_TIME_AREA = 13,
                [StringValue("HEC1UNITHYDROGRAPH")]
                HEC1_UNIT_HYDROGRAPH = 14,
                [StringValue("HEC1MARICOPACOUNTYCURVE")]
                HEC1_MARICOPA_COUNTY = 15,
                [StringValue("HEC1XSECTION")]
                HEC1_XSECTION = 16,
                DISTRIBUTION_PENALTY = 17,
                PUMP_EFFICIENCY = 18,
                RECIRCULATION_DIRECTION = 19,
                RECIRCULATION_FRACTION = 20,
                OFFSTREAM_STORAGE = 21,
                FLOODING_WEIR = 22,
                UNDEFINED = 23,
                HEC1 = 24,
            }

			/// <summary>
			/// Only members 0 to 5 have display text, and that text uses spaced, mixed-case words,
			/// unlike the upper-case text in PIPE_SHAPE_TYPE.
			/// </summary>
			public enum CULVERT_SHAPE_TYPE
			{
                [StringValue("Circular")]
				CIRCULAR = 0,
                [StringValue("Box")]
				BOX = 1,
                [StringValue("Horizontal Ellipse")]
				HORIZONTAL_ELLIPSE = 2,
                [StringValue("Vertical Ellipse")]
				VERTICAL_ELLIPSE = 3,
                [StringValue("Pipe Arch")]
				PIPE_ARCH = 4,
                [StringValue("Arch")]
				ARCH = 5,
				TRAPEZIODAL = 6,
				MODIFIED_BASKET_HAND = 7,
				SEMI_CIRCULAR_ARCH = 8,
				SEMI_CIRCULAR_INVERTED = 9,
				EQUIVALENT_SIZE = 10,
				HORIZ_BASIC = 11,
				REC_CHANNEL = 12,
				USER_DEFINED = 13,
				USER_KNON_SPAN_AND_PROFILE = 14,
				CHANNEL_FLOOR_CULVERT_OPEN = 15,
				CHANNEL_FLOOR_CULVERT_FULL_AREA = 16
			}

			
			/// <summary>
			/// USER_DEFINED is the last member at 5, and an unset value reads as DELMARVA.
			/// </summary>
			public enum DUH_TYPE
			{
				DELMARVA = 0,
				GEORGIA_300 = 1,
				GEORGIA_323 = 2,
				SCS = 3,
				SWFWMD_256 = 4,
                USER_DEFINED = 5
			}

 
			/// <summary>
			/// Numbers run from 0 to 15 without gaps. NONE is last at 15, so an unassigned
			/// HYDROLOGY_METHOD is EPA_SWMM, not NONE.
			/// </summary>
			public enum HYDROLOGY_METHOD
			{
				EPA_SWMM = 0,
				RATIONAL = 1,
                MODIFIED_RATIONAL = 2,
                DEKALB = 3,
                SANTA_BARBARA = 4,
                TR20 = 5,
                TR55M = 6,
                HEC_1 = 7,
                UK_MOD_RATIONAL = 8,
                SCS_TYPE_1_STORM = 9,
                SCS_TYPE_1A_STORM = 10,
                EXTERNAL_HYDROLOGY_RTK = 11,
                EXTERNAL_HYDROLOGY_RT_DELAY = 12,
                EXTERNAL_HYDROLOGY_TRAVEL_TIME = 13,
                NRCS_TR55_MSE3 = 14,
                NONE = 15
			}
                                
			public enum IDF_CURVE_TYPE
			{
				IDFDATA = 0,
				IDEDATA = 1,
				IDEQUA2 = 2,
				INTENSITY = 3
			}

			public enum INFLOW_TYPE
			{
				CONCEN = 0,
				MASS = 1,
				FLOW = 2
			}

			public enum INLET_COMBINATION_TYPE
			{
				CURB_OPENING_AND_GRATE = 0,
				SLOTTED_DRAIN_AND_GRATE = 1
			}

			public enum INLET_CURB_OPENING_AND_GRATE_TYPE
			{
				EQUAL_LENGTH = 0,
				SWEEPER = 1
			}

			public enum INLET_LOCATION
			{
				ON_SAG = 0,
				ON_GRADE = 1
			}

			public enum INLET_MANUFACTURE
			{
				CALTRANS = 0, 
				FDOT = 1,
				FHWA_HEC_22 = 2,
				GUTTER_DEPTH_CURVE = 3,
				GUTTER_FLOW_CURVE = 4,
				MAX_CAPTURE_CUTOFF = 5,
				NEENAH_FOUNDARY = 6,
				INAP = 7,
				NYSDOT_INLET = 8,
				HUBER = 9,
				IOWA_DOT = 10,
				JENNY_GRATE_WASH_R = 11,
				KRISTAR = 12,
				VDOT = 13
			}

            /// <summary>
            /// NONE sits at 5, in the middle of the list, so default(INLET_TYPE) is COMBINATIONAL.
            /// A field meant to be NONE must be assigned that value explicitly.
            /// </summary>
            public enum INLET_TYPE
            {
                COMBINATIONAL = 0,
                CURB_OPENING = 1,
                GRATE_CIRCULAR = 2,
                GRATE_RECTANGULAR = 3,
                MEDIAN_DITCH = 4,
                NONE = 5,
                SLOTTED_DRAIN = 6,
                SUMP = 7
            }
             
			public enum LINK_OUT_PROPS
			{
				FLOW_RATE = 0,
				FLOW_DEPTH = 1,
				FLOW_VELOCITY = 2,
				FROUDE_NUMBER = 3,
				FRACTION_CAPACITY = 4
			}

			/// <summary>
			/// Numbers run from 0 to 5. The same number names unrelated quantities here and in
			/// LINK_OUT_PROPS, so the two must not be cast into each other.
			/// </summary>
			public enum NODE_OUT_PROPS
			{
				WATER_DEPTH = 0, 
				HYDRALIC_HEAD = 1,
				TOTAL_VOLUME = 2,
				LATERAL_INFLOW = 3,
				TOTAL_INFLOW = 4,
				FLOODING_LOSS = 5
			}

			/// <summary>
			/// UP is 0, so an unset NODE_POSITION reads as UP.
			/// </summary>
			public enum NODE_POSITION
			{
				UP = 0,
				DOWN = 1
			}

			/// <summary>
			/// Only some members have StringValue text, and for several of them the text differs
			/// from the member name: RECTANGULAR carries RECT_CLOSED and HORIZONTAL_ELLIPSE carries
			/// HORIZ_ELLIPSE. Numbers also differ from SHAPE_TYPE (RECTANGULAR is 4 here and 7
			/// there), so the two enums line up by name, not by number.
			/// </summary>
			public enum PIPE_SHAPE_TYPE
			{
                [StringValue("CIRCULAR")]
				CIRCULAR = 0,
				CIRCULAR_FORCE_MAIN = 1,
                [StringValue("FILLED_CIRCULAR")]
				FILLED_CIRCULAR = 2,
				SEMI_CIRCULAR = 3,
                [StringValue("RECT_CLOSED")]
				RECTANGULAR = 4,
				RECTANGULAR_AND_TRIANGULAR = 5,
				RECTANGULAR_AND_CIRCULAR = 6,
                [StringValue("HORIZ_ELLIPSE")]
				HORIZONTAL_ELLIPSE = 7,
                [StringValue("VERT_ELLIPSE")]
				VERTICAL_ELLIPSE = 8,
				SEMI_ELLIPTICAL = 9,
                [StringValue("ARCH")]
				ARCH = 10,
                [StringValue("BASKETHANDLE")]
				BASKET_HANDLE = 11,
                [StringValue("MODBASKETHANDLE")]
				MODIFIED_BASKET_HANDLE = 12,
                [StringValue("EGG")]
				EGG = 13,
                [StringValue("HORSESHOE")]
				HORSE_SHOE = 14,
                [StringValue("GOTHIC")]
				GOTHIC = 15,
                [StringValue("CATENARY")]
				CATENARY = 16,
				CUSTOM_GEOMETRY = 17,
				CIRCULAR_ALT = 18,
				CIRCULAR_CUT = 19,
				CIRCULAR_OBLONG = 20,
				ARCH_BIN_TOP = 21,
				ARCH_TOP = 22,
				ARCH_TOP_INVERTED = 23,
				HORSE_SHOE_ELLIPTICAL = 24,
				HORSE_SHOE_SEMI_BOTTOM = 25,
				RECTANGLE_BOX = 26,
				RECTANGLE_SEMI_WIDE_BOTTOM = 27,
				RECTANGLE_SEMI_NARROW_BOTTOM = 28,
				RECTANGLE_SEMI_NARROW_TOP = 29,
				PIPE_SHAPE_EGG_2 = 30,
				PIPE_SHAPE_EGG_3 = 31,
				PIPE_SHAPE_INV_EGG_1 = 32,
				PIPE_SHAPE_INV_EGG_2 = 33,
				PIPE_SHAPE_INV_EGG_3 = 34,
				PIPE_SHAPE_LOW_PROFILE_ARCH = 35,
				PIPE_SHAPE_MANHOLE = 36,
				PIPE_SHAPE_OCTAGONAL = 37,
				PIPE_SHAPE_PEAR = 38,
				ARCH_STANDARD = 39,
				ARCH_STEEL_CORRUGATED_PLATE = 40,
				BOXCULVERT = 41,
				STANDARD = 42,
				STEEL_CORRUGATED_PLATE = 43,
				CHANNEL_FLOOR_UNCONFINED = 44,
				CHANNEL_FLOOR_TRAPEZOIDAL = 45,
				CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_BOTTOM = 46,
				CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_DITCH = 47,
				CHANNEL_FLOOR_DOUBLE_TRAPEZOIDAL_OVERBANK = 48,
				CHANNEL_FLOOR_TRIANGULAR = 49,
				CHANNEL_FLOOR_TRAPEZOIDAL_SECTION = 50
			}

			/// <summary>
			/// RECTANGULAR is 0 here, 7 in SHAPE_TYPE and 4 in PIPE_SHAPE_TYPE, so a number from
			/// one shape enum does not carry over to another.
			/// </summary>
			public enum OPEN_CHANNEL_SHAPE_TYPE
			{
				RECTANGULAR = 0,
				TRAPEZOIDAL = 1,
				TRIANGULAR = 2,
				PARABOLIC = 3,
				POWER = 4,
				IRREGULAR_CROSS_SECTION = 5,
				OC_SHAPE_FILLED_CIRCULAR = 6,
				OC_SHAPE_HORIZ_BASIC = 7
			}

			public enum ORIFICE_SHAPE_TYPE
			{
				CIRCULAR = 0,
				RECTANGULAR = 1
			}
                                
			public enum ORIFICE_TYPE
			{
				SIDE = 0,
				BOTTOM = 1
			}


			public enum OUTFALL_TYPE
			{
				NORMAL = 0,
				FIXED = 1,
				FREE = 2,
				TIDAL_CURVE = 3,
				TIME_SERIES = 4
			}
  
			public enum OUTLET_REFERENCE
			{
				DEPTH_ABOVE_INLET = 0,
				HEAD_DIFFERENTIAL = 1
			}

			public enum OUTLET_TYPE
			{
				RATING_CURVE_TABLE = 0,
				DISCHARGE_FUNCTION = 1
			}
                                
			public enum PATTERN_TYPE
			{
				MONTHLY = 0,
				DAILY = 1,
				HOURLY = 2,
				WEEKEND = 3
			}

			/// <summary>
			/// DYNWAVE is 0, so an unset routing method reads as DYNWAVE.
			/// </summary>
			public enum LINK_ROUTING_METHODS
			{
				DYNWAVE = 0,
				KINWAVE = 1,
				STEADY = 2
			}
 
			/// <summary>
			/// ON is 0, so an unset PUMP_INTIAL_STATUS reads as ON.
			/// </summary>
			public enum PUMP_INTIAL_STATUS
			{
				ON = 0,
				OFF = 1
			}

			public enum PUMP_MODE
			{
				DESIGN = 0,
				PUMP_CURVE = 1
			}
                
			/// <summary>
			/// CUMULATIVE and INTENSITY have the same numbers, 0 and 1, here and in
			/// RAIN_DATA_FORMAT. VOLUME at 2 exists only in RAIN_DATA_FORMAT, so a cast from that
			/// enum to this one can give a value with no member.
			/// </summary>
			public enum RAINFALL_TYPE
			{
				CUMULATIVE = 0,
				INTENSITY = 1
			}
                
			public enum RAIN_DATA_FORMAT
			{
				CUMULATIVE = 0,
				INTENSITY = 1,
				VOLUME = 2
			}

			public enum RAIN_DATA_SOURCE
			{
				TIMESERIES = 0,
				EXTERNAL_FILE = 1
			}


			/// <summary>
			/// Numbers neither start at zero nor follow the order of the periods: ONE_YEAR is 10,
			/// while TWO_YEAR through HUNDRED_YEAR run from 4 to 9. Sorting or comparing by number
			/// therefore puts ONE_YEAR last, and default(RETURN_PERIOD), which is 0, matches no
			/// member.
			/// </summary>
			public enum RETURN_PERIOD
			{
				ONE_YEAR = 10,
				TWO_YEAR = 4,
				FIVE_YEAR = 5,
				TEN_YEAR = 6,
				TWENTY_FIVE_YEAR = 7,
				FIFITY_YEAR = 8,
				HUNDRED_YEAR = 9
			}
 
			public enum SCSTR55_TOC_METHOD
			{
				AVERAGE = 0,
				MAXIMUM = 1,
				MINIMUM = 2,
				SUMMATION = 3,
				WEIGHTED_AVERAGE = 4
			}

			/// <summary>
			/// Weir.SetShape maps weir types onto RECTANGULAR, TRIANGULAR and TRAPEZODIAL, and code
			/// must use that last name as it is spelled here. Undefined is 23, not zero, so an
			/// unset SHAPE_TYPE reads as CIRCULAR.
			/// </summary>
			public enum SHAPE_TYPE
			{
				CIRCULAR = 0,
				SEMI_CIRCULAR = 1,
				FILLED_CIRCULAR = 2,
				CIRCULAR_FORCE_MAIN = 3,
				HORIZONTAL_ELLIPSE = 4,
				VERTICAL_ELLIPSE = 5,
				SEMI_ELLIPTICAL = 6,
                RECTANGULAR = 7,
                RECTANGULAR_TRIANGLE = 8,
                RECTANGULAR_CIRCULAR = 9,
                TRAPEZODIAL = 10,
                TRIANGULAR = 11,
                CUSTOM_GEOMETRY = 12,
                IRREGULAR_CROSSSECTION = 13,
                ARCH = 14,
                BASKET_HANDLE = 15,
                EGG = 16,
                HORSE_SHOE = 17,
                GOTHIC = 18,
                CATENARY = 19,
                PARABLOIC = 20,
                POWER = 21,
                MODIFIED_BASKET_HANDLE = 22,
                Undefined = 23
			}
 
			/// <summary>
			/// Numbers run from 0 to 17 without gaps, and the members are in mixed case, unlike
			/// most enums here.
			/// </summary>
			public enum STORAGE_CHAMBERS_TYPE
			{
				ADS_StormTech_SC_310 = 0,
				ADS_StormTech_SC_740 = 1,
				Cultec_Contactor_100 = 2,
				Cultec_Contactor_100_HD = 3,
				Cultec_Contactor_125 = 4,
				Cultec_Contactor_EZ_24 = 5,
				Cultec_Contactor_Field_Drain_C_4 = 6,
				Cultec_HVLV_180_Header = 7,
				Cultec_HVLV_F_24_Feed_Connector = 8,
				Cultec_HVLV_F_110_Feed_Connector = 9,
				Cultec_HVLV_V8_Header = 10,
				Cultec_Recharger_150 = 11,
				Cultec_Recharger_180 = 12,
				Cultec_Recharger_280 = 13,
				Cultec_Recharger_330 = 14,
				Cultec_Recharger_330_XL = 15,
				Cultec_Recharger_V8_HD = 16,
				HydroLogic_StormChamber = 17
			}
 
			public enum STORAGE_DATA_TYPE
			{
				DEPTH_VS_AREA = 0,
				DEPTH_VS_VOLUME = 1
			}

			public enum STORAGE_PIPE_TYPE
			{
				CIRCULAR = 0,
				ARC = 1,
				CHAMBERS = 2
			}

			public enum SUBCATCH_OUT_PROPS
			{
				RAINFALL = 0,
				SNOW_DEPTH = 1,
				EVP_INFIL_LOSSES= 2,
				RUNOFF_RATE = 3,
				GW_RATE = 4,
				GW_WATER_TABLE_ELEV = 5
			}

			/// <summary>
			/// Every member has display text. For UNTILLED and CULTIVATED the text uses different
			/// words from the name (Bare &amp; untilled, Straight rows), so lookups by text and by
			/// name cannot be swapped.
			/// </summary>
			public enum SURFACE_TYPE
			{
                [StringValue("Paved")]
				PAVED = 0,
                [StringValue("Unpaved")]
				UNPAVED = 1,
                [StringValue("Grassed waterway")]
				GRASSED_WATERWAY = 2,
                [StringValue("Bare & untilled")]
				UNTILLED = 3,
                [StringValue("Straight rows")]
				CULTIVATED = 4,
                [StringValue("Grass pasture")]
				GRASS_PASTURE = 5,
                [StringValue("Woodland")]
				WOODLAND = 6,
                [StringValue("Forest")]
				FOREST = 7
			}

			public enum SYS_OUT_PROPS
			{
				AIR_TEMPRATURE = 0,
				RAINFALL = 1,
				SNOW_DEPTH = 2,
				EVP_INFIL_LOSS = 3,
				RUNOFF = 4,
				DW_INFLOW = 5,
				GW_INFLOW = 6,
				RDII_INFLOW = 7, 
				UD_DIRECT_INFLOW = 8,
				TOTAL_LATERAL_INFLOW = 9,
				FLOODING_LOSS = 10,
				FLOW_THROUGH_OUTFALL = 11,
				STORED_WATER_VOLUME = 12,
				EVAPORATION_RATE = 13
			}

			public enum TEMPRATURE_TYPE
			{
				NO_DATA = 0,
				TIME_SERIES = 1,
				EXTERNAL_CLIMATE_FILE = 2
			}

			public enum TIMESERIES_TYPE
			{
				USER_DEFINED = 0,
				STANDARD_RAINFALL = 1
			}

            /// <summary>
            /// Numbers run from 0 to 15 without gaps. USER_DEFINED is 7, in the middle, and
            /// default(TOC_METHOD) is KIRPICH.
            /// </summary>
            public enum TOC_METHOD
            {
                KIRPICH = 0,
                CARTER = 1,
                EAGLESON = 2,
                FAA = 3,
                PAPADAKIS_KAZAN = 4,
                HARRIS_COUNTY = 5,
                TR55 = 6,
                USER_DEFINED = 7,
                CFM_TR21 = 8,
                TR55_SHEET_FLOW = 9,
                NRCS_UPLAND_OVERLAND_FLOW = 10,
                WEIGHTED_SUB = 11,
                COMBINED_EQUATION_METHOD = 12,
                MORGALI_METHOD = 13,
                HAYFORD_METHOD = 14,
                EXTERNAL_VELOCITY_METHOD = 15
            }

            public enum WIND_SPEED_TYPE
			{
				EXTERNAL_CLIMATE_FILE = 0,
				MONTHLY_AVERAGES = 1
			}
			#endregion

            public enum ASSIGN_LINK_INVERT_ELEV
            {
                DISTANCE_ABOVE_JUNCTION = 0,
                DISTANCE_BELOW_JUNCTION = 1
            }

            public enum BUILDUP_NORMALIZER_TYPE
            {
                LAND_AREA = 0,
                CURB_LENGTH = 1
            }

            public enum BUILDUP_FUNCTION_TYPE
            {
                NONE = 0,
                POWER = 1,
                EXPONENTIAL = 2,
                SATURATION = 3
            }

            /// <summary>
            /// Only ELEVATION carries display text, an abbreviation ending in a full stop; DEPTH
            /// has none.
            /// </summary>
            public enum DEPTH_ELEVATION
            {
                DEPTH = 0,
                [StringValue("Elev.")]
                ELEVATION = 1
            }

            public enum DIVIDER_TYPE
            {
                CUTOFF = 0,
                OVERFLOW = 1,
                TABULAR = 2,
                WEIR = 3
            }

            public enum EPA_INFILTRATION_METHODS
            {
                CURVE_NUMBER = 0,
                GREEN_AMPT = 1,
                HORTON = 2
            }

            public enum EVAPORATION_TYPE
            {
                CONSTANT = 0,
                TIME_SERIES = 1,
                EXTERNAL_CLIMATE_FILE = 2,
                MONTHLY_AVERAGES = 3
            }

            /// <summary>
            /// NO_EXFILTRATION is 0, so an unset value means no exfiltration. C# allows the
            /// trailing comma after the last member, and it adds nothing.
            /// </summary>
            public enum EXFILTRATION_TYPE
            {
                NO_EXFILTRATION = 0,
                AT_ALL_ELEVATIONS = 1,
                ABOVE_ELEVATION = 2,
            }

            /// <summary>
            /// There are no explicit numbers, so members are 0 to 11 in declaration order.
            /// Inserting or moving a member renumbers every member after it and changes the meaning
            /// of any number already stored.
            /// </summary>
            public enum FDOT_GRATE_TYPE
            {
                RETICULINE_GRATE,
                WELDED_GRATE,
                STEEL,
                CAST_IRON,
                CAST_IRON_H20,
                CAST_IRON_OVRSD,
                RETICULINE,
                RETICULINE_OVERSZD,
                RETICULINE_H20,
                STEEL_GRATE,
                STEEL_H20,
                CURVED_VANE
            }

            public enum FLOW_CONDITION
            {
                BOTH = 0,
                SLOPE = 1,
                FROUDE = 2
            }

            /// <summary>
            /// The display texts are short abbreviations rather than the member names.
            /// </summary>
            public enum FORCE_MAINEQ_TYPES
            {
                [StringValue("H-W")]
                HAZEN_WILLIAMS = 0,
                [StringValue("D-W")]
                DARCY_WEISBACH = 1
            }

            /// <summary>
            /// Also numbered implicitly, from 0 to 6. CURVED_VANE is 0 here but 11 in
            /// FDOT_GRATE_TYPE, so the two enums share no numbering.
            /// </summary>
            public enum GRATE_TYPE
            {
                CURVED_VANE,
                PARALLEL_BAR_P_1_1_BY_8,
                PARALLEL_BAR_P_1_7_BY_8,
                PARALLEL_BAR_P_1_7_BY_8_4,
                RECTICULINE,
                TILT_BAR_30_DEG,
                TILE_BAR_45_DEG
            }

            public enum HEC1_CHANNEL_KEY
            {
                MAIN = 0,
                SECOND = 1,
                THIRD = 2
            }

            public enum HEC1_CHANNEL_SHAPE
            {
                TRAP = 0,
                DEEP = 1,
                CIRC = 2
            }

            public enum HEC1_LOSS_METHOD
            {
                EXPONENTIAL = 0,
                GREEN_AMPT = 1,
                HOLTAN = 2,
                SCS_CURVE_NUMBER = 3,
                UNIFORM = 4
            }

            public enum HEC1_ROUTING_METHOD
            {
                KINEMATIC = 0,
                MUSKINGUM = 1
            }

            public enum HEC1_SUBAREA_KEY
            {
                PRIMARY = 0,
                SECONDARY = 1
            }

            /// <summary>
            /// KINEMATIC_HEC1 is 3 and SCS_DIMENSIONLESS is 4, which is not the order of the
            /// matching fields in the HEC1 struct, so a member's number cannot pick a field by
            /// position.
            /// </summary>
            public enum HEC1_UNIT_HYDROGRAPH
            {
                CLARK = 0,
                SNYDER = 1,
                USER_DEFINED_UH = 2,
                KINEMATIC_HEC1 = 3,
                SCS_DIMENSIONLESS = 4
            }

            public enum INTERNAL_ROUTING
            {
                DIRECT_TO_OUTLET = 0,
                PERVIOUS_TO_IMPERVIOUS = 1,
                IMPERVIOUS_TO_PERVIOUS = 2,
            }

            /// <summary>
            /// PARTIAL is 0 and NONE is 1, so an unassigned INTIAL_TERMS is PARTIAL, not NONE.
            /// </summary>
            public enum INTIAL_TERMS
            {
                PARTIAL = 0,
                NONE = 1,
                FULL = 2
            }

            public enum MAIN_FORM_PROP
            {
                STATE = 0,
                LEFT = 1,
                TOP = 2,
                WIDTH = 3,
                HEIGHT = 4
            }

            /// <summary>
            /// Every member has unit text, and the member UserDefined carries #/L.
            /// </summary>
            public enum MASS_UNITS
            {
                [StringValue("mg/L")]
                MG_BY_L = 0,
                [StringValue("ug/L")]
                UG_BY_L = 1,
                [StringValue("#/L")]
                UserDefined = 2
            }

            /// <summary>
            /// NONE_EXFIL is the last member at 7, so default(POND_EXFILTRATION) is CONST_FLOW.
            /// </summary>
            public enum POND_EXFILTRATION
            {
                CONST_FLOW = 0,
                CONST_SUR_AREA = 1,
                CONST_PROJ_AREA = 2,
                CONST_WET_AREA = 3,
                HORTON_SUR_AREA = 4,
                HORTON_PROJ_AREA = 5,
                HORTON_WET_AREA = 6,
                NONE_EXFIL = 7
            }

            public enum RAIN_UNITS
            {
                INCHES = 0,
                MM = 1
            }

            /// <summary>
            /// US is 0, the value of an unset UNIT_SYSTEM.
            /// </summary>
            public enum UNIT_SYSTEM
            {
                US = 0,
                METRIC = 1
            }  

            public enum SCURVE_TYPE
            {
                PHOENIX_VALLEY = 0,
                PHOENIX_MOUNTAIN = 1,
                DESERT_RANGELAND = 2,
                AGRICULTURAL = 3,
                STANDARD = 4
            }

            /// <summary>
            /// FUNCTIONAL is 0, so an unset STORAGENODE_TYPE reads as FUNCTIONAL.
            /// </summary>
            public enum STORAGENODE_TYPE
            {
                FUNCTIONAL = 0,
                STORAGE_CURVE = 1
            }

            public enum UK_GEO_LOCATION
            {
                ENGLAND_WALES = 0,
                SCOTLAND = 1,
                NORTHERN_IRELAND = 2,
                IRELAND = 3
            }

            public enum UK_RAINFALL_PROFILE
            {
                SUMMER = 0,
                WINTER = 1
            }

            /// <summary>
            /// NONE is 0 here, as in BUILDUP_FUNCTION_TYPE, so unset washoff and buildup functions
            /// both read as NONE.
            /// </summary>
            public enum WASHOFF_FUNCTION_TYPE
            {
                NONE = 0,
                EXPONENTIAL = 1,
                RATING_CURVE = 2,
                EVENT_MEAN = 3
            }

            /// <summary>
            /// NO_END is 0, and it is also the value Weir.InitDefaults assigns.
            /// </summary>
            public enum WEIR_CONTRACTION_TYPE
            {
                NO_END = 0,
                ONE_END = 1,
                TWO_END = 2
            }

            /// <summary>
            /// Weir.SetShape sends RECTANGULAR, SIDE_FLOW and TRANSVERSE to a rectangular shape,
            /// V_NOTCH to a triangular one and TRAPEZOIDAL to a trapezoidal one. TRAPEZOIDAL is 3
            /// here while the matching SHAPE_TYPE member is 10, so the mapping has to go through
            /// that switch, not through a cast.
            /// </summary>
            public enum WEIR_TYPE
            {
                RECTANGULAR = 0,
                SIDE_FLOW = 1,
                TRANSVERSE = 2,
                TRAPEZOIDAL = 3,
                V_NOTCH = 4
            }
        #endregion HEC1

        #region StormWater

            /// <summary>
            /// Numbers are explicit and not contiguous, with a gap between 212 and 223. Every value
            /// fits in a short, which Weir relies on when it casts WEIR_IMG_ID into IconID.
            /// </summary>
            public enum ELEMENT_ICONS_ID
            {
                JUNCTION_IMG_ID = 210,
                OUTFALL_IMG_ID = 211,
                INLET_IMG_ID = 212,
                CONVEYANCE_LINK_IMG_ID = 223,
                FLOW_DIVERSION_IMG_ID = 224,
                ORIFICE_IMG_ID = 225,
                OUTLET_IMG_ID = 226,
                PUMP_IMG_ID = 227,
                STORAGE_NODE_IMG_ID = 228,
                WEIR_IMG_ID = 229
            	}

        #endregion StormWater

        #region HEC-HMS
            /// <summary>
            /// Numbered implicitly from 0 to 2, adding ON_NODE_HANDLE after the two members that
            /// every SEARCH_ON enum below also has.
            /// </summary>
            public enum INFLOW_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL,
                ON_NODE_HANDLE
            }
        #endregion HEC-HMS

        #region Move to HEC-HMS
            /// <summary>
            /// This enum and each SEARCH_ON enum below hold ON_ENTITY_HANDLE = 0 and ON_LABEL = 1
            /// implicitly. Because they are distinct types, passing a value from one to another
            /// needs an explicit cast even though the numbers match.
            /// </summary>
            public enum HYDROGRAPH_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum RAINGAGE_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum AQUIFER_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum CURVE_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum IRREGULARXSECT_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum PATTERN_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum POLLUTANTLAND_TYPE_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum POLLUTANT_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum SNOWPACK_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }

            public enum TIMESERIES_SEARCH_ON
            {
                ON_ENTITY_HANDLE,
                ON_LABEL
            }
        #endregion
}
