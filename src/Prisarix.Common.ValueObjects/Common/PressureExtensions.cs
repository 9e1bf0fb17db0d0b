/*
 * Adds a factory for Pressure that throws on bad input.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class PressureExtensions
{
    extension(Pressure)
    {
        // TryCreate always returns true, so this factory never throws.
        public static Pressure CreateOrThrow(Pascal value) =>
            Pressure.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
