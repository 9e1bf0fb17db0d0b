using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Geometry;

/// <summary>
/// Обеспечение удобного API для работы с SpaceVector
/// </summary>
public static partial class SpaceVectorExtensions
{
  /// <summary>
  /// Нормальная составляющая к поверхности.
  /// <para/>
  /// Вычисляется по формуле:
  /// <code>
  ///   vecN = projN / |vecN| * n
  /// </code>
  /// Где<br/>
  /// <paramref name="planeNormal"/> - нормаль к поверхности.
  /// <param name="target"/> - монитор напряжений.<br/>
  /// </summary>
  /// <returns>Перпендикулярная составляющая <paramref name="target"/></returns>
  public static SpaceVector GetPerpendicularComponentOntoPlane(this in SpaceVector target, in Vector3 planeNormal)
  {
    // The part perpendicular to the plane is the projection onto the normal axis. The result
    // therefore lies along planeNormal.
    return target.GetProjectionComponentOntoAxis(planeNormal);
  }

  /// <summary>
  /// Преобразование пространственного вектора SpaceVector в Vector3,
  /// с использованием ValueObjectsAccess.Meter.ValueInMeter
  /// </summary>
  public static Vector3 ToVector3(this in SpaceVector spaceVector)
  {
    // Units are dropped and every component is expressed in meters.
    return new Vector3(
      ValueObjectsAccess.Meter.ValueInMeter(spaceVector.X),
      ValueObjectsAccess.Meter.ValueInMeter(spaceVector.Y),
      ValueObjectsAccess.Meter.ValueInMeter(spaceVector.Z)
    );
  }
}
