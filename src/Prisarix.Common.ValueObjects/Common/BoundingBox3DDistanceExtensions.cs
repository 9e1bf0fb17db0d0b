using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Расстояние между двумя <see cref="BoundingBox3D"/>.
/// </summary>
public static class BoundingBox3DDistanceExtensions
{
    /// <summary>
    /// Наименьшее расстояние между габаритами; ноль, если они касаются или пересекаются.
    /// </summary>
    public static Distance DistanceTo(this in BoundingBox3D box, in BoundingBox3D other)
    {
        var dx = Gap(box.Min.X, box.Max.X, other.Min.X, other.Max.X);
        var dy = Gap(box.Min.Y, box.Max.Y, other.Min.Y, other.Max.Y);
        var dz = Gap(box.Min.Z, box.Max.Z, other.Min.Z, other.Max.Z);
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(Math.Sqrt(dx * dx + dy * dy + dz * dz)));
    }

    private static double Gap(Meter min, Meter max, Meter otherMin, Meter otherMax) =>
        Math.Max(0, Math.Max(ValueObjectsAccess.Meter.ValueInMeter(otherMin - max), ValueObjectsAccess.Meter.ValueInMeter(min - otherMax)));
}
