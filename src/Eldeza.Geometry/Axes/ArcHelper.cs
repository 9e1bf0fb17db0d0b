using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Measures and walks a circular arc given by its begin, middle and end points: the arc runs from the begin point
/// through the middle one to the end point, turning about the normal of the circle
/// <see cref="CircleBy3PointsFinder" /> finds (its X axis points to the begin point).
/// </summary>
public static class ArcHelper
{
    /// <summary>
    /// The length of the arc of <paramref name="circle" /> from <paramref name="begin" /> to <paramref name="end" />,
    /// turning about the circle's normal.
    /// </summary>
    public static Distance ArcLength(Position3D begin, Position3D end, CircleBy3PointsResult circle)
    {
        Guard.ThrowIf.Argument.IsNull(circle);

        // The begin point lies on the circle's X axis, so the end point's turn is the arc's angle.
        var sweep = TurnOf(end, circle.TransformationMatrix);
        return Distance.CreateOrThrow(circle.Radius.Meter * sweep);
    }

    /// <summary>
    /// The frame at <paramref name="angle" /> along the arc from <paramref name="begin" />: its origin on the arc, X along
    /// the arc's direction of travel, Z along the circle's normal.
    /// </summary>
    public static TransformationMatrix PositionOnArc(Position3D begin, Position3D middle, Position3D end,
        CircleBy3PointsResult circle, Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(circle);

        var frame = circle.TransformationMatrix;
        var cos = Angle.Cos(angle);
        var sin = Angle.Sin(angle);
        var x = frame.XAxis();
        var y = frame.YAxis();
        var z = frame.ZAxis();
        var radial = new Vector3(cos * x.X + sin * y.X, cos * x.Y + sin * y.Y, cos * x.Z + sin * y.Z);
        var tangent = new Vector3(cos * y.X - sin * x.X, cos * y.Y - sin * x.Y, cos * y.Z - sin * x.Z);
        var point = Offset(frame.Translation, radial, ValueObjectsAccess.Meter.ValueInMeter(circle.Radius.Meter));
        return new TransformationMatrix(point, tangent, z.CrossProduct(tangent), z);
    }

    /// <summary>
    /// The length along the arc (begin, middle, end) from its begin point to the arc's point nearest
    /// <paramref name="target" />; a target beyond an end gives the nearer end. Three points on one line are walked as
    /// the two straight pieces begin-middle and middle-end.
    /// </summary>
    public static Distance LengthToNearestPointOnArc(Position3D target, Position3D begin, Position3D middle, Position3D end)
    {
        if (!CircleBy3PointsFinder.TryFind(in begin, in middle, in end, out var circle))
        {
            var first = NearestOnSegment(target, begin, middle, out var firstLength);
            var second = NearestOnSegment(target, middle, end, out var secondLength);
            return first.DistanceTo(target).Meter <= second.DistanceTo(target).Meter
                ? firstLength
                : Distance.CreateOrThrow(begin.DistanceTo(middle).Meter + secondLength.Meter);
        }

        var sweep = TurnOf(end, circle.TransformationMatrix);
        var turn = TurnOf(target, circle.TransformationMatrix);
        if (turn > sweep)
        {
            // Past the end: the nearer of the two ends, measured as a turn about the centre.
            turn = turn - sweep <= 2 * Math.PI - turn ? sweep : 0;
        }

        return Distance.CreateOrThrow(circle.Radius.Meter * turn);
    }

    /// <summary>
    /// The point halfway along the arc (begin, middle, end) from its begin point to <paramref name="cutPoint" />, a point
    /// of that arc; for three points on one line, halfway between the begin point and the cut point.
    /// </summary>
    public static Position3D GetSegmentMiddlePoint((Position3D Begin, Position3D Middle, Position3D End) segment,
        Position3D cutPoint)
    {
        var (begin, middle, end) = segment;
        if (!CircleBy3PointsFinder.TryFind(in begin, in middle, in end, out var circle))
        {
            return Offset(begin, Direction(begin, cutPoint), begin.DistanceTo(cutPoint).Meter.ValueInMeter() / 2);
        }

        var halfTurn = new Angle(TurnOf(cutPoint, circle.TransformationMatrix) / 2);
        return PositionOnArc(begin, middle, end, circle, halfTurn).Translation;
    }

    /// <summary>
    /// The turn in radians, 0 to 2π, about the frame's Z axis from its X axis to the point's projection on its XY plane.
    /// </summary>
    private static double TurnOf(Position3D point, TransformationMatrixStruct frame)
    {
        var toPoint = Direction(frame.Translation, point);
        var turn = Math.Atan2(toPoint.DotProduct(frame.YAxis()), toPoint.DotProduct(frame.XAxis()));
        return turn < 0 ? turn + 2 * Math.PI : turn;
    }

    /// <summary>
    /// The point of the segment nearest <paramref name="target" />, with its length from the segment's start.
    /// </summary>
    private static Position3D NearestOnSegment(Position3D target, Position3D start, Position3D finish, out Distance length)
    {
        var segmentLength = start.DistanceTo(finish);
        var parameter = segmentLength.Meter.Equals(Meter.Zero, Meter.Epsilon)
            ? 0
            : Math.Clamp(target.GetProjectionParameterAtLine(start, finish), 0, 1);
        length = Distance.CreateOrThrow(segmentLength.Meter * parameter);
        return Offset(start, Direction(start, finish), length.Meter.ValueInMeter());
    }

    /// <summary>
    /// The vector from one point to another, in meters.
    /// </summary>
    internal static Vector3 Direction(Position3D from, Position3D to) =>
        new(ValueObjectsAccess.Meter.ValueInMeter(to.X) - ValueObjectsAccess.Meter.ValueInMeter(from.X),
            ValueObjectsAccess.Meter.ValueInMeter(to.Y) - ValueObjectsAccess.Meter.ValueInMeter(from.Y),
            ValueObjectsAccess.Meter.ValueInMeter(to.Z) - ValueObjectsAccess.Meter.ValueInMeter(from.Z));

    /// <summary>
    /// The point <paramref name="meters" /> from <paramref name="origin" /> along the unit vector
    /// <paramref name="direction" /> (a zero vector stays at the origin).
    /// </summary>
    internal static Position3D Offset(Position3D origin, Vector3 direction, double meters)
    {
        var unit = direction.NormalizeIfNotZero();
        return new Position3D(
            ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(origin.X) + unit.X * meters),
            ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(origin.Y) + unit.Y * meters),
            ValueObjectsAccess.Meter.FromMeter(ValueObjectsAccess.Meter.ValueInMeter(origin.Z) + unit.Z * meters));
    }
}
