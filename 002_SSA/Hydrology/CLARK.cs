/*
 * Holds four Clark values (a storage coefficient, a time-area curve flag and its handle, and a
 * Maricopa County flag) behind plain properties. There is no InitDefaults, so a default instance
 * has 0.0, false and a handle of 0, not the -1 that the node and subbasin use for handles.
 */
using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public struct CLARK
    {
        double m_StorageCoefficient;        
        bool m_IsTimeAreaCurve;
        Int64 m_TimeAreaCurveHandle;
        bool m_IsMaricopaCounty;

        public double StorageCoefficient
        {
            get { return m_StorageCoefficient; }
            set { m_StorageCoefficient = value; }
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

        public bool IsMaricopaCounty
        {
            get { return m_IsMaricopaCounty; }
            set { m_IsMaricopaCounty = value; }
        }
    }
}
