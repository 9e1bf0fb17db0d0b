using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class LengthExtensions
{
    extension(Length)
    {
        public static Length CreateOrThrow(Meter value) =>
            Length.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
