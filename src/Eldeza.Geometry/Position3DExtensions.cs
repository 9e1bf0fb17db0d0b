using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Geometry;

[Responsibility("""
  Обеспечение удобного API для работы с Position3D
  """)]
public static class Position3DExtensions
{
  /// <summary>
  /// The plane is read from the matrix: its translation is a point on the plane and its Z axis is
  /// the normal. The point counts as on the plane when its distance is within Meter.Epsilon of
  /// zero. A null plane throws.
  /// </summary>
  public static bool IsOnPlane(this Position3D target, TransformationMatrix plane)
  {
    Guard.ThrowIf.Argument.IsNull(plane);
    Position3D pointOnPlane = plane.Translation;
    Vector3 normal = plane.ZAxis;
    return PlaneGeometryHelper.GetDistanceFromPointToPlane(pointOnPlane, normal, target)
      .Equals(Meter.Zero, Meter.Epsilon);
  }

  /// <summary>
  /// Расчёт ближайшей точки, лежащей на прямой, которая проходит через точку <paramref name="pointOnLine"/>
  /// сонаправленно с <paramref name="direction"/>, для заданной внешней точки <paramref name="target"/>.
  /// </summary>
  public static Position3D NearestPointAtLine(this in Position3D target,
    in Position3D pointOnLine, in Vector3 direction)
  {
    // The direction does not need to be a unit vector. A zero direction throws from the projection
    // step.
    return NearestPointAtLine(
      target: target, 
      pointOnLine: pointOnLine,
      lineDirectionX: direction.X,
      lineDirectionY: direction.Y,
      lineDirectionZ: direction.Z
    );
  }

  /// <returns>
  /// dimensionless х если точка пересечения с прямой, проходящей через <paramref name="firstLinePoint"/> в направлении <paramref name="secondLinePoint"/>, равна:<br/>
  /// <code>
  ///   v = secondLinePoint - firstLinePoint
  ///   result = firstLinePoint + v * х
  /// </code>
  /// </returns>
  public static double GetProjectionParameterAtLine(this in Position3D target,
    in Position3D firstLinePoint, in Position3D secondLinePoint)
  {
    // The direction is second minus first in raw meters and is not normalized. So parameter 0 is
    // firstLinePoint, 1 is secondLinePoint, and values outside 0..1 lie beyond the segment.
    double lineDirectionX = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.X) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.X);
    double lineDirectionY = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Y) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Y);
    double lineDirectionZ = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Z) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Z);
    return GetProjectionParameterAtLine(target, firstLinePoint,
      lineDirectionX, lineDirectionY, lineDirectionZ);
  }

  /// <summary>
  /// Расчёт ближайшей точки, лежащей на прямой, которая проходит через точки <paramref name="firstLinePoint"/> и
  /// <paramref name="secondLinePoint"/>, для заданной внешней точки <paramref name="target"/>.
  /// </summary>
  public static Position3D NearestPointAtLine(this in Position3D target,
    in Position3D firstLinePoint, in Position3D secondLinePoint)
  {
    double lineDirectionX = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.X) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.X);
    double lineDirectionY = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Y) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Y);
    double lineDirectionZ = ValueObjectsAccess.Meter.ValueInMeter(secondLinePoint.Z) - ValueObjectsAccess.Meter.ValueInMeter(firstLinePoint.Z);

    return NearestPointAtLine(target: target, pointOnLine: firstLinePoint,
      lineDirectionX: lineDirectionX, lineDirectionY: lineDirectionY, lineDirectionZ: lineDirectionZ);
  }

  /// <returns>
  /// dimensionless х если точка пересечения с прямой, проходящей через <br/>
  /// <paramref name="pointOnLine"/> в направлении <paramref name="lineDirection"/> и равна: <br/>
  /// <code>
  ///   v = lineDirection
  ///   result = pointOnLine + v * х
  /// </code>
  /// </returns>
  private static double GetProjectionParameterAtLine(in Position3D target, in Position3D pointOnLine,
    double lineDirectionX, double lineDirectionY, double lineDirectionZ)
  {
    // Формулы используются из https://en.wikipedia.org/wiki/Vector_projection
    double squaredLength = lineDirectionX * lineDirectionX + lineDirectionY * lineDirectionY +
                           lineDirectionZ * lineDirectionZ;

    // A zero-length direction throws instead of dividing by zero; this includes two coincident
    // line points. The tolerance is in square meters because squaredLength is a squared length.
    if (squaredLength.IsZero(EpsilonInSquareMeters))
    {
      throw new ArgumentException("Line is zero size.");
    }

    double projectionOfTargetToXAxis = ValueObjectsAccess.Meter.ValueInMeter(target.X) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.X);
    double projectionOfTargetToYAxis = ValueObjectsAccess.Meter.ValueInMeter(target.Y) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Y);
    double projectionOfTargetToZAxis = ValueObjectsAccess.Meter.ValueInMeter(target.Z) - ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Z);

    // The parameter is d·(target−p)/|d|². Example: p=(0,0,0), d=(2,0,0), target=(1,5,0) gives 2/4
    // = 0.5.
    double projection = (
      lineDirectionX * projectionOfTargetToXAxis +
      lineDirectionY * projectionOfTargetToYAxis +
      lineDirectionZ * projectionOfTargetToZAxis
    ) / squaredLength;

    return projection;
  }

  /// <summary>
  /// Расчёт ближайшей точки, лежащей на прямой, которая проходит через точку <paramref name="pointOnLine"/>
  /// сонаправленно с вектором со следующими координатами:
  /// <param name="lineDirectionX"/>, <param name="lineDirectionY"/>, <param name="lineDirectionZ"/>,
  /// для заданной внешней точки <paramref name="target"/>.
  /// </summary>
  private static Position3D NearestPointAtLine(in Position3D target,
    in Position3D pointOnLine, double lineDirectionX, double lineDirectionY, double lineDirectionZ)
  {
    double projection = GetProjectionParameterAtLine(target, pointOnLine, lineDirectionX, lineDirectionY, lineDirectionZ);

    // The unnormalized direction is scaled by the parameter itself. In the example, 0 + 2·0.5
    // gives the nearest point (1,0,0).
    double nearestX = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.X) + lineDirectionX * projection;
    double nearestY = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Y) + lineDirectionY * projection;
    double nearestZ = ValueObjectsAccess.Meter.ValueInMeter(pointOnLine.Z) + lineDirectionZ * projection;

    return new Position3D(
      ValueObjectsAccess.Meter.FromMeter(nearestX),
      ValueObjectsAccess.Meter.FromMeter(nearestY),
      ValueObjectsAccess.Meter.FromMeter(nearestZ)
    );
  }

  /// <summary>
  /// Проекция точки <paramref name="target"/> на прямую, проходящую через <paramref name="firstLinePoint"/> и
  /// <paramref name="secondLinePoint"/>, равна или попадает в отрезок, ограниченный ими обоими
  /// </summary>
  public static bool IsOnSegmentLine(this in Position3D target,
    in Position3D firstLinePoint, in Position3D secondLinePoint)
  {
    // The point must first lie on the infinite line within Meter.Epsilon, and then within the
    // bounds of the two points. Coincident endpoints throw here rather than returning false.
    Position3D nearestPoint = NearestPointAtLine(target, firstLinePoint, secondLinePoint);
    return nearestPoint.Equals(target, Meter.Epsilon)
           && target.InInterval(firstLinePoint, secondLinePoint);
  }

  /// <summary>
  /// "Схлопывание" <paramref name="target"/> вдоль оси <paramref name="coordinateAxisKind"/> в точку с фиксированным <paramref name="fixedCoordinateAxisValue"/>
  /// </summary>
  /// <param name="coordinateAxisKind">Ось, вдоль которой ,происходит "схлопывание"</param>
  /// <param name="fixedCoordinateAxisValue">На фиксированное значение</param>
  public static Position3D GetProjection(this in Position3D target, CoordinateAxisKind coordinateAxisKind, Meter fixedCoordinateAxisValue)
  {
    // Only the chosen coordinate is replaced; the other two are copied unchanged. An undefined
    // axis value throws.
    switch (coordinateAxisKind)
    {
      case CoordinateAxisKind.X: return new Position3D(fixedCoordinateAxisValue, target.Y, target.Z);
      case CoordinateAxisKind.Y: return new Position3D(target.X, fixedCoordinateAxisValue, target.Z);
      case CoordinateAxisKind.Z: return new Position3D(target.X, target.Y, fixedCoordinateAxisValue);
      default: throw new ArgumentOutOfRangeException(nameof(coordinateAxisKind), coordinateAxisKind, null);
    }
  }

  /// <summary>
  /// Возвращает значение координаты по оси <paramref name="coordinateAxisKind"/>
  /// </summary>
  public static Meter GetCoordinateValue(this in Position3D target, CoordinateAxisKind coordinateAxisKind)
  {
    switch (coordinateAxisKind)
    {
      case CoordinateAxisKind.X: return target.X;
      case CoordinateAxisKind.Y: return target.Y;
      case CoordinateAxisKind.Z: return target.Z;
      default: throw new ArgumentOutOfRangeException(nameof(coordinateAxisKind), coordinateAxisKind, null);
    }
  }

  /// <summary>
  /// Holds SquareMeter.Epsilon as a raw double so it can be compared with squaredLength, which is
  /// computed in m².
  /// </summary>
  private static readonly double EpsilonInSquareMeters =
    ValueObjectsAccess.SquareMeter.ValueInSquareMeter(SquareMeter.Epsilon);
}
