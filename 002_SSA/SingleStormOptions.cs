using System;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// Options of a single storm analysis: the rainfall time series, its return period
    /// and whether the raingages assigned to the subbasins are used.
    /// </summary>
    public struct SINGLE_STROM_OPTIONS
    {
        public long TimeSeriesHandle;
        public int ReturnPeriod;
        public string Description;
        public bool IsAssignedRaingages;

        /// <summary>
        /// These are the working defaults. A default-constructed struct instead has
        /// TimeSeriesHandle 0 and Description null, so the struct needs this call before use.
        /// </summary>
        public void InitDefaults()
        {
            TimeSeriesHandle = -1;
            ReturnPeriod = 0;
            Description = string.Empty;
            IsAssignedRaingages = false;
        }

        public void CopyProperties(SINGLE_STROM_OPTIONS SingleStormOptions)
        {
            TimeSeriesHandle = SingleStormOptions.TimeSeriesHandle;
            ReturnPeriod = SingleStormOptions.ReturnPeriod;
            Description = SingleStormOptions.Description;
            IsAssignedRaingages = SingleStormOptions.IsAssignedRaingages;
        }
    }
}
