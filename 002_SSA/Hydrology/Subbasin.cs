/*
 * Stores the hydrology inputs of one subbasin and computes derived values from them. InitDefaults
 * builds the collections and nested parameter objects a new subbasin starts with; the copy
 * constructor takes them from another subbasin instead. The public Get methods read those inputs,
 * chiefly SubArea, SCSTR55toc, PapadakisKazan, TimeofConc and the two weighted lists, together
 * with their arguments. They return area-weighted coefficients, velocities and
 * time-of-concentration values, rounded to a fixed number of places. Most return 0.0 when a
 * divisor or a base with a negative exponent is zero or less, and none stores its result.
 */
using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
 
namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public class Subbasin : Area
    {
        #region Private Members
        private EPA_SWMM m_Epaswmm;
        private List<RUNOFF_COEFFICIENT> m_RunoffCoefficient;
        private List<CURVE_NUMBER> m_CurveNumber;
        private SCSTR_55_TOC m_SCSTR55toc;
        private HARRIS_COUNTY m_HarrisCounty;
        private PAPADAKIS_KAZAN m_PapadakisKazan;
        private UK_MODIFIED_RATIONAL m_UKHydrology;
        private EAGLESON m_Eagleson;
        private Int64 m_RainGageHandle;       
        private double m_TimeofConc;
        private bool m_IsUserDefinedTOC;
        private SUBAREA m_Subarea;
        private HEC1 m_HEC1;
        private long m_OutletHandle;
        /// <summary>
        /// Rounding places for coefficients. The velocity and time methods round to 3 places, and
        /// GetComputedKb rounds to 7.
        /// </summary>
        private const int CON_PRECISION = 4;
        /// <summary>
        /// Factor of 60. GetStorageCoeff and GetComputedShallowFlowTOC divide by it; the Carter,
        /// Eagleson and sheet flow times multiply by it.
        /// </summary>
        private const int CON_CONVERT_TO_MINUTES = 60;
        private Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_LAND_TYPES m_SubLandType;
        private Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS m_SubInitialPollutant;
        private List<Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_LAND_TYPES> m_LstLandTypes;
        private List<Autodesk.SOLLETRO.SSA.Data.Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS> m_LstInitialPollutant;
        private Dictionary<HEC1_SUBAREA_KEY, HEC1SUBAREA> m_LstHec1Subarea;
        private Dictionary<HEC1_CHANNEL_KEY, CChannelRunoff> m_LstChannelRunoff;
        private Shape m_HEC1ShapeProps;
        private INFILTRATION.CURVE_NUMBER_INFIL m_CurveNumInfiltration;
        private INFILTRATION.GREEN_AMPT_INFIL m_GreenAmptInfiltration;
        private INFILTRATION.HORTON_INFIL m_HortonInfiltration;
        private SUBBASIN_RESULTS m_SubbasinResults;
        private USERDEFINED_UH m_UserDefinedUH;
        #endregion

        #region Constructor

        public Subbasin()
        {
            InitDefaults();
        }        

        /// <summary>
        /// Copies another subbasin without running InitDefaults. List and Dictionary are reference
        /// types, so the copy shares the source's runoff coefficient, curve number, land type,
        /// pollutant, HEC1 subarea and channel collections. Adding to one shows in the other.
        /// </summary>
        public Subbasin(Subbasin ObjToCopy):
           base(ObjToCopy)
        {
            this.m_Epaswmm = ObjToCopy.Epaswmm;
            this.m_RunoffCoefficient = ObjToCopy.RunoffCoefficient;
            this.m_CurveNumber = ObjToCopy.CurveNumber;
            this.m_SCSTR55toc = ObjToCopy.SCSTR55toc;
            this.m_HarrisCounty = ObjToCopy.HarrisCounty;
            this.m_PapadakisKazan = ObjToCopy.PapadakisKazan;
            this.m_UKHydrology = ObjToCopy.UKHydrology;
            this.m_Subarea = ObjToCopy.SubArea;
            this.m_Eagleson = ObjToCopy.Eagleson;
            this.m_RainGageHandle = ObjToCopy.RainGageHandle;
            this.m_TimeofConc = ObjToCopy.TimeofConc;
            this.m_IsUserDefinedTOC = ObjToCopy.IsUserDefinedTOC;
            this.m_HEC1 = ObjToCopy.HEC1;
            this.m_OutletHandle = ObjToCopy.OutletHandle;
            this.m_SubLandType = ObjToCopy.SubLandType;
            this.m_SubInitialPollutant = ObjToCopy.m_SubInitialPollutant;
            this.m_LstLandTypes = ObjToCopy.LstLandTypes;
            this.m_LstInitialPollutant = ObjToCopy.LstInitialPollutant;
            this.m_LstHec1Subarea = ObjToCopy.LstHec1Subarea;    
            this.m_LstChannelRunoff = ObjToCopy.LstChannelRunoff;
            this.m_HEC1ShapeProps = ObjToCopy.HEC1ShapeProps;  
            this.m_UserDefinedUH = ObjToCopy.m_UserDefinedUH;

            this.m_CurveNumInfiltration = ObjToCopy.CurveNumInfiltration;
            this.m_GreenAmptInfiltration = ObjToCopy.GreenAmptInfiltration;
            this.m_HortonInfiltration = ObjToCopy.HortonInfiltration;
            // Results are not taken from the source; this subbasin's own results are initialised
            // instead.
            this.m_SubbasinResults.InitDefaults();
        }
             
        #endregion

        #region Getters / Setters

        public EPA_SWMM Epaswmm
        {
            get { return m_Epaswmm; }
            set { m_Epaswmm = value; }
        }

        public List<RUNOFF_COEFFICIENT> RunoffCoefficient
        {
            get { return m_RunoffCoefficient; }
            set { m_RunoffCoefficient = value; }
        }

        public List<CURVE_NUMBER> CurveNumber
        {
            get { return m_CurveNumber; }
            set { m_CurveNumber = value; }
        }

        public SCSTR_55_TOC SCSTR55toc
        {
            get { return m_SCSTR55toc; }
            set { m_SCSTR55toc = value; }
        }

        public HARRIS_COUNTY HarrisCounty
        {
            get { return m_HarrisCounty; }
            set { m_HarrisCounty = value; }
        }

        public PAPADAKIS_KAZAN PapadakisKazan
        {
            get { return m_PapadakisKazan; }
            set { m_PapadakisKazan = value; }
        }

        public UK_MODIFIED_RATIONAL UKHydrology
        {
            get { return m_UKHydrology; }
            set { m_UKHydrology = value; }
        }

        public EAGLESON Eagleson
        {
            get { return m_Eagleson; }
            set { m_Eagleson = value; }
        }

        public Int64 RainGageHandle
        {
            get { return m_RainGageHandle; }
            set { m_RainGageHandle = value; }
        }

        public double TimeofConc
        {
            get { return m_TimeofConc; }
            set { m_TimeofConc = value; }
        }

        public bool IsUserDefinedTOC
        {
            get { return m_IsUserDefinedTOC; }
            set { m_IsUserDefinedTOC = value; }
        }

        public SUBAREA SubArea
        {
            get { return m_Subarea; }
            set { m_Subarea = value; }
        }
     
        public HEC1 HEC1
        {
            get { return m_HEC1; }
            set { m_HEC1 = value; }
        }
        public long OutletHandle
        {
            get { return m_OutletHandle; }
            set { m_OutletHandle = value; }
        }

        public Hydrology.EPA_SWMM.SUB_LAND_TYPES SubLandType
        {
            get { return m_SubLandType; }
            set { m_SubLandType = value; }
        }

        public Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS SubInitialPollutant
        {
            get { return m_SubInitialPollutant; }
            set { m_SubInitialPollutant = value; }
        }

        public List<Hydrology.EPA_SWMM.SUB_LAND_TYPES> LstLandTypes
        {
            get { return m_LstLandTypes; }
            set { m_LstLandTypes = value; }
        }

        public List<Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS> LstInitialPollutant
        {
            get { return m_LstInitialPollutant; }
            set { m_LstInitialPollutant = value; }
        }

        public Dictionary<HEC1_SUBAREA_KEY, HEC1SUBAREA> LstHec1Subarea
        {
            get { return m_LstHec1Subarea; }
            set { m_LstHec1Subarea = value; }
        }

        public Dictionary<HEC1_CHANNEL_KEY, CChannelRunoff> LstChannelRunoff
        {
            get { return m_LstChannelRunoff; }
            set { m_LstChannelRunoff = value;}
        }

        public Shape HEC1ShapeProps
        {
            get { return m_HEC1ShapeProps; }
            set { m_HEC1ShapeProps = value; }
        }

    

        public INFILTRATION.HORTON_INFIL HortonInfiltration
        {
            get { return m_HortonInfiltration; }
            set { m_HortonInfiltration = value; }
        }

        public INFILTRATION.GREEN_AMPT_INFIL GreenAmptInfiltration
        {
            get { return m_GreenAmptInfiltration; }
            set { m_GreenAmptInfiltration = value; }
        }

        public INFILTRATION.CURVE_NUMBER_INFIL CurveNumInfiltration
        {
            get { return m_CurveNumInfiltration; }
            set { m_CurveNumInfiltration = value; }
        }

        public SUBBASIN_RESULTS OutputResults
        {
            get { return m_SubbasinResults; }
            set { m_SubbasinResults = value; }
        }
       #endregion               

        #region Private Methods

        private void InitDefaults()
        {
            m_Epaswmm = new EPA_SWMM();
            m_Epaswmm.InitialPollutant = new List<Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS>();
            m_Epaswmm.LandTypes = new List<Hydrology.EPA_SWMM.SUB_LAND_TYPES>();

            m_RunoffCoefficient = new List<RUNOFF_COEFFICIENT>();
            // Seeds one defaulted entry, so GetWeightedRunoffCoeff has a row to weight before any
            // are added.
            RUNOFF_COEFFICIENT objRunoffCoeff = new RUNOFF_COEFFICIENT();
            objRunoffCoeff.InitDefaults();
            m_RunoffCoefficient.Add(objRunoffCoeff);

            m_CurveNumber = new List<CURVE_NUMBER>();
            // Likewise one defaulted curve number entry for GetWeightedCurveNumber.
            CURVE_NUMBER objCurveNum = new CURVE_NUMBER();
            objCurveNum.InitDefaults();
            m_CurveNumber.Add(objCurveNum);

            m_SCSTR55toc = new SCSTR_55_TOC();
            m_HarrisCounty = new HARRIS_COUNTY();
            m_PapadakisKazan = new PAPADAKIS_KAZAN();
            m_UKHydrology = new Hydrology.UK_MODIFIED_RATIONAL();
            m_Eagleson = new EAGLESON();
            m_Subarea = new SUBAREA();
            m_Subarea.InitDefaults();
            m_HEC1 = new HEC1();            
            // Handles start at -1, here and for OutletHandle below.
            m_RainGageHandle = -1;
            // With TimeofConc at 0.0, GetStorageCoeff returns 0.0 until a time is set, since 0
            // raised to 1.11 is 0.
            m_TimeofConc = 0.0;
            m_IsUserDefinedTOC = true;
            m_OutletHandle = -1;
            m_SubLandType = new EPA_SWMM.SUB_LAND_TYPES();
            m_SubInitialPollutant = new EPA_SWMM.SUB_INITIAL_POLLUTANTS();
            m_LstLandTypes = new List<Hydrology.EPA_SWMM.SUB_LAND_TYPES>();
            m_LstInitialPollutant = new List<Hydrology.EPA_SWMM.SUB_INITIAL_POLLUTANTS>();

            // After InitDefaults there are always two HEC1 subareas, under PRIMARY and SECONDARY,
            // each with its own defaults.
            m_LstHec1Subarea = new Dictionary<HEC1_SUBAREA_KEY, HEC1SUBAREA>();

            HEC1SUBAREA subareaBasin = new HEC1SUBAREA();
            subareaBasin.InitDefaults();

            HEC1SUBAREA subareaReach = new HEC1SUBAREA();
            subareaReach.InitDefaults();

            m_LstHec1Subarea.Add(HEC1_SUBAREA_KEY.PRIMARY, subareaBasin);
            m_LstHec1Subarea.Add(HEC1_SUBAREA_KEY.SECONDARY, subareaReach);

            //Create the dictionary for the channel runoff info...no need to create channels yet, as the reach size is already created when the ssa node is created (which in turn init's the computed output object)
            m_LstChannelRunoff = new Dictionary<HEC1_CHANNEL_KEY, CChannelRunoff>();

            // Three channel runoff objects under MAIN, SECOND and THIRD. Unlike the subareas, they
            // get no InitDefaults call.
            CChannelRunoff MainChannel = new CChannelRunoff();
            CChannelRunoff SecondChannel = new CChannelRunoff();
            CChannelRunoff ThirdChannel = new CChannelRunoff();

            m_LstChannelRunoff.Add(HEC1_CHANNEL_KEY.MAIN, MainChannel);
            m_LstChannelRunoff.Add(HEC1_CHANNEL_KEY.SECOND, SecondChannel);
            m_LstChannelRunoff.Add(HEC1_CHANNEL_KEY.THIRD, ThirdChannel);

            m_HEC1ShapeProps = new Shape();            
            m_CurveNumInfiltration = new INFILTRATION.CURVE_NUMBER_INFIL();           
            m_CurveNumInfiltration.InitDefaults();

            m_GreenAmptInfiltration = new INFILTRATION.GREEN_AMPT_INFIL();
            m_GreenAmptInfiltration.InitDefaults();

            m_HortonInfiltration = new INFILTRATION.HORTON_INFIL();
            m_HortonInfiltration.InitDefaults();
            m_SubbasinResults = new SUBBASIN_RESULTS();
            m_SubbasinResults.InitDefaults();
            m_Epaswmm.InitDefaults();

            m_UserDefinedUH = new USERDEFINED_UH();            
            m_UserDefinedUH.InitDefaults();          
            
        }

        /// <summary>
        /// Area-weighted mean: the sum of Area times coefficient over the sum of Area. E.g. areas 2
        /// and 3 with coefficients 0.5 and 0.9 give (1.0 + 2.7) / 5 = 0.74. An empty list or a zero
        /// total area returns 0.0; the result is rounded to 4 places.
        /// </summary>
        public double GetWeightedRunoffCoeff()
        {
            double RetVal = 0.0;
            double Totalproduct = 0.0;
            double TotalOtherProduct = 0.0;

            foreach (RUNOFF_COEFFICIENT RunoffCoeff in m_RunoffCoefficient)
            {
                Totalproduct += (RunoffCoeff.Area * RunoffCoeff.RunoffCoefficient);
                TotalOtherProduct += RunoffCoeff.Area;
            }

            if (TotalOtherProduct > 0.0)
            {
                RetVal = Totalproduct / TotalOtherProduct;
            }

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// Same weighting for curve numbers. Areas 1 and 3 with numbers 60 and 80 give (60 + 240) /
        /// 4 = 75.0; an empty list or zero total area gives 0.0.
        /// </summary>
        public double GetWeightedCurveNumber()
        {
            double RetVal = 0.0;
            double Totalproduct = 0.0;
            double TotalOtherProduct = 0.0;

            foreach (CURVE_NUMBER CurveNum in m_CurveNumber)
            {
                Totalproduct += (CurveNum.Area * CurveNum.CurveNumber);
                TotalOtherProduct += CurveNum.Area;
            }

            if (TotalOtherProduct > 0.0)
            {
                RetVal = Totalproduct / TotalOtherProduct;
            }

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// M times log10 of the inherited AreaMeasured, plus B. E.g. M = -0.1, B = 0.5 and area 100
        /// give -0.2 + 0.5 = 0.3. An area of zero or less returns 0.0, since log10 is undefined
        /// there. Rounded to 7 places.
        /// </summary>
        public double GetComputedKb()
        {
            double M = PapadakisKazan.M;
            double B = PapadakisKazan.B;
            double SubbasinArea = AreaMeasured;
            double RetVal = 0.0;

            if (SubbasinArea > 0.0)
            {
                RetVal = M * Math.Log10(SubbasinArea) + B;
            }

            return Math.Round(RetVal, (CON_PRECISION + 3));
        }

        /// <summary>
        /// Blends the impervious and pervious roughness values by the impervious fraction taken
        /// from SubArea's percent. A fraction of 0.4 with 0.015 and 0.24 gives 0.006 + 0.144 =
        /// 0.15.
        /// </summary>
        public double GetEagleSonMannings()
        {
            double PercImpArea = SubArea.ImperviousArea.PercentImpArea / 100;
            double ImpervRoughness = SubArea.ImperviousArea.ManningsRoughness; ;
            double PervRoughness = SubArea.PerviousArea.ManningsRoughness;
            double RetVal = 0.0;

            RetVal = (PercImpArea * ImpervRoughness) + (PervRoughness * (1 - PercImpArea));

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// Uses the stored TimeofConc, not a parameter, so that must be set first. The area check
        /// matters because area carries a negative exponent, and zero would give infinity.
        /// </summary>
        public double GetStorageCoeff(double FlowLength, double SubbasinArea)
        {
            double TOC = this.TimeofConc;
            double RetVal = 0.0;

            if (SubbasinArea > 0.0)
            {
                RetVal = 0.37 * Math.Pow(TOC, 1.11) * Math.Pow(FlowLength, 0.8) * Math.Pow(SubbasinArea, -0.57) / CON_CONVERT_TO_MINUTES;
            }

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// Same blend as GetEagleSonMannings, applied to the two curve numbers. A fraction of 0.25
        /// with 98 and 60 gives 24.5 + 45 = 69.5.
        /// </summary>
        public double GetSantaBarbaraCurveNumber()
        {
            double PercImpArea = SubArea.ImperviousArea.PercentImpArea / 100;
            double ImpervCurveNum = SubArea.ImperviousArea.CurveNumber;            
            double PervCurveNum = SubArea.PerviousArea.CurveNumber;
            double RetVal = 0.0;

            RetVal = PercImpArea * ImpervCurveNum + (1 - PercImpArea) * PervCurveNum;

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// Linear in the impervious percent: 0.2 at 0 percent and 0.8 at 100. E.g. 50 percent gives
        /// 0.3 + 0.2 = 0.5.
        /// </summary>
        public double GetComputedHarrisCountyCoeff()
        {
            double RetVal = 0.0;
            double PercImpArea = SubArea.ImperviousArea.PercentImpArea;

            RetVal = 0.6 * PercImpArea / 100 + 0.2;

            return Math.Round(RetVal, CON_PRECISION);
        }

        /// <summary>
        /// Slope comes in as a percent and becomes a fraction before the square root. Each surface
        /// type has its own multiplier: PAVED at 4 percent gives 20.3282 * sqrt(0.04) = 4.0656,
        /// rounded to 4.066. A surface type with no case, or a slope of zero or less, returns 0.0.
        /// </summary>
        public double GetComputedShallowVelocity(SURFACE_TYPE CurrSurfaceType, double Slope)
        {
            if (Slope <= 0.0)
            {
                return 0.0;
            }

            double RetVal = 0.0;
            double ExpectedSlope = Slope;

            switch (CurrSurfaceType)
            {
                case SURFACE_TYPE.PAVED:
                    RetVal = 20.3282 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.UNPAVED:
                    RetVal = 16.1345 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.GRASSED_WATERWAY:
                    RetVal = 15.0 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.UNTILLED:
                    RetVal = 10.0 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.CULTIVATED:
                    RetVal = 9.0 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.GRASS_PASTURE:
                    RetVal = 7.0 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.WOODLAND:
                    RetVal = 5.0 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
                case SURFACE_TYPE.FOREST:
                    RetVal = 2.5 * Math.Pow(ExpectedSlope / 100, 0.5);
                    break;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Computes 1.49 * R^(2/3) * sqrt(slope / 100) / n, where R is section area over wetted
        /// perimeter. E.g. area 10, wetted 10, slope 1 percent and n 0.05 give 1.49 * 1 * 0.1 /
        /// 0.05 = 2.98. A wetted perimeter or roughness of zero or less returns 0.0. A negative
        /// slope gives NaN, because Math.Pow of a negative base to 0.5 is NaN.
        /// </summary>
        public double GetComputedChannelVelocity(double ChannelSectionArea, double ChannelWetted, double ChannelManningRoughness, double ChannelSlope)
        {
            //ChannelSectionArea should be feet^2
            //ChannelWetted should be ft
            //ChannelManningRoughness unitless
            double HydraulicRadius = 0.0;
            double RetVal = 0.0;
            double TwoThirds = 0.6666666666666666;

            if (ChannelWetted > 0.0)
            {
                HydraulicRadius = ChannelSectionArea / ChannelWetted;

                if (ChannelManningRoughness > 0.0)
                {
                    RetVal = 1.49 * Math.Pow(HydraulicRadius, TwoThirds) * Math.Pow(ChannelSlope / 100, 0.5) / ChannelManningRoughness;
                }
            }

            //velocity unit is in ft/s
            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Slope is a percent, turned into a fraction and raised to -0.3, so a slope of zero or
        /// less returns 0.0 instead of infinity.
        /// </summary>
        public double GetComputedCarterTOC(double FlowLength, double Slope)
        {
            double RetVal = 0.0;

            if (Slope > 0.0)
            {
                //flow time in units of mins
                RetVal = 1.7 * Math.Pow(FlowLength, 0.6) * Math.Pow(Slope / 100, -0.3) * CON_CONVERT_TO_MINUTES;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Reads SubArea's average slope and its stored weighted runoff coefficient rather than
        /// calling GetWeightedRunoffCoeff. E.g. coefficient 0.6, length 100 and slope 1 give 1.8 *
        /// 0.5 * 10 * 1 = 9.0.
        /// </summary>
        public double GetComputedFAATOC(double FlowLength)
        {
            double AvgSlope = SubArea.AverageSlope;
            double WhtdRunoffCoeff = SubArea.WhtRunoffCoeff;
            double RetVal = 0.0;

            if (AvgSlope > 0.0)
            {
                //flow time in units of mins
                RetVal = 1.8 * (1.1 - WhtdRunoffCoeff) * (Math.Pow(FlowLength, 0.5) * Math.Pow(AvgSlope, -0.333));
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// No guard. An area of 0 gives the floor value 15.0, an area of 1 gives 25.0, and a
        /// negative area gives NaN.
        /// </summary>
        public double GetComputedHarrisCountyTOC(double SubbasinArea)
        {
            double RetVal = 0.0;

            //flow time in units of mins
            RetVal = 10.0 * Math.Pow(SubbasinArea, 0.1761) + 15.0;

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Slope is SubArea.AverageSlope as a percent. Zero or less returns 0.0, because the slope
        /// is raised to a negative power.
        /// </summary>
        public double GetComputedKirpichTOC(double FlowLength)
        {
            double AvgSlope = SubArea.AverageSlope;
            double RetVal = 0.0;

            if (AvgSlope > 0.0)
            {
                //flow time in units of mins
                RetVal = 0.0078 * Math.Pow(FlowLength, 0.77) * Math.Pow(AvgSlope / 100, -0.385);
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Takes the weighted roughness from GetEagleSonMannings, already rounded to 4 places. The
        /// hydraulic radius and the slope both carry negative exponents, so either being zero or
        /// less returns 0.0.
        /// </summary>
        public double GetComputedEagleSonTOC(double FlowLength, double HydraulicRadius)
        {
            double AvgSlope = SubArea.AverageSlope;
            double WeightedMannings = GetEagleSonMannings();
            double RetVal = 0.0;

            if ((HydraulicRadius > 0.0) && (AvgSlope > 0.0))
            {
                //flow time in units of mins               
                RetVal = 0.0001852 * FlowLength * WeightedMannings * Math.Pow(HydraulicRadius, -2.0 / 3.0) * Math.Pow(AvgSlope / 100, -0.5) * CON_CONVERT_TO_MINUTES;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Multiplies ManningsRoughness by FlowTime before the 0.8 power, then divides by
        /// sqrt(intensity) and (slope / 100)^0.4. Zero or negative intensity or slope returns 0.0.
        /// A roughness of zero passes the guard and yields 0.0.
        /// </summary>
        public double GetComputedSheetFlowTOC(double FlowTime, double RainfallIntensity, double ManningsRoughness, double Slope)
        {
            double RetVal = 0.0;

            if ((RainfallIntensity > 0.0) && (Slope > 0.0))
            {
                //flow time in units of mins     
                RetVal = 0.0070 * Math.Pow(ManningsRoughness * FlowTime, 0.8) / (Math.Pow(RainfallIntensity, 0.5) * Math.Pow(Slope / 100, 0.4)) * CON_CONVERT_TO_MINUTES;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Divides by velocity and then by 60: 600 over 2.0 gives 300, then 5.0. A velocity of zero
        /// or less returns 0.0.
        /// </summary>
        public double GetComputedShallowFlowTOC(double FlowTime, double Velocity)
        {
            double RetVal = 0.0;

            if (Velocity > 0.0)
            {
                //units of mins               
                RetVal = FlowTime / Velocity / CON_CONVERT_TO_MINUTES;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Same steps as GetComputedShallowFlowTOC with a literal 60.0, so equal inputs give equal
        /// results.
        /// </summary>
        public double GetComputedChannelFlowTOC(double ChannelFlowTime, double Velocity)
        {
            double RetVal = 0.0;

            if (Velocity > 0.0)
            {
                //velocity ft/s
                RetVal = ChannelFlowTime / Velocity / 60.0;
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Averages only the arguments greater than zero; a zero or negative value counts as
        /// absent. E.g. 10, 0 and 20 give 15.0, and three non-positive values give 0.0.
        /// </summary>
        public double GetAverageTOC(double AreaA, double AreaB, double AreaC)
        {
            double RetVal = 0.0;

            if (AreaA > 0.0)
            {
                if (AreaB > 0.0)
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = (AreaC + AreaB + AreaA) / 3.0;
                    }
                    else
                    {
                        RetVal = (AreaA + AreaB) / 2.0;
                    }
                }
                else
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = (AreaA + AreaC) / 2.0;
                    }
                    else
                    {
                        RetVal = AreaA;
                    }
                }
            }
            else
            {
                if (AreaB > 0.0)
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = (AreaC + AreaB) / 2.0;
                    }
                    else
                    {
                        RetVal = AreaB;
                    }
                }
                else
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = AreaC;
                    }
                    else
                    {
                        RetVal = 0.0;
                    }
                }
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// No positive filter, unlike the average and minimum: returns the plain largest argument,
        /// even when all three are negative.
        /// </summary>
        public double GetMaximumTOC(double AreaA, double AreaB, double AreaC)
        {
            double RetVal = 0.0;

            RetVal = Math.Max(AreaA, Math.Max(AreaB, AreaC));

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Smallest of the positive arguments only, so 0, 5 and 3 give 3.0 rather than 0; three
        /// non-positive values give 0.0.
        /// </summary>
        public double GetMinimumTOC(double AreaA, double AreaB, double AreaC)
        {
            double RetVal = 0.0;

            if (AreaA > 0.0)
            {
                if (AreaB > 0.0)
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = Math.Min(AreaA, Math.Min(AreaB, AreaC));
                    }
                    else
                    {
                        RetVal = Math.Min(AreaA, AreaB);
                    }
                }
                else
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = Math.Min(AreaA, AreaC);
                    }
                    else
                    {
                        RetVal = AreaA;
                    }
                }
            }
            else
            {
                if (AreaB > 0.0)
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = Math.Min(AreaB, AreaC);
                    }
                    else
                    {
                        RetVal = AreaB;
                    }
                }
                else
                {
                    if (AreaC > 0.0)
                    {
                        RetVal = AreaC;
                    }
                    else
                    {
                        RetVal = 0.0;
                    }
                }
            }

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Plain sum of all three arguments, negatives included.
        /// </summary>
        public double GetSummedTOC(double AreaA, double AreaB, double AreaC)
        {
            double RetVal = 0.0;

            RetVal = AreaA + AreaB + AreaC;

            return Math.Round(RetVal, 3);
        }

        /// <summary>
        /// Weights the arguments by SCSTR55toc's area percentages and divides by the sum of those
        /// fractions, so the percentages need not total 100. Both 50/50/0 and 25/25/0 turn 10, 20
        /// and 30 into 15.0. A zero total percentage returns 0.0.
        /// </summary>
        public double GetWeightedTOC(double AreaA, double AreaB, double AreaC)
        {
            double RetVal = 0.0;
            double dPercA = SCSTR55toc.PercentageAreaA / 100.0;
            double dPercB = SCSTR55toc.PercentageAreaB / 100.0;
            double dPercC = SCSTR55toc.PercentageAreaC / 100.0;
            double OtherProduct = (dPercA + dPercB + dPercC);
            double Product = ((dPercA * AreaA) + (dPercB * AreaB) + (dPercC * AreaC));

            if (OtherProduct > 0.0)
            {
                RetVal = Product / OtherProduct;
            }

            return Math.Round(RetVal, 3);
        }
        #endregion
    }
}
