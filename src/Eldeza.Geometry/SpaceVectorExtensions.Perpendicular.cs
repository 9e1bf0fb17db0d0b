using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class SpaceVectorExtensions
{
  /// <summary>
  /// Составляющая <paramref name="target"/>, перпендикулярная оси <paramref name="axis"/>:
  /// <code>
  ///   perp = target - proj(target, axis)
  /// </code>
  /// </summary>
  public static SpaceVector GetPerpendicularComponentToAxis(this in SpaceVector target, in Vector3 axis)
  {
    return target - target.GetProjectionComponentOntoAxis(axis);
  }
}
