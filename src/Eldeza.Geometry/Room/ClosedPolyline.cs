using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Room;

/// <summary>
/// Замкнутый полигон. Его последняя точка равна его первой.
/// </summary>
public readonly struct ClosedPolyline
{
  /// <summary>
  /// Минимальное количество точек в полигоне, который можно замкнуть.
  /// Например, треугольник ABC имеет 3 точки: ABC.
  /// </summary>
  public const int ClosablePolylineMinPoints = 3;

  /// <summary>
  /// Минимальное количество точек в замкнутом полигоне.
  /// Например, треугольник ABC, замкнутый на A, имеет 4 точки: ABCA.
  /// </summary>
  public const int ClosedPolylineMinPoints = ClosablePolylineMinPoints + 1;

  /// <summary>
  /// Every instance built here has been validated, so Points always has at least 4 points with
  /// matching ends.
  /// </summary>
  internal ClosedPolyline(ConstantList<Position3D> points)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));
    ThrowIfNotClosed(points);
    Points = points;
  }

  /// <summary>
  /// Точки полигона в порядке обхода
  /// </summary>
  public ConstantList<Position3D> Points { get; }

  /// <summary>
  /// Кол-во точек в полигоне
  /// </summary>
  public int Size => Points.Count;

  /// <summary>
  /// Доступ к точкам Points по операции [], как положено для типов-коллекций
  /// </summary>
  public Position3D this[int index] => Points[index];

  /// <summary>
  /// Always succeeds, because a ClosedPolyline already passed the same closure check.
  /// </summary>
  public static implicit operator ClosedOrEmptyPolyline(ClosedPolyline closed)
  {
    return new ClosedOrEmptyPolyline(closed.Points);
  }

  public static void ThrowIfNotClosed(ReadOnlyList<Position3D> polyline)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(polyline.IsValid, nameof(polyline));
    // The count is checked before indexing, so empty or short lists fail here and never reach
    // polyline[0]. Size includes the closing point, so a triangle ABCA has 4.
    Guard.ThrowIf.Precondition.Failed(polyline.Count >= ClosedPolylineMinPoints, $"Closed polyline must have at least {ClosedPolylineMinPoints} points");
    // The endpoints are compared with Equals and no tolerance, unlike the epsilon comparisons used
    // for positions elsewhere.
    Guard.ThrowIf.Precondition.Failed(polyline[0].Equals(polyline[polyline.Count - 1]), $"The last point must be equals to the first");
  }
}
