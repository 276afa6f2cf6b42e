/*
 * Holds Snyder values: standard lag, peaking coefficient, and a time-area curve chosen by a flag
 * plus a handle. With no InitDefaults, a default instance has zeros, false and a handle of 0.
 */
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public struct SNYDER
    {
        double m_StandardLag;
        double m_PeakingCoeff;
        bool m_IsTimeAreaCurve;
        Int64 m_TimeAreaCurveHandle;

        public double StandardLag
        {
            get { return m_StandardLag; }
            set { m_StandardLag = value; }
        }

        public double PeakingCoeff
        {
            get { return m_PeakingCoeff; }
            set { m_PeakingCoeff = value; }        
        }

        public bool IsTimeAreaCurve
        {
            get { return m_IsTimeAreaCurve; }
            set { m_IsTimeAreaCurve = value; }
        }

        public Int64 TimeAreaCurveHandle
        {
            get { return m_TimeAreaCurveHandle; }
            set { m_TimeAreaCurveHandle = value; }
        }
    }
}
