using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

[Responsibility("Обеспечение удобного API для работы с матрицами преобразований")]
public static partial class TransformationMatrixStructExtensions
{
  /// <summary>
  /// Матрица поворота, которая способствует тому, чтобы Z становился <paramref name="alignedNormal"/>
  /// </summary>
  public static TransformationMatrixStruct GetNormalAlignedTransformation(this TransformationMatrixStruct transformation,
    Vector3 alignedNormal)
  {
    // The translation is set aside and the rotation is computed without it, then the translation
    // is put back. Only the orientation changes and the origin stays where it was.
    Position3D originalTranslation = transformation.Translation;
    TransformationMatrixStruct focusedRotation = GetNormalAlignedRotation(transformation.WithoutTranslation(), alignedNormal);
    TransformationMatrixStruct resultTransformation = focusedRotation.WithTranslation(originalTranslation);

    return resultTransformation;
  }

  /// <summary>
  /// Матрица для поворота к нормали из начала координат.
  /// </summary>
  /// <param name="originalNormal">Нормаль до поворота</param>
  /// <param name="rotatedNormal">Нормаль, к которой нужно повернуться</param>
  private static TransformationMatrixStruct GetNormalRotation(Vector3 originalNormal, Vector3 rotatedNormal)
  {
    // For parallel or opposite normals the cross product is zero. NormalizeIfNotZero then leaves
    // the axis as the zero vector.
    Vector3 axisVector = originalNormal.CrossProduct(rotatedNormal).NormalizeIfNotZero();

    // поворот против часовой стрелки относительно осей -> положительный угол,
    // поворот по часовой стрелке относительно осей -> отрицательный угол    
    Angle rotationAngle = originalNormal.AngleTo(rotatedNormal, axisVector);

    // The angle from AngleTo is passed negated to RotateCoordinateSystem. Flipping this sign
    // reverses the direction of the turn.
    TransformationMatrixStruct rotationMatrix = TransformationMatrixStruct.Identity.RotateCoordinateSystem(axisVector, -rotationAngle);
    return rotationMatrix;
  }

  /// <summary>
  /// Матрица, переворачивающая нормаль из <paramref name="perpendicularToNormal"/>
  /// в противоположную сторону - а именно <paramref name="perpendicularToNormal"/>.
  /// <see cref="Angle.Pi"/> - это сострящий угол
  /// </summary>
  private static TransformationMatrixStruct GetNormalReversingRotation(Vector3 perpendicularToNormal)
  {
    // A half-turn about an axis perpendicular to the normal maps the normal onto its opposite.
    // This holds only if the axis really is perpendicular.
    return TransformationMatrixStruct.Identity.RotateCoordinateSystem(perpendicularToNormal, Angle.Pi);
  }
}
