/*
 * Builds a coordinate frame from a plane normal: the normalized normal becomes Z, a helper axis
 * not parallel to it yields X and Y by cross products, and WorldToPlane inverts that frame.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

[Responsibility("""
  Обеспечение удобного API для работы с Vector3
  """)]
public static class Vector3Extensions
{
  public static TransformationMatrixStruct PlaneToWorld(in this Vector3 normal)
  {
    return normal.PlaneToWorld(1e-5);
  }

  public static TransformationMatrixStruct PlaneToWorld(in this Vector3 normal, double epsilon)
  {
    // A near-zero normal has no direction, so no frame can be built from it.
    Guard.ThrowIf.Precondition.Failed(!normal.IsZero(epsilon), $"!{nameof(normal)}.IsZero()");

    Vector3 rotatedZ = normal.Normalize(default, epsilon);

    // vector "V" for cross product should not lie parallel to Z axis
    Vector3 vectorToCrossProductWithZAxis = Math.Abs(rotatedZ.X) < epsilon && Math.Abs(rotatedZ.Y) < epsilon
      ? Vector3.YAxis
      : Vector3.ZAxis;

    // The helper axis and Z are generally not perpendicular, so their cross product needs
    // normalizing.
    Vector3 rotatedX = vectorToCrossProductWithZAxis.CrossProduct(rotatedZ).Normalize(default, epsilon);
    // Z and X are orthogonal unit vectors, so Y comes out unit length, and Z × X gives a
    // right-handed frame.
    Vector3 rotatedY = rotatedZ.CrossProduct(rotatedX);

    TransformationMatrixStruct transformation = new(
      Position3D.Zero,
      rotatedX,
      rotatedY,
      rotatedZ
    );
    return transformation;
  }

  public static TransformationMatrixStruct WorldToPlane(in this Vector3 normal)
  {
    // Uses the default 1e-5 tolerance.
    return normal.PlaneToWorld().Inverse();
  }

  /// <summary>
  /// Возвращает нормализованный вектор,
  /// или исходный, если нормализация невозможна
  /// (после которой координаты вектора будут = 0)
  /// </summary>
  public static Vector3 NormalizeIfNotZero(in this Vector3 vector)
  {
    const double epsilon = 1e-5;
    // Vectors within 1e-5 of zero are returned unchanged.
    return vector.IsZero(epsilon)
      ? vector
      : vector.Normalize(default, epsilon);
  }
}
