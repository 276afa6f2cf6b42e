using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    /// <summary>
    /// This object holds RainGage data
    /// </summary>
    public class RainGage : SOLLETROObject, ICloneable
    {
        #region _Private Members_
        private RAIN_DATA_FORMAT m_RainDataType;
        private TimeSpan m_RecordFrequency;
        private Double m_SnowCorrectionFactor;
        private String m_Description;
        private RAIN_DATA_SOURCE m_DataSourceType;
        private long m_TimeSeriesHandle;
        private String m_ExternalFilePath;
        private String m_StationId;
        private RAIN_UNITS m_RainUnits;
        #endregion

        /// <summary>
        /// A new gage starts from the values set in InitDefaults, not from the type's zero values.
        /// </summary>
        public RainGage() : base()
        {
            InitDefaults();
        }

        /// <summary>
        /// This method copies the Rain gage
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public RainGage(RainGage ObjToCopy) : base(ObjToCopy)
        {
            // Copies every field of this class after base(ObjToCopy) has run. A field added to
            // this class must also be added here and in Clone, or copies will keep its default.
            this.m_RainDataType = ObjToCopy.RainDataType;
            this.m_RecordFrequency = ObjToCopy.RecordFrequency;
            this.m_SnowCorrectionFactor = ObjToCopy.SnowCorrectionFactor;
            this.m_Description = ObjToCopy.Description;
            this.m_DataSourceType = ObjToCopy.DataSourceType;
            this.m_TimeSeriesHandle = ObjToCopy.TimeSeriesHandle;
            this.m_ExternalFilePath = ObjToCopy.ExternalFilePath;
            this.m_StationId = ObjToCopy.StationId;
            this.m_RainUnits = ObjToCopy.RainUnits;
        }

        #region _Public Properties_

        /// <summary>
        /// This returns Rain data format
        /// </summary>
        public RAIN_DATA_FORMAT RainDataType
        {
            get
            {
                return m_RainDataType;
            }
            set
            {
                m_RainDataType = value;
            }
        }

        /// <summary>
        /// This returns the frequecy of record.
        /// </summary>
        public TimeSpan RecordFrequency
        {
            get
            {
                return m_RecordFrequency;
            }
            set
            {
                m_RecordFrequency = value;
            }
        }

        /// <summary>
        /// This returns the snow correction factor.
        /// </summary>
        public Double SnowCorrectionFactor
        {
            get
            {
                return m_SnowCorrectionFactor;
            }
            set
            {
                m_SnowCorrectionFactor = value;
            }
        }

        /// <summary>
        /// This retuns Rain gage description.
        /// </summary>
        public String Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// This return the source of origin for rain gage data.
        /// </summary>
        public RAIN_DATA_SOURCE DataSourceType
        {
            get
            {
                return m_DataSourceType;
            }
            set
            {
                m_DataSourceType = value;
            }
        }

        /// <summary>
        /// This returns the rain gage time series handle.
        /// </summary>
        public long TimeSeriesHandle
        {
            get
            {
                return m_TimeSeriesHandle;
            }
            set
            {
                m_TimeSeriesHandle = value;
            }
        }

        /// <summary>
        /// This returns the external file path if rain gage datasource is set to external file.
        /// </summary>
        public String ExternalFilePath
        {
            get
            {
                return m_ExternalFilePath;
            }
            set
            {
                m_ExternalFilePath = value;
            }
        }

        /// <summary>
        /// This returns the available station Ids.
        /// </summary>
        public String StationId
        {
            get
            {
                return m_StationId;
            }
            set
            {
                m_StationId = value;
            }
        }

        /// <summary>
        /// This returns the Rain gage units.
        /// </summary>
        public RAIN_UNITS RainUnits
        {
            get
            {
                return m_RainUnits;
            }
            set
            {
                m_RainUnits = value;
            }
        }
        #endregion

        /// <summary>
        /// This method initializes defaults.
        /// </summary>
        public void InitDefaults()
        {
            // Called by the parameterless constructor and public, so it can reset an existing
            // gage. It overwrites every field, including Description, TimeSeriesHandle and the
            // path.
            m_RainDataType = RAIN_DATA_FORMAT.CUMULATIVE;
            // One-hour interval: TimeSpan.FromHours(1) is 01:00:00, or 3600 seconds.
            m_RecordFrequency = TimeSpan.FromHours(1);
            m_SnowCorrectionFactor = 1;
            m_Description = String.Empty;
            m_DataSourceType = RAIN_DATA_SOURCE.TIMESERIES;
            // A new or reset gage reports a handle of -1, not 0.
            m_TimeSeriesHandle = -1;
            // ExternalFilePath and StationId start as "*" rather than empty, while Description
            // starts empty. Code testing a fresh gage must compare against these exact values.
            m_ExternalFilePath = "*";
            m_StationId = "*";
            m_RainUnits = RAIN_UNITS.INCHES;
        }

        /// <summary>
        /// This method clones Rain entity
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Clone goes through the parameterless constructor instead of the copy constructor. It
            // copies shared state through CopyProperties, then sets every field of this class
            // through its property.
            RainGage ObjToCopy = new RainGage();
            ObjToCopy.CopyProperties(this);
            // EntityHandle is assigned after CopyProperties, so the clone always ends with the
            // source's handle whatever CopyProperties set.
            ObjToCopy.EntityHandle = this.EntityHandle;
            ObjToCopy.RainDataType = this.RainDataType;
            ObjToCopy.RecordFrequency = this.RecordFrequency;
            ObjToCopy.SnowCorrectionFactor = this.SnowCorrectionFactor;
            ObjToCopy.Description = this.Description;
            ObjToCopy.DataSourceType = this.DataSourceType;
            ObjToCopy.TimeSeriesHandle = this.TimeSeriesHandle;
            ObjToCopy.ExternalFilePath = this.ExternalFilePath;
            ObjToCopy.StationId = this.StationId;
            ObjToCopy.RainUnits = this.RainUnits;

            // Returned as object to satisfy ICloneable; callers cast it back to RainGage.
            return ObjToCopy;
        }
    }
}
