/*
 * Adds to Length a factory that throws on bad input and two division operators that work on the
 * underlying Meter values.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class LengthExtensions
{
    extension(Length)
    {
        // Throws ArgumentOutOfRangeException when TryCreate refuses the value, i.e. a negative
        // meter count; for example -1 m throws.
        public static Length CreateOrThrow(Meter value) =>
            Length.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);

        public static Meter operator /(Length length, double divisor) => length.Meter / divisor;
        public static double operator /(Length left, Length right) => left.Meter / right.Meter;
    }
}
