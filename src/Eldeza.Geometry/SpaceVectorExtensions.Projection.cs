using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class SpaceVectorExtensions
{
  /// <summary>
  /// Проекция <paramref name="target"/> на ось <paramref name="axis"/>:
  /// <code>
  ///   proj = (target · axis) / |axis|² * axis
  /// </code>
  /// Ось не обязана быть единичной.
  /// </summary>
  public static SpaceVector GetProjectionComponentOntoAxis(this in SpaceVector target, in Vector3 axis)
  {
    double scale = target.ToVector3().DotProduct(axis) / axis.DotProduct(axis);
    return new SpaceVector(
      ValueObjectsAccess.Meter.FromMeter(axis.X * scale),
      ValueObjectsAccess.Meter.FromMeter(axis.Y * scale),
      ValueObjectsAccess.Meter.FromMeter(axis.Z * scale));
  }
}
