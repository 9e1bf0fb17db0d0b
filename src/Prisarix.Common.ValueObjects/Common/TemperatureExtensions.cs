/*
 * Adds a static CreateOrThrow to Temperature that returns TryCreate's value or throws
 * ArgumentOutOfRangeException for negative kelvin.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class TemperatureExtensions
{
    extension(Temperature)
    {
        public static Temperature CreateOrThrow(Kelvin value) =>
            Temperature.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
