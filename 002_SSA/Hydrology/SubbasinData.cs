/*
 * Defines value-type records for a subbasin's hydrology inputs under several runoff methods, plus
 * a record for results. Larger structs are built from nested ones: INFILTRATION bundles three
 * infiltration models, EPA_SWMM holds land-use and pollutant lists, an aquifer assignment and
 * infiltration, and SUBAREA holds impervious and pervious areas. Every struct starts with its
 * fields at zero, null or false, and InitDefaults replaces that with defaults. Because these are
 * structs, InitDefaults must be called on a field or variable, not on a copy returned by a
 * property.
 */
using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    /// <summary>
    /// Carries settings for all three infiltration models at once rather than a single selected
    /// one, and InitDefaults fills each of them.
    /// </summary>
    public struct INFILTRATION
    {
        public HORTON_INFIL Horton;
        public CURVE_NUMBER_INFIL SCSCurveNumber;
        public GREEN_AMPT_INFIL GreenAmpt;

        public void InitDefaults()
        {
            // Assigning new instances first zeroes any earlier values. The calls below then change
            // these fields in place, which works only because they are fields and not properties.
            Horton = new HORTON_INFIL();
            SCSCurveNumber = new CURVE_NUMBER_INFIL();
            GreenAmpt = new GREEN_AMPT_INFIL();

            Horton.InitDefaults();
            SCSCurveNumber.InitDefaults();
            GreenAmpt.InitDefaults();
        }

        public struct HORTON_INFIL
        {
            public double MaxInfilRate;
            public double MinInfilRate;
            public double DecayConstant;
            public double DryingTime;
            public double MaxVolume;

            public void InitDefaults()
            {
                MaxInfilRate = 3.0;
                MinInfilRate = 0.5;
                DecayConstant = 4.0;
                DryingTime = 7.0;
                MaxVolume = 0.0;
            }
        }

        public struct CURVE_NUMBER_INFIL
        {
            public double DryingTime;
            public double Conductivity;

            public void InitDefaults()
            {
                DryingTime = 7.0;
                Conductivity = 0.15;
            }
        }

        public struct GREEN_AMPT_INFIL
        {
            public double SuctionHead;
            public double Conductivity;
            public double InitialDeficit;

            public void InitDefaults()
            {
                SuctionHead = 3.5;
                Conductivity = 0.5;
                InitialDeficit = 0.25;
            }
        }
    }
    #region EPASWMM (United States)

    /// <summary>
    /// PercentImpArea and NoDepression both default to 25. CurveNumber defaults to 72, the same
    /// value used by PERVIOUS_AREA, CURVE_NUMBER and SUBAREA.WhtCurveNumber.
    /// </summary>
    public struct IMPERVIOUS_AREA
    {
        public double PercentImpArea;
        public double NoDepression;
        public double ManningsRoughness;
        public double DepressionDepth;
        public double CurveNumber;

        public void InitDefaults()
        {
            PercentImpArea = 25;
            NoDepression = 25;
            ManningsRoughness = 0.015;
            DepressionDepth = 0.08;
            CurveNumber = 72;
        }
    }

    /// <summary>
    /// These defaults give a rougher surface and deeper depression storage than IMPERVIOUS_AREA:
    /// roughness is 0.1 against 0.015, and depth is 0.2 against 0.08.
    /// </summary>
    public struct PERVIOUS_AREA
    {
        public double ManningsRoughness;
        public double DepressionDepth;
        public double CurveNumber;

        public void InitDefaults()
        {
            ManningsRoughness = 0.1;
            DepressionDepth = 0.2;
            CurveNumber = 72;
        }
    }

    /// <summary>
    /// Land uses, pollutants, the aquifer, the receiving node and the snow pack are referenced
    /// through long handles rather than held as objects.
    /// </summary>
    public struct EPA_SWMM
    {
        public List<SUB_LAND_TYPES> LandTypes;
        public List<SUB_INITIAL_POLLUTANTS> InitialPollutant;
        public GRDWATER_AQUIFER_ASSIGNMENT GrdwaterAquiferAssignment;
        public INFILTRATION Infiltration;
        public INTERNAL_ROUTING InternalRouting;
        public double CurbGutterLength;
        public double RoutedRunoff;
        public long SnowPackHandle;

        /// <summary>
        /// Only Infiltration and the two aquifer handles are set here. LandTypes and
        /// InitialPollutant keep their current value, which is null on a new struct, so they must
        /// be created before items are added. CurbGutterLength, RoutedRunoff and SnowPackHandle
        /// stay as they were.
        /// </summary>
        public void InitDefaults()
        {
            Infiltration = new INFILTRATION();
            Infiltration.InitDefaults();
            // The handles are written directly because GRDWATER_AQUIFER_ASSIGNMENT.InitDefaults is
            // private and cannot be called from here. The other fields of the assignment are left
            // unchanged.
            GrdwaterAquiferAssignment.AquiferHandle = -1;
            GrdwaterAquiferAssignment.ReceivingNodeHandle = -1;
        }

        /// <summary>
        /// Pairs one land-use handle with its share of the area. The defaults are -1 for the handle
        /// and 0 for the share.
        /// </summary>
        public struct SUB_LAND_TYPES
        {
            public long LandUseHandle;
            public double PercentageArea;

            public void InitDefaults()
            {
                LandUseHandle = -1;
                PercentageArea = 0;
            }
        }

        public struct SUB_INITIAL_POLLUTANTS
        {
            public long PollutantHandle;
            public double InitialBuildup;

            public void InitDefaults()
            {
                PollutantHandle = -1;
                InitialBuildup = 0;
            }
        }

        /// <summary>
        /// Links the subbasin to an aquifer and a receiving node through two handles. It also holds
        /// coefficient and exponent pairs named for groundwater and surface water flow.
        /// </summary>
        public struct GRDWATER_AQUIFER_ASSIGNMENT
        {
            public long AquiferHandle;
            public long ReceivingNodeHandle;
            public double SurfaceElevation;
            public double GrdwaterFlowCoeff;
            public double GrdwaterFlowExp;
            public double SurwaterFlowCoeff;
            public double SurwaterFlowExp;
            public double SurGrdInteractionCoeff;
            public double FixedWaterDepth;
            public double ThresholdElevation;

            /// <summary>
            /// This method has no access modifier, so it is private to the struct.
            /// </summary>
            void InitDefaults()
            {
                AquiferHandle = -1;
                ReceivingNodeHandle = -1;
                SurfaceElevation = 0.0;
                GrdwaterFlowCoeff = 0.0;
                GrdwaterFlowExp = 0.0;
                SurwaterFlowCoeff = 0.0;
                SurwaterFlowExp = 0.0;
                SurGrdInteractionCoeff = 0.0;
                FixedWaterDepth = 0.0;
                ThresholdElevation = 0.0;
            }
        }
    }
    #endregion

    #region UKModifiedRational (United Kingdom)
    /// <summary>
    /// Exposes its two values through pass-through properties over private fields. Setting a value
    /// through a copy, for example a struct returned by another property, changes only that copy.
    /// </summary>
    public struct UK_MODIFIED_RATIONAL
    {
        private double m_VolRunoffCoeff;
        private double m_TimeofEntry;

        public double VolRunoffCoeff
        {
            get { return m_VolRunoffCoeff; }
            set { m_VolRunoffCoeff = value; }
        }
        public double TimeofEntry
        {
            get { return m_TimeofEntry; }
            set { m_TimeofEntry = value; }
        }
        public void InitDefaults()
        {
            m_VolRunoffCoeff = 0.0;
            m_TimeofEntry = 0.0;
        }
    }
    #endregion

    #region Eagleson (Australia)
    public struct EAGLESON
    {
        public double HydraulicRadius;

        public void InitDefaults()
        {
            HydraulicRadius = 0.0;
        }
    }
    #endregion

    #region HarrisCounty (United States)
    /// <summary>
    /// Keeps a coefficient together with a flag. Both start off, at 0.0 and false.
    /// </summary>
    public struct HARRIS_COUNTY
    {
        public double ImperviousCoeff;
        public bool IsImperviousCoeff;
        public void InitDefaults()
        {
            ImperviousCoeff = 0.0;
            IsImperviousCoeff = false;
        }
    }
    #endregion

    #region PapadakisKazan (Greece)
    /// <summary>
    /// Stores M, B and Kb alongside the IsDirectKb flag, each behind a property with no checks. Any
    /// double is therefore accepted, including negative values and NaN.
    /// </summary>
    public struct PAPADAKIS_KAZAN
    {
        private double m_M;
        private double m_B;
        private double m_Kb;
        private bool m_IsDirectKb;

        public double M
        {
            get { return m_M; }
            set { m_M = value; }
        }
        public double B
        {
            get { return m_B; }
            set { m_B = value; }
        }
        public double Kb
        {
            get { return m_Kb; }
            set { m_Kb = value; }
        }
        public bool IsDirectKb
        {
            get { return m_IsDirectKb; }
            set { m_IsDirectKb = value; }
        }
        public void InitDefaults()
        {
            m_M = 0.0;
            m_B = 0.0;
            m_Kb = 0.0;
            m_IsDirectKb = false;
        }
    }
    #endregion

    #region NRCS TR-55 (United States)
    /// <summary>
    /// Describes three flow paths, A, B and C, each with sheet, shallow and channel segments and
    /// its own percentage of area. This struct has no InitDefaults of its own, so each segment
    /// needs its own call; until then SHEET_FLOW.State is null rather than empty.
    /// </summary>
    public struct SCSTR_55_TOC
    {
        public SHEET_FLOW SheetFlowpathA;
        public SHEET_FLOW SheetFlowpathB;
        public SHEET_FLOW SheetFlowpathC;
        public SHALLOW_FLOW ShallowFlowpathA;
        public SHALLOW_FLOW ShallowFlowpathB;
        public SHALLOW_FLOW ShallowFlowpathC;
        public CHANNEL_FLOW ChannelFlowpathA;
        public CHANNEL_FLOW ChannelFlowpathB;
        public CHANNEL_FLOW ChannelFlowpathC;
        public double PercentageAreaA;
        public double PercentageAreaB;
        public double PercentageAreaC;


        public struct SHEET_FLOW
        {
            public double ManningsRoughness;
            public double FlowLength;
            public double Slope;
            public double RainfallIntensity;
            public string State;
            public int County;

            public void InitDefaults()
            {
                ManningsRoughness = 0.0;
                FlowLength = 0.0;
                Slope = 0.0;
                RainfallIntensity = 0.0;
                State = String.Empty;
                County = 0;
            }
        }
        public struct SHALLOW_FLOW
        {
            public double FlowLength;
            public double Slope;
            public SURFACE_TYPE SurfaceType;
            public double Velocity;

            public void InitDefaults()
            {
                FlowLength = 0.0;
                Slope = 0.0;
                SurfaceType = SURFACE_TYPE.PAVED;
                Velocity = 0.0;
            }
        }
        public struct CHANNEL_FLOW
        {
            public double ManningsRoughness;
            public double FlowLength;
            public double ChannelSlope;
            public double XSectionArea;
            public double WettedPerimeter;

            public void InitDefaults()
            {
                ManningsRoughness = 0.0;
                FlowLength = 0.0;
                ChannelSlope = 0.0;
                XSectionArea = 0.0;
                WettedPerimeter = 0.0;
            }
        }
    }
    #endregion

    #region NRCS TR-55 (United States)
    /// <summary>
    /// Holds an area, a percentage of area, a coefficient, a soil group, a description, and Row and
    /// Column integers. All numbers start at zero and both strings start empty.
    /// </summary>
    public struct RUNOFF_COEFFICIENT
    {
        public double Area;
        public double PercentageArea;
        public double RunoffCoefficient;
        public string SoilGroup;
        public string Description;
        public int Row;
        public int Column;

        public void InitDefaults()
        {
            Area = 0.0;
            PercentageArea = 0.0;
            RunoffCoefficient = 0.0;
            SoilGroup = String.Empty;
            Description = String.Empty;
            Row = 0;
            Column = 0;
        }
    }
    /// <summary>
    /// Has the same layout as RUNOFF_COEFFICIENT, with a curve number in place of the coefficient.
    /// The curve number defaults to 72, while the other numbers default to 0.
    /// </summary>
    public struct CURVE_NUMBER
    {
        public double Area;
        public double PercentageArea;
        public double CurveNumber;
        public string SoilGroup;
        public string Description;
        public int Row;
        public int Column;

        public void InitDefaults()
        {
            Area = 0.0;
            PercentageArea = 0.0;
            CurveNumber = 72;
            SoilGroup = String.Empty;
            Description = String.Empty;
            Row = 0;
            Column = 0;
        }
    }

    #endregion

    /// <summary>
    /// Combines subarea-wide weighted values and geometry with nested impervious and pervious area
    /// records.
    /// </summary>
    public struct SUBAREA
    {
        public double WhtRunoffCoeff;
        public double WhtCurveNumber;
        public double EquivalentWidth;
        public double FlowLength;
        public double AverageSlope;

        public IMPERVIOUS_AREA ImperviousArea;
        public PERVIOUS_AREA PerviousArea;

        public void InitDefaults()
        {
            WhtRunoffCoeff = 0.0;
            WhtCurveNumber = 72;
            EquivalentWidth = 500;
            FlowLength = 150;
            AverageSlope = 0.5;

            // These calls act directly on the fields, so the nested records are updated in place.
            // No fresh instance is assigned first, as INFILTRATION.InitDefaults does, because both
            // nested InitDefaults methods set every one of their fields.
            ImperviousArea.InitDefaults();
            PerviousArea.InitDefaults();
        }
    }

    /// <summary>
    /// Holds the computed outputs for one subbasin, and InitDefaults clears them all back to zero.
    /// </summary>
    public struct SUBBASIN_RESULTS
    {
        public double PeakRunOff;
        public double TotalRunOff;
        public double RainfallIntensity;
        public double TotalInfiltration;
        public double TotalPrecipitation;
        public double AccumulatedPrecipitation;
        public TimeSpan TimeOfConcentration;

        public void InitDefaults()
        {
            PeakRunOff = 0.0;
            TotalRunOff = 0.0;
            RainfallIntensity = 0.0;
            TotalInfiltration = 0.0;
            TotalPrecipitation = 0.0;
            AccumulatedPrecipitation = 0.0;
            // new TimeSpan(0) is zero ticks, which equals TimeSpan.Zero.
            TimeOfConcentration = new TimeSpan(0);
        }
    }
}
