/*
 * Adds a static CreateOrThrow to Weight that turns a false from TryCreate into an
 * ArgumentOutOfRangeException carrying the rejected value.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class WeightExtensions
{
    extension(Weight)
    {
        public static Weight CreateOrThrow(Kilogram value) =>
            Weight.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
