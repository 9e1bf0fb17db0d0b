// Stand-in for Xbim's ProjectUnits and SI unit table (Xbim toolkit, not served).
using System;
using System.Collections.Generic;

namespace Xbim.Common
{
    /// <summary>Unit sets a new project can be given.</summary>
    public enum ProjectUnits
    {
        /// <summary>Millimetres, square and cubic metres, kilograms, seconds, radians, degrees Celsius.</summary>
        SIUnitsUK
    }

    /// <summary>SI prefixes and units shared by both schemas.</summary>
    public static class SiUnits
    {
        /// <summary>Unit kind, prefix (or null) and unit name of each unit in the set.</summary>
        public static IReadOnlyList<(string UnitType, string? Prefix, string Name)> Of(ProjectUnits units) => units switch
        {
            ProjectUnits.SIUnitsUK => new (string, string?, string)[]
            {
                ("LENGTHUNIT", "MILLI", "METRE"),
                ("AREAUNIT", null, "SQUARE_METRE"),
                ("VOLUMEUNIT", null, "CUBIC_METRE"),
                ("MASSUNIT", "KILO", "GRAM"),
                ("TIMEUNIT", null, "SECOND"),
                ("PLANEANGLEUNIT", null, "RADIAN"),
                ("THERMODYNAMICTEMPERATUREUNIT", null, "DEGREE_CELSIUS")
            },
            _ => throw new ArgumentOutOfRangeException(nameof(units), units, null)
        };

        /// <summary>The prefix factor raised to the unit's dimension (area 2, volume 3, else 1).</summary>
        public static double Factor(string? prefix, string unitName)
        {
            double prefixFactor = prefix switch
            {
                null => 1d,
                "EXA" => 1e18, "PETA" => 1e15, "TERA" => 1e12, "GIGA" => 1e9, "MEGA" => 1e6, "KILO" => 1e3,
                "HECTO" => 1e2, "DECA" => 1e1, "DECI" => 1e-1, "CENTI" => 1e-2, "MILLI" => 1e-3,
                "MICRO" => 1e-6, "NANO" => 1e-9, "PICO" => 1e-12, "FEMTO" => 1e-15, "ATTO" => 1e-18,
                _ => throw new ArgumentOutOfRangeException(nameof(prefix), prefix, null)
            };
            int dimension = unitName switch
            {
                "SQUARE_METRE" => 2,
                "CUBIC_METRE" => 3,
                _ => 1
            };
            return Math.Pow(prefixFactor, dimension);
        }
    }
}
