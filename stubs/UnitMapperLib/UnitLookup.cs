// Stand-in for the UnitLookup interface and the UnitLookupClass coclass of the UnitMapper COM type
// library (UnitMapperLib), which can't be had here. It converts lengths, areas and flows with the
// real factors. The callers ask for (quantity, from, to), from/to a unit or a system standing for its
// base unit of the quantity, directly or through the ConversionFactor indexer.
// A factor f converts a value so that value_in_from * f = value_in_to.
using System.Collections.Generic;

namespace UnitMapperLib
{
    /// <summary>
    /// The COM interface of the unit look-up.
    /// </summary>
    public interface UnitLookup
    {
        /// <summary>
        /// Factor from one unit (or system) to another, see UnitLookupClass.
        /// </summary>
        double get_ConversionFactor(short Arg1, short Arg2, short Arg3);

        /// <summary>
        /// Value converted from one unit (or system) to another of the given quantity.
        /// </summary>
        double get_ConvertedValue(double Value, short Quantity, short FromUnit, short ToUnit);
    }

    /// <summary>
    /// Unit look-up: conversion factors and converted values.
    /// </summary>
    public class UnitLookupClass : UnitLookup
    {
        private const short SYSTEM_SI = 2;
        private const short SYSTEM_US = 3;

        private const short LENGTH = 7;
        private const short AREA = 10;
        private const short FLOW = 20;

        private const short METER = 4;
        private const short FOOT = 5;
        private const short MILLIMETER = 6;
        private const short INCH = 9;
        private const short SQUARE_METER = 11;
        private const short SQUARE_FOOT = 12;
        private const short HECTARE = 13;
        private const short ACRE = 14;
        private const short CUBIC_METER_PER_SECOND = 21;
        private const short CUBIC_FOOT_PER_SECOND = 22;

        /// <summary>
        /// Size of each unit in SI base units (m, m2, m3/s).
        /// </summary>
        private static readonly Dictionary<short, double> m_SIValue = new Dictionary<short, double>
        {
            { METER, 1.0 }, { FOOT, 0.3048 }, { MILLIMETER, 0.001 }, { INCH, 0.0254 },
            { SQUARE_METER, 1.0 }, { SQUARE_FOOT, 0.09290304 }, { HECTARE, 10000.0 }, { ACRE, 4046.8564224 },
            { CUBIC_METER_PER_SECOND, 1.0 }, { CUBIC_FOOT_PER_SECOND, 0.028316846592 }
        };

        /// <summary>
        /// Base unit of each quantity: [0] in SI, [1] in US customary units.
        /// </summary>
        private static readonly Dictionary<short, short[]> m_BaseUnit = new Dictionary<short, short[]>
        {
            { LENGTH, new short[] { METER, FOOT } },
            { AREA, new short[] { SQUARE_METER, SQUARE_FOOT } },
            { FLOW, new short[] { CUBIC_METER_PER_SECOND, CUBIC_FOOT_PER_SECOND } }
        };

        private readonly ConversionFactorIndexer m_ConversionFactor;

        public UnitLookupClass()
        {
            m_ConversionFactor = new ConversionFactorIndexer(this);
        }

        /// <summary>
        /// The COM indexed property ConversionFactor[a, b, c].
        /// </summary>
        public ConversionFactorIndexer ConversionFactor
        {
            get { return m_ConversionFactor; }
        }

        /// <summary>
        /// Factor for (quantity, from, to).
        /// </summary>
        public double get_ConversionFactor(short Arg1, short Arg2, short Arg3)
        {
            return Factor(Arg1, Arg2, Arg3);
        }

        /// <summary>
        /// Value converted from FromUnit to ToUnit of the quantity.
        /// </summary>
        public double get_ConvertedValue(double Value, short Quantity, short FromUnit, short ToUnit)
        {
            return Value * Factor(Quantity, FromUnit, ToUnit);
        }

        private static bool IsSystem(short Code)
        {
            return Code == SYSTEM_SI || Code == SYSTEM_US;
        }

        private static double Factor(short Quantity, short From, short To)
        {
            return m_SIValue[Unit(Quantity, From)] / m_SIValue[Unit(Quantity, To)];
        }

        /// <summary>
        /// The unit a code stands for: a system stands for its base unit of the quantity.
        /// </summary>
        private static short Unit(short Quantity, short Code)
        {
            if (IsSystem(Code))
            {
                return m_BaseUnit[Quantity][Code == SYSTEM_US ? 1 : 0];
            }
            return Code;
        }

        /// <summary>
        /// Indexer behind ConversionFactor[a, b, c].
        /// </summary>
        public class ConversionFactorIndexer
        {
            private readonly UnitLookupClass m_Owner;

            internal ConversionFactorIndexer(UnitLookupClass Owner)
            {
                m_Owner = Owner;
            }

            public double this[short Arg1, short Arg2, short Arg3]
            {
                get { return m_Owner.get_ConversionFactor(Arg1, Arg2, Arg3); }
            }

            public double this[UNIT_ID Quantity, UNIT_SYSTEM_TYPE FromSystem, UNIT_SYSTEM_TYPE ToSystem]
            {
                get { return m_Owner.get_ConversionFactor((short)Quantity, (short)FromSystem, (short)ToSystem); }
            }
        }
    }
}
