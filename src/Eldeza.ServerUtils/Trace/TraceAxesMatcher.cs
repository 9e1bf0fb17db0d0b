namespace Eldeza.ServerUtils.Trace;

using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Finds the axis of the trace that meets the connecting element's axis; a result is produced only
/// when the two lines intersect or coincide.
/// </summary>
internal static class TraceAxesMatcher
{
    public static bool TryMatchAxes(
        ConnectionForJointElement victimConnection,
        in ConnectionPointParameters traceConnection,
        TraceAxisKind requestedAxisKind,
        Position3D requestedAxisPosition,
        out MatchedTraceAxes axes)
    {
        Guard.ThrowIf.Argument.IsNull(victimConnection);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceConnection.IsInitialized);

        // Cleared first so every false return leaves axes as default.
        axes = default;

        if (!TryResolveMatchedAxisKind(
                victimConnection,
                traceConnection,
                requestedAxisKind,
                requestedAxisPosition,
                out var matchedAxisKind,
                out var traceAxisPosition))
        {
            return false;
        }

        // The victim's position comes from the matched kind, which may differ from the requested
        // one after the by-structure resolution.
        var victimAxis = new TraceAxisLine(
            Position: victimConnection.GetTraceAxisPosition(matchedAxisKind),
            Direction: victimConnection.ConnectionPoint.Direction);

        var traceAxis = new TraceAxisLine(
            Position: traceAxisPosition,
            Direction: traceConnection.Direction);

        // Parallel lines that are apart, or skew lines, are rejected here even when the axis kind
        // resolved.
        if (!LineIntersectionHelper.AreLinesIntersectOrCoincide(
                first: victimAxis.Position,
                firstDirection: victimAxis.Direction,
                second: traceAxis.Position,
                secondDirection: traceAxis.Direction))
        {
            return false;
        }

        axes = new MatchedTraceAxes(matchedAxisKind, TraceAxis: traceAxis, VictimAxis: victimAxis);

        return true;
    }

    private static bool TryResolveMatchedAxisKind(
        ConnectionForJointElement victimConnection,
        in ConnectionPointParameters traceConnection,
        TraceAxisKind requestedAxisKind,
        Position3D requestedAxisPosition,
        out TraceAxisKind matchedAxisKind,
        out Position3D traceAxisPosition)
    {
        // Any kind other than ByStructureAxis is taken as given, with the caller's position and no
        // geometric search.
        if (requestedAxisKind != TraceAxisKind.ByStructureAxis)
        {
            matchedAxisKind = requestedAxisKind;
            traceAxisPosition = requestedAxisPosition;

            return true;
        }

        var victimConnectionPoint = victimConnection.ConnectionPoint;
        // For ByStructureAxis the trace point is turned about Y to reverse its Z direction, and the
        // intersected axis and its position are then searched on the copies passed by ref.
        var traceConnectionPoint = traceConnection.RevertZDirectionAroundY();

        return TraceAxisKindHelper.TryGetIntersectedAxisKind(
            ref victimConnectionPoint,
            ref traceConnectionPoint,
            out matchedAxisKind,
            out traceAxisPosition);
    }
}
