/*
 * Geometry helpers for bounding boxes: a flatness test and the box's eight corner points.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public static class BoundingBox3DExtensions
{
  /// <summary>
  /// A box is degenerate when any one axis has zero extent within Meter.Epsilon, so a flat
  /// rectangle or a line both count.
  /// </summary>
  public static bool IsDegenerate(this BoundingBox3D box)
  {
    return
      box.Min.X.Equals(box.Max.X, Meter.Epsilon) ||
      box.Min.Y.Equals(box.Max.Y, Meter.Epsilon) ||
      box.Min.Z.Equals(box.Max.Z, Meter.Epsilon);
  }

  /// <summary>
  /// In the corner order, bit 0 of the index selects Max X, bit 1 Max Y and bit 2 Max Z. Index 0 is
  /// Min and index 7 is Max.
  /// </summary>
  public static Position3D[] GetCorners(this BoundingBox3D box)
  {
    Position3D p0 = box.Min;
    Position3D p7 = box.Max;

    return new Position3D[]
    {
      p0,
      new Position3D(p7.X, p0.Y, p0.Z),
      new Position3D(p0.X, p7.Y, p0.Z),
      new Position3D(p7.X, p7.Y, p0.Z),
      new Position3D(p0.X, p0.Y, p7.Z),
      new Position3D(p7.X, p0.Y, p7.Z),
      new Position3D(p0.X, p7.Y, p7.Z),
      p7
    };
  }
}
