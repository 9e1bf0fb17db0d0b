using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Размеры <see cref="BoundingBox2D"/> по осям.
/// </summary>
public static class BoundingBox2DSizeExtensions
{
    public static Meter XSize(this in BoundingBox2D box) => box.Max.X - box.Min.X;
}
