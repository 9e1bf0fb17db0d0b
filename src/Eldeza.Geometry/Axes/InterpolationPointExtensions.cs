/*
 * Groups a point sequence into overlapping (Left, Current, Right) triples, flattens triples back
 * into points, and reduces a triple with coinciding points to a line.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;
public static class InterpolationPointExtensions
{
  public static IEnumerable<(Position3D Left, Position3D Current, Position3D Right)> GetArcSegments(this IEnumerable<Position3D> source)
  {
    Guard.ThrowIf.Argument.IsNull(source);

    using var enumerator = source.GetEnumerator();

    if (!enumerator.MoveNext())
      yield break;

    var left = enumerator.Current;

    while (enumerator.MoveNext())
    {
      var current = enumerator.Current;
      // With an even count the last triple repeats its end, e.g. four points give (p2, p3, p3);
      // one point gives nothing.
      var right = enumerator.MoveNext()
        ? enumerator.Current
        : current;

      yield return (left, current, right);

      // Consecutive segments share an endpoint: five points give (p0, p1, p2) and (p2, p3, p4).
      left = right;
    }
  }

  internal static IEnumerable<Position3D> GetAnchorPoints(
    this IEnumerable<(Position3D Left, Position3D Current, Position3D Right)> source)
  {
    Guard.ThrowIf.Argument.IsNull(source);

    return source.SelectMany(DeconstructTuple);

    static IEnumerable<Position3D> DeconstructTuple(
      (Position3D Left, Position3D Current, Position3D Right) segment,
      int i)
    {
      // Later segments skip Left because it equals the previous Right, so five points flatten back
      // to exactly five.
      if (i == 0)
        yield return segment.Left;

      yield return segment.Current;
      yield return segment.Right;
    }
  }

  internal static bool TryOmitPointToLine(
    this (Position3D Left, Position3D Current, Position3D Right) segment,
    out (Position3D Left, Position3D Right) line)
  {
    // Checks run in order within Meter.Epsilon; when Left matches Right, the line runs from
    // Current to Right.
    if (segment.Left.Equals(segment.Current, Meter.Epsilon))
    {
      line = (segment.Left, segment.Right);
      return true;
    }
    else if (segment.Left.Equals(segment.Right, Meter.Epsilon))
    {
      line = (segment.Current, segment.Right);
      return true;
    }
    else if (segment.Current.Equals(segment.Right, Meter.Epsilon))
    {
      line = (segment.Left, segment.Right);
      return true;
    }

    line = default;
    return false;
  }
}
