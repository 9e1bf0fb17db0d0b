/*
 * Gives VolumetricFlow a static CreateOrThrow that throws ArgumentOutOfRangeException when
 * TryCreate rejects the value; the + operator builds its sum through it.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

public static class VolumetricFlowExtensions
{
    extension(VolumetricFlow)
    {
        public static VolumetricFlow CreateOrThrow(CubicMeterPerSecond value) =>
            VolumetricFlow.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
