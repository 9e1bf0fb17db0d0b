namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Размеры <see cref="BoundingBox3D"/> по осям; у пустого габарита они нулевые.
/// </summary>
public static class BoundingBox3DSizeExtensions
{
    public static Distance XSize(this in BoundingBox3D box) => Distance.CreateOrThrow(box.Max.X - box.Min.X);

    public static Distance YSize(this in BoundingBox3D box) => Distance.CreateOrThrow(box.Max.Y - box.Min.Y);

    public static Distance ZSize(this in BoundingBox3D box) => Distance.CreateOrThrow(box.Max.Z - box.Min.Z);
}
