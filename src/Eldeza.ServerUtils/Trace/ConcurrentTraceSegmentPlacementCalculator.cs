/*
 * Turns a requested trace axis and an optional start connection into the segment's final
 * placement. When a joint element is present, the start point and start center position are
 * shifted for it. A roll about the trace center axis is computed so the segment's connection point
 * lines up with the victim connection. A segment that fits entirely inside a joint element's
 * offset counts as absorbed and gives success with no placement. The roll falls back to zero when
 * rotation is disallowed, there is no victim connection, or the axes cannot be matched;
 * GetEndpointRoll reuses the same roll logic at the axis end.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentTraceSegmentPlacementCalculator : IConcurrentTraceSegmentPlacementCalculator
{
    /// <summary>
    /// Returns false only when the adjusted axis has no length; true with a null placement means
    /// the joint element absorbed the segment.
    /// </summary>
    public bool TryCalculatePlacement(
        TraceGeometry productGeometry,
        TraceAxisPlacement traceAxis,
        TraceSegmentConnection? startConnection,
        out TraceSegmentPlacement? placement
    )
    {
        Guard.ThrowIf.Argument.IsNull(productGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));

        placement = null;
        // Both values are null without a start connection; a direct connection gives a victim but
        // no joint element.
        var startFixedElement = startConnection?.JointElementPlacement;
        var startVictimConnection = startConnection?.VictimConnection;
        var fittedGeometry = productGeometry.FitToAxis(traceAxis);
        if (IsSegmentAbsorbedByJointElement(fittedGeometry, traceAxis.Start, startFixedElement))
        {
            return true;
        }

        // The with-expression keeps every other field of the request, including Kind, End and
        // CanRotateTrace, and replaces only the start point and start center position.
        var traceAxisPlacement = traceAxis
            with
            {
                Start = GetAxisPoint(traceAxis.Start, startFixedElement),
                StartTraceCenterPosition = GetStartTraceCenterPosition(
                    startFixedElement,
                    traceAxis.StartTraceCenterPosition
                ),
            };
        // Length is checked on the shifted axis, since that is the axis placed.
        if (!traceAxisPlacement.HasLength)
        {
            return false;
        }

        // The roll uses the original requested start, not the shifted one, to find the segment's
        // nearest connection point.
        var roll = GetRoll(fittedGeometry, traceAxis.Start, traceAxis.Kind, startFixedElement, startVictimConnection,
            traceAxis.CanRotateTrace);

        placement = new TraceSegmentPlacement(traceAxisPlacement, roll);

        return true;
    }

    /// <summary>
    /// Unlike the start roll, this ignores CanRotateTrace, rejects a null victim connection, and
    /// takes the roll at traceAxis.End.
    /// </summary>
    public TraceCenterAxisRoll GetEndpointRoll(
        TraceGeometry traceGeometry,
        TraceAxisPlacement traceAxis,
        JointElementPlacement? jointElement,
        ConnectionForJointElement? victimConnection
    )
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsNull(victimConnection);

        return GetRollAtEnd(traceGeometry, traceAxis.End, traceAxis.Kind, jointElement, victimConnection);
    }

    /// <summary>
    /// Fails, leaving a zero roll, when TraceAxesMatcher cannot match the victim connection to the
    /// segment's connection point nearest the axis position.
    /// </summary>
    private static bool TryCalculateRoll(
        TraceGeometry traceGeometry, Position3D traceAxisPosition, TraceAxisKind traceAxisKind,
        JointElementPlacement? jointElement, ConnectionForJointElement victimConnection,
        out TraceCenterAxisRoll roll
    )
    {
        roll = TraceCenterAxisRoll.Zero;
        var connectionPoint = traceGeometry.GetNearestConnectionPoint(traceAxisPosition);
        if (!TraceAxesMatcher.TryMatchAxes(victimConnection, in connectionPoint,
                traceAxisKind, traceAxisPosition, out var matchedAxesDirection))
        {
            return false;
        }

        // With a joint element, the connection point is moved by OffsetForTrace, so the roll is
        // measured where the segment meets the joint element rather than the victim.
        var axisPosition = jointElement is null
            ? connectionPoint
            : connectionPoint.ChangeTranslation(connectionPoint.Position + jointElement.Value.OffsetForTrace);
        // The reference comes from the joint element's To connection when there is one, otherwise
        // from the victim's own connection point, and it passes through RevertZDirectionAroundY
        // before use.
        var offsetFromJointElement = jointElement is null ? victimConnection.ConnectionPoint : jointElement.Value.JointElement.To;
        var traceDirection = offsetFromJointElement.RevertZDirectionAroundY();
        var traceAxisDirection = traceGeometry.GetCenterAxisDirection();
        roll = TraceSegmentRollCalculator.CalculateRoll(in traceDirection, in axisPosition,
            in traceAxisDirection, matchedAxesDirection.MatchedAxisKind, matchedAxesDirection.TraceAxis.Position);

        return true;
    }

    /// <summary>
    /// Absorbed means OffsetForTrace points back along the nearest connection direction and is at
    /// least as long as the whole trace, within Distance.Epsilon. For example, an offset of length
    /// 300 with a trace of 250 gives true, while 300 with 310 gives false. A missing joint element
    /// or a zero offset never absorbs.
    /// </summary>
    private static bool IsSegmentAbsorbedByJointElement(
        TraceGeometry traceGeometry, Position3D userPoint, JointElementPlacement? jointElement)
    {
        if (jointElement is null)
        {
            return false;
        }

        var offset = jointElement.Value.OffsetForTrace;
        if (offset.IsZero())
        {
            return false;
        }

        var nearestConnectionPoint = traceGeometry.GetNearestConnectionPoint(userPoint);

        var traceDirection = offset.Normalize();
        var axisDirection = nearestConnectionPoint.Direction;
        var reverseAxisDirection = -axisDirection;
        // Only an offset codirectional with the reversed connection direction is compared by
        // length; any other direction returns false.
        if (traceDirection.IsCodirectional(reverseAxisDirection))
        {
            var length = traceGeometry.GetTraceLength();
            return length.LessThanOrEqual(offset.Length(), Distance.Epsilon);
        }

        return false;
    }

    private static TraceCenterAxisRoll GetRoll(
        TraceGeometry traceGeometry, Position3D startPoint, TraceAxisKind traceAxisKind,
        JointElementPlacement? startJointElement, ConnectionForJointElement? startVictimConnection,
        bool canRotateTrace)
    {
        if (!canRotateTrace)
        {
            return TraceCenterAxisRoll.Zero;
        }

        return GetRollAtEnd(traceGeometry, startPoint, traceAxisKind, startJointElement, startVictimConnection);
    }

    private static TraceCenterAxisRoll GetRollAtEnd(
        TraceGeometry traceGeometry, Position3D userPoint, TraceAxisKind traceAxisKind,
        JointElementPlacement? jointElement, ConnectionForJointElement? victimConnection)
    {
        // A null victim gives zero roll; only the start path can reach this, since GetEndpointRoll
        // rejects null.
        if (victimConnection is null)
        {
            return TraceCenterAxisRoll.Zero;
        }

        if (!TryCalculateRoll(
                traceGeometry, userPoint, traceAxisKind, jointElement, victimConnection, out var roll))
        {
            return TraceCenterAxisRoll.Zero;
        }

        return roll;
    }

    /// <summary>
    /// With a joint element, the start center moves to its To position and the requested value is
    /// ignored; without one, the request passes through unchanged, even if it is null.
    /// </summary>
    private static Position3D? GetStartTraceCenterPosition(
        JointElementPlacement? startJointElement,
        Position3D? requestedStartTraceCenterPosition)
    {
        if (startJointElement is null)
        {
            return requestedStartTraceCenterPosition;
        }

        return startJointElement.Value.JointElement.To.Position;
    }
}
