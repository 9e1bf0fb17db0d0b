using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Room;

public readonly struct ClosedOrEmptyPolyline
{
  private readonly ConstantList<Position3D> _points;

  public ClosedOrEmptyPolyline(ConstantList<Position3D> points)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));
    // An empty list is accepted. Any non-empty list must satisfy the closed-polyline rules: at
    // least 4 points, with the last equal to the first.
    if (points.Count != 0)
    {
      ClosedPolyline.ThrowIfNotClosed(points);
    }
    _points = points;
  }

  public ConstantList<Position3D> Points => _points;

  /// <summary>
  /// The same points as a closed polyline; an empty polyline has no closed form and fails its closure check.
  /// </summary>
  public ClosedPolyline AsClosed() => new ClosedPolyline(_points);

  public static readonly ClosedOrEmptyPolyline Empty = new ClosedOrEmptyPolyline(ConstantList<Position3D>.Empty);
}
