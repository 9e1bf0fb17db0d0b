namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Центры габаритов: середина между минимальной и максимальной точками.
/// </summary>
public static class BoundingBoxCenterExtensions
{
    public static Position2D Center(this in BoundingBox2D box) =>
        new((box.Min.X + box.Max.X) / 2.0d, (box.Min.Y + box.Max.Y) / 2.0d);

    public static Position3D Center(this in BoundingBox3D box) =>
        new((box.Min.X + box.Max.X) / 2.0d, (box.Min.Y + box.Max.Y) / 2.0d, (box.Min.Z + box.Max.Z) / 2.0d);
}
