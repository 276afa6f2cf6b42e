using System;
using System.Linq;

namespace Autodesk.SOLLETRO.SSA.Data.Climate
{
    /// <summary>
    /// Monthly data object
    /// </summary>
    public struct MONTHLY_DATA
    {
        public double JanData;
        public double FebData;
        public double MarData;
        public double AprData;
        public double MayData;
        public double JunData;
        public double JulData;
        public double AugData;
        public double SepData;
        public double OctData;
        public double NovData;
        public double DecData;

        public void InitDefaults()
        {
            JanData = 0.0;
            FebData = 0.0;
            MarData = 0.0;
            AprData = 0.0;
            MayData = 0.0;
            JunData = 0.0;
            JulData = 0.0;
            AugData = 0.0;
            SepData = 0.0;
            OctData = 0.0;
            NovData = 0.0;
            DecData = 0.0;
        }
    }

    /// <summary>
    /// Temperature data object
    /// </summary>
    public struct TEMPRATURE
    {
        public TEMPRATURE_TYPE Type;
        public long TimeSeriesHandle;
        public string ExternalClimateFile;

        public void InitDefaults()
        {
            Type = TEMPRATURE_TYPE.NO_DATA;
            // -1 means no time series is attached.
            TimeSeriesHandle = -1;
            ExternalClimateFile = string.Empty;
        }
    }

    /// <summary>
    /// Evaporation data object
    /// </summary>
    public struct EVAPORATION
    {
        public EVAPORATION_TYPE Type;
        public double ConstantValue;
        public long TimeSeriesHandle;

        /// <summary>
        /// MonthlyAverages is not reset by InitDefaults and keeps its earlier values.
        /// </summary>
        public MONTHLY_DATA MonthlyAverages;

        public void InitDefaults()
        {
            Type = EVAPORATION_TYPE.CONSTANT;
            ConstantValue = 0.0;
            TimeSeriesHandle = -1;
        }
    }

    /// <summary>
    /// Wind speed data object
    /// </summary>
    public struct WIND_SPEED
    {
        public WIND_SPEED_TYPE WindSpeedType;
        public string ExternalClimaticFile;

        public MONTHLY_DATA MonthlyAverages;

        public void InitDefaults()
        {
            // Wind speed uses monthly averages with no external file until set otherwise.
            WindSpeedType = WIND_SPEED_TYPE.MONTHLY_AVERAGES;
            ExternalClimaticFile = string.Empty;
        }
    }

    /// <summary>
    /// Snow melt data object
    /// </summary>
    public struct SNOW_MELT
    {
        public double RainSnowTemp;
        public double ATIWeight;
        public double NativeMeltRatio;
        public double ElevAboveMSL;
        public double Latitue;
        public double LongituteCorrection;

        public void InitDefaults()
        {
            RainSnowTemp = 34;
            ATIWeight = 0.5;
            NativeMeltRatio = 0.60;
            ElevAboveMSL = 0.0;
            Latitue = 50.0;
            LongituteCorrection = 0.0;
        }
    }

    /// <summary>
    /// SSA Climatology Object
    /// </summary>
    public class Climatology
    {
        private MONTHLY_DATA m_MonthlyData;
        private TEMPRATURE m_TempratureData;
        private EVAPORATION m_EvaporationData;
        private WIND_SPEED m_WindSpeedData;
        private SNOW_MELT m_SnowMeltData;
        private double[] m_ImperviousADCData;
        private double[] m_PerviousADCData;

        public Climatology()
        {
            InitDefaults();
        }

        public Climatology(Climatology ObjToCopy)
        {
            // The struct properties return copies, so these fields do not share state with the
            // source. Only the arrays are reference types and need cloning.
            m_MonthlyData = ObjToCopy.MonthlyData;
            m_TempratureData = ObjToCopy.TempratureData;
            m_EvaporationData = ObjToCopy.EvaporationData;
            m_WindSpeedData = ObjToCopy.WindSpeedData;
            m_SnowMeltData = ObjToCopy.SnowMeltData;
            // A null curve stays null in the copy. A curve of any length is copied whole.
            m_ImperviousADCData = ObjToCopy.ImperviousADCData == null ? null : (double[])ObjToCopy.ImperviousADCData.Clone();
            m_PerviousADCData = ObjToCopy.PerviousADCData == null ? null : (double[])ObjToCopy.PerviousADCData.Clone();
        }

        /// <summary>
        /// average monthly evaporation data
        /// </summary>
        public MONTHLY_DATA MonthlyData
        {
            // The getter returns a copy. MonthlyData.JanData = 1 does not compile; read the
            // struct, change it, then assign it back.
            get { return m_MonthlyData; }
            set { m_MonthlyData = value; }
        }

        /// <summary>
        /// Tempreture Data
        /// </summary>
        public TEMPRATURE TempratureData
        {
            get { return m_TempratureData; }
            set { m_TempratureData = value; }
        }

        /// <summary>
        /// Evaporation Data
        /// </summary>
        public EVAPORATION EvaporationData
        {
            get { return m_EvaporationData; }
            set { m_EvaporationData = value; }
        }

        /// <summary>
        /// Wind Speed data
        /// </summary>
        public WIND_SPEED WindSpeedData
        {
            get { return m_WindSpeedData; }
            set { m_WindSpeedData = value; }
        }

        /// <summary>
        /// Snow Melt Data
        /// </summary>
        public SNOW_MELT SnowMeltData
        {
            get { return m_SnowMeltData; }
            set { m_SnowMeltData = value; }
        }

        /// <summary>
        /// Impervious Area Depletion Curve Data
        /// </summary>
        public double[] ImperviousADCData
        {
            get { return m_ImperviousADCData; }
            // The array is stored without copying. The NoDepletion and NaturalArea methods then
            // write into the caller's array.
            set { m_ImperviousADCData = value; }
        }

        /// <summary>
        /// Pervious Area Depletion Curve Data
        /// </summary>
        public double[] PerviousADCData
        {
            get { return m_PerviousADCData; }
            set { m_PerviousADCData = value; }
        }

        private void InitDefaults()
        {
            // A new struct has all fields zeroed or null. Its InitDefaults below sets the real
            // defaults.
            m_MonthlyData = new MONTHLY_DATA();
            m_TempratureData = new TEMPRATURE();
            m_EvaporationData = new EVAPORATION();
            m_WindSpeedData = new WIND_SPEED();
            m_SnowMeltData = new SNOW_MELT();
            // Each curve has ten points. The NaturalArea methods write indexes 0 to 9, so these
            // arrays must exist before SetImperviousNoDepletion runs.
            m_ImperviousADCData = new double[10];
            m_PerviousADCData = new double[10];
            
            // reinitialize the structures
            m_MonthlyData.InitDefaults();
            // These calls change the fields in place because they are called on the fields.
            // Calling InitDefaults on a property value would change only a returned copy.
            m_TempratureData.InitDefaults();
            m_EvaporationData.InitDefaults();
            m_WindSpeedData.InitDefaults();
            m_SnowMeltData.InitDefaults();
            SetImperviousNoDepletion();
            SetPerviousNoDepletion();
        }

        /// <summary>
        /// Sets the Impervious Area Depletion and Curve Data to 
        /// having absolutely No Depletion over time
        /// by setting all areas points to 1.0
        /// </summary>
        public void SetImperviousNoDepletion()
        {
            // impervious area
            int CurrReturn = -1;
            // Every point is filled, whatever the length of the array. A null array set through
            // the property makes this throw.
            for( CurrReturn =0; CurrReturn < m_ImperviousADCData.Count(); CurrReturn++ )
            {
                // fill the default depletion name table
                m_ImperviousADCData.SetValue( 1.0, CurrReturn );
            }
        }

        /// <summary>
        /// Sets the Pervious Area Depletion and Curve Data to 
        /// having absolutely No Depletion over time
        /// by setting all areas points to 1.0
        /// </summary>
        public void SetPerviousNoDepletion()
        {
            // pervious area
            int CurrReturn = -1;
            for( CurrReturn =0; CurrReturn < m_PerviousADCData.Count(); CurrReturn++ )
            {
                // fill the default depletion name table
                m_PerviousADCData.SetValue( 1.0, CurrReturn );
            }
        }

        /// <summary>
        /// These curves were developed using a 50-year simulation along with a 10-year, 
        /// 24-hr duration storm event with a 12-hr time to peak. These curves are 
        /// appropriate only when used with the corresponding natural area infiltration parameters.
        /// </summary>
        public void SetImperviousNaturalArea()
        {
            // All ten points are overwritten, with the same values as the pervious curve.
            m_ImperviousADCData.SetValue(0.100, 0);
            m_ImperviousADCData.SetValue(0.500, 1);
            m_ImperviousADCData.SetValue(0.600, 2);
            m_ImperviousADCData.SetValue(0.675, 3);
            m_ImperviousADCData.SetValue(0.750, 4);
            m_ImperviousADCData.SetValue(0.775, 5);
            m_ImperviousADCData.SetValue(0.850, 6);
            m_ImperviousADCData.SetValue(0.875, 7);
            m_ImperviousADCData.SetValue(0.925, 8);
            m_ImperviousADCData.SetValue(0.950, 9);
        }

        /// <summary>
        ///  These curves were developed using a 50-year simulation along with a 10-year, 
        ///  24-hr duration storm event with a 12-hr time to peak. These curves are 
        ///  appropriate only when used with the corresponding natural area infiltration parameters.
        /// </summary>
        public void SetPerviousNaturalArea()
        {
            m_PerviousADCData.SetValue(0.100, 0);
            m_PerviousADCData.SetValue(0.500, 1);
            m_PerviousADCData.SetValue(0.600, 2);
            m_PerviousADCData.SetValue(0.675, 3);
            m_PerviousADCData.SetValue(0.750, 4);
            m_PerviousADCData.SetValue(0.775, 5);
            m_PerviousADCData.SetValue(0.850, 6);
            m_PerviousADCData.SetValue(0.875, 7);
            m_PerviousADCData.SetValue(0.925, 8);
            m_PerviousADCData.SetValue(0.950, 9);
        }
    }

}
