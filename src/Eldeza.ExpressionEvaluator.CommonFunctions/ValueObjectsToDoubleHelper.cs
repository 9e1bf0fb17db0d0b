/*
 * Converts unit-bearing value objects (speed, linear weight, length, angle, mass, pressure and
 * area) into plain doubles in a unit the caller names with strings. Compound units are found by
 * looking up a pair of unit strings in one of two static tables built when the type initializes.
 * Single units are found through a chain of case-insensitive string comparisons. Each overload
 * follows the Try pattern: unit strings are passed to the null guard, a recognized unit gives true
 * with the converted value, and an unknown unit gives false with NaN.
 */
using System;
using System.Collections.Generic;


using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// The class is static, and the two read-only tables are its only shared state, so overloads
    /// can be called in any order.
    /// </summary>
    internal static class ValueObjectsToDoubleHelper
    {
        /// <summary>
        /// Keys are (length, time) and matched case-sensitively.
        /// </summary>
        private static readonly IReadOnlyDictionary<(string Length, string Time), Func<MeterPerSecond, double>> SpeedFuncs =
            new Dictionary<ValueTuple<string, string>, Func<MeterPerSecond, double>>
            {
                [("m", "s")] = ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond,
                [("km", "h")] = ValueObjectsAccess.MeterPerSecond.ValueInKilometerPerHour,
                [("km", "s")] = ValueObjectsAccess.MeterPerSecond.ValueInKilometerPerSecond,
                [("m", "h")] = ValueObjectsAccess.MeterPerSecond.ValueInMeterPerHour,
                [("mm", "s")] = ValueObjectsAccess.MeterPerSecond.ValueInMillimeterPerSecond,
                [("mm", "h")] = ValueObjectsAccess.MeterPerSecond.ValueInMillimeterPerHour
            };

        /// <summary>
        /// Keys are (weight, length) and matched case-sensitively.
        /// </summary>
        private static readonly
            IReadOnlyDictionary<(string Weight, string Length), Func<KilogramPerMeter, double>> LinearWeightFuncs =
                new Dictionary<ValueTuple<string, string>, Func<KilogramPerMeter, double>>
                {
                    [("kg", "m")] = ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter,
                    [("kg", "mm")] = ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMillimeter,
                    [("g", "m")] = ValueObjectsAccess.KilogramPerMeter.ValueInGramPerMeter,
                    [("g", "mm")] = ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter
                };

        internal static bool TryEvaluate(MeterPerSecond meterPerSecond, string lengthDimension, string timeDimension, out double result)
        {
            ThrowIf.Argument.IsNull(timeDimension, nameof(timeDimension));
            ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            // The key order is (length, time), so ("km", "h") selects ValueInKilometerPerHour,
            // while ("h", "km") or "KM" with "h" find no entry and return false.
            if (SpeedFuncs.TryGetValue((lengthDimension, timeDimension), out Func<MeterPerSecond, double>? func))
            {
                // The table entry does the whole conversion; this method only chooses it.
                result = func(meterPerSecond);
                return true;
            }

            // NaN is returned with false, and callers throw instead of using it.
            result = double.NaN;
            return false;
        }

        /// <summary>
        /// The parameter order is weight, then length, which matches the key order of
        /// LinearWeightFuncs.
        /// </summary>
        internal static bool TryEvaluate(KilogramPerMeter kgPerMeter, string weightDimension, string lengthDimension, out double result)
        {
            ThrowIf.Argument.IsNull(lengthDimension, nameof(lengthDimension));
            ThrowIf.Argument.IsNull(weightDimension, nameof(weightDimension));
            // For example, ("g", "m") selects ValueInGramPerMeter. A pair written in the wrong
            // order, such as ("m", "kg"), misses and yields false.
            if (LinearWeightFuncs.TryGetValue((weightDimension, lengthDimension), out Func<KilogramPerMeter, double>? func))
            {
                result = func(kgPerMeter);
                return true;
            }

            // As with speed, the result is NaN on failure, so only the returned bool shows
            // success.
            result = double.NaN;
            return false;
        }

        /// <summary>
        /// Accepts "mm" or "m" in any letter case.
        /// </summary>
        internal static bool TryEvaluate(Meter meter, string dimension, out double result)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // The comparisons match the whole string, so the order of the "mm" and "m" checks does
            // not change the result. "MM" matches, but " mm" with a space does not.
            if (string.Equals(dimension, "mm", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Meter.ValueInMillimeter(meter);
                return true;
            }

            if (string.Equals(dimension, "m", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Meter.ValueInMeter(meter);
                return true;
            }

            // Any unit other than the two lengths ends here, including "km", which the speed table
            // accepts.
            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Angle angle, string dimension, out double result)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Both branches read the value through angle.Radian and differ only in the accessor
            // that formats it, e.g. "DEG" selects ValueInDegree.
            if (string.Equals(dimension, "rad", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Radian.ValueInRadian(angle.Radian);
                return true;
            }

            if (string.Equals(dimension, "deg", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Radian.ValueInDegree(angle.Radian);
                return true;
            }

            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Kilogram kilogram, string dimension, out double result)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // "KG" and "G" also match, because the comparison ignores case.
            if (string.Equals(dimension, "kg", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Kilogram.ValueInKilogram(kilogram);
                return true;
            }

            if (string.Equals(dimension, "g", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Kilogram.ValueInGram(kilogram);
                return true;
            }

            result = double.NaN;
            return false;
        }

        internal static bool TryEvaluate(Pressure pressure, string dimension, out double result)
        {
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Only pascals are recognized, in any case ("Pa", "PA"). Another unit such as "kPa"
            // falls through to false.
            if (string.Equals(dimension, "pa", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.Pascal.ValueInPascal(pressure.Pascal);
                return true;
            }

            result = double.NaN;
            return false;
        }

        /// <summary>
        /// Area is checked for null, which the other single-unit overloads do not do.
        /// </summary>
        internal static bool TryEvaluate(Area area, string dimension, out double result)
        {
            // The area guard runs first, so if both arguments are null the reported argument is
            // area.
            ThrowIf.Argument.IsNull(area, nameof(area));
            ThrowIf.Argument.IsNull(dimension, nameof(dimension));
            // Both area units read from area.SquareMeter, e.g. "M2" selects ValueInSquareMeter and
            // "mm2" selects ValueInSquareMillimeter.
            if (string.Equals(dimension, "m2", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(area.SquareMeter);
                return true;
            }

            if (string.Equals(dimension, "mm2", StringComparison.OrdinalIgnoreCase))
            {
                result = ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(area.SquareMeter);
                return true;
            }

            // An unrecognized area unit leaves the area untouched and returns NaN with false, like
            // every other overload.
            result = double.NaN;
            return false;
        }
    }
}
