// Stand-in for Autodesk Topobase's units (Topobase.Data.UnitSupport), which can't be had here.
// Topobase stores lengths in metres and areas in square metres (its internal units).
namespace Topobase.Data.UnitSupport
{
    /// <summary>
    /// Units of length and area.
    /// </summary>
    public enum MeasuringUnit
    {
        Meter,
        Centimeter,
        Kilometer,
        Millimeter,
        Decimeter,
        Decimillimeter,
        Foot,
        Acre,
        Ha
    }

    /// <summary>
    /// Converts between the internal units and others.
    /// </summary>
    public static class Conversion
    {
        /// <summary>
        /// Size of each unit in internal units (m, or m2 for Acre and Ha).
        /// </summary>
        private static readonly double[] m_InternalValue = { 1.0, 0.01, 1000.0, 0.001, 0.1, 0.0001, 0.3048, 4046.8564224, 10000.0 };

        public static double FromInternalUnit(double Value, MeasuringUnit Unit)
        {
            return Value / m_InternalValue[(int)Unit];
        }
    }
}
