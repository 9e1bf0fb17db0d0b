using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Предоставляет метод для выравнивания соединительного элемента в заданную плоскость относительно заданных
/// векторов направления выравнивания ограничений соединительного элемента.
/// </summary>
public static class JointElementAligner
{
  /// <summary>
  /// Выравнивает переданный соединительный элемент относительно двух заданных векторов направления, которые
  /// определяют его плоскость. Например, для соединительного элемента с углом 120° (ограничения To и From
  /// выравнены по M15 оси), выровненного относительно нижнего квадранта глобальной декартовой системы
  /// координат (вектора направления идут по X и Y осям глобальной системы координат, а их смешанное
  /// произведение больше нуля), операция выравнивания приведет к повороту соединительного элемента на
  /// конечный угол 135°, так как смешанное произведение обоих векторов по-прежнему больше нуля,
  /// однако, при этом, ограничения выровняются в новую плоскость таким образом, что определяемый ограничениями
  /// To и From вектор относительно векторов направлений ограничений будет совпадать по значению углов x и y
  /// (угол z находится через вычитание 180° и суммы x и y): x = xl + (xr - xl) / 2, где xl — угол
  /// между ограничениями To и соотносимым им вектором первого параметра, xr — угол между ограничениями From
  /// и соотносимым им вектором второго параметра.
  /// </summary>
  /// <param name="jointElement">Выравниваемый соединительный элемент.</param>
  /// <param name="requiredToSideDirection">Вектор, соотносимый с ограничением To, определяющий его положение
  /// в плоскости по отношению к вектору смещения.</param>
  /// <param name="requiredFromSideDirection">Вектор, соотносимый с ограничением From, определяющий его
  /// положение в плоскости по отношению к вектору смещения.</param>
  public static JointElement Align(
    in JointElement jointElement,
    in Vector3 requiredToSideDirection,
    in Vector3 requiredFromSideDirection)
  {
    // Throws unless the angle between the two required directions equals the element's angle
    // within Angle.Epsilon.
    ThrowIfInvalidRequiredAngle(jointElement, requiredToSideDirection, requiredFromSideDirection);

    var m1 = GetPlaneBasis(jointElement.To.Direction, jointElement.From.Direction);
    // m2 = target basis × m1⁻¹ carries the element's To/From plane onto the required one, sending
    // the To direction to requiredToSideDirection. Both bases sit at the origin, so positions
    // rotate about the global origin, not about the element.
    var m2 = GetPlaneBasis(requiredToSideDirection, requiredFromSideDirection) * m1.Inverse();

    return jointElement.Transform(m2);
  }

  private static TransformationMatrix GetPlaneBasis(
    in Vector3 zAxisDirection,
    in Vector3 planeGuide)
  {
    var zAxis = zAxisDirection.Normalize();
    // x is normal to the plane of z and the guide, and y = z × x lies in that plane. For example,
    // z = (0,0,1) and guide = (1,0,0) give x = (0,-1,0) and y = (1,0,0). A guide parallel to z
    // leaves the plane undefined, so a non-parallel axis is used instead.
    var xAxis = !planeGuide.IsParallel(zAxis)
      ? planeGuide.CrossProduct(zAxis)
      : zAxis.CrossProduct(GetVectorNotParallelTo(zAxis));
    xAxis = xAxis.Normalize();
    var originAxisPosition = Position3D.Zero;

    var yAxis = zAxis.CrossProduct(xAxis);

    return new TransformationMatrix(originAxisPosition, xAxis, yAxis, zAxis);
  }

  /// <summary>
  /// Returns Z unless the vector is parallel to it, then X.
  /// </summary>
  private static Vector3 GetVectorNotParallelTo(in Vector3 vector) =>
    !vector.IsParallel(Vector3.ZAxis) ? Vector3.ZAxis : Vector3.XAxis;

  private static void ThrowIfInvalidRequiredAngle(
    in JointElement jointElement,
    in Vector3 requiredToSideDirection,
    in Vector3 requiredFromSideDirection)
  {
    var requiredAngle = requiredToSideDirection.AngleTo(requiredFromSideDirection);

    var isValid = jointElement.Angle.Equals(requiredAngle, Angle.Epsilon);

    Guard.ThrowIf.Precondition.Failed(
      isValid,
      $"Unable to align joint element with angle {jointElement.Angle} between directions with angle {requiredAngle}");
  }
}
