using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

public static partial class TransformationMatrixStructExtensions
{
  /// <summary>
  /// Поворот <paramref name="rotation"/> (без переноса), после которого его ось Z смотрит вдоль
  /// <paramref name="alignedNormal"/>: сонаправленная ось Z остаётся как есть, противоположная переворачивается
  /// вокруг оси X, иначе ось Z поворачивается к нормали вокруг их общего перпендикуляра.
  /// </summary>
  private static TransformationMatrixStruct GetNormalAlignedRotation(TransformationMatrixStruct rotation, Vector3 alignedNormal)
  {
    Vector3 normal = rotation.ZAxis();
    if (normal.IsCodirectional(alignedNormal))
      return rotation;

    TransformationMatrixStruct turn = normal.IsParallel(alignedNormal)
      ? GetNormalReversingRotation(rotation.XAxis())
      : GetNormalRotation(normal, alignedNormal);

    return (TransformationMatrix)turn * rotation;
  }
}
