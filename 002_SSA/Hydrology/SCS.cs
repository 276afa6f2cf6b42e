/*
 * Wraps a single LagTime value; a default instance holds 0.0.
 */
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public struct SCS_DIMENSIONLESS
    {       
        double m_LagTime;

        public double LagTime
        {
            get { return m_LagTime; }
            set { m_LagTime = value; }
        }

    }
}
