using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public static class AreaExtensions
{
    extension(Area)
    {
        public static Area CreateOrThrow(SquareMeter value) =>
            Area.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);
    }
}
