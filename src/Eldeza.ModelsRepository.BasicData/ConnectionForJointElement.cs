/*
 * Describes how a joint element attaches to a trace. It holds the trace ID, the connection point,
 * distances from that point to the trace's start and end, an optional structure-axis position, and
 * a second point used to locate the trace axis. The short constructor uses the same point for
 * both, zero distances and a fixed connection. The methods decide whether a joint element fits,
 * how far it may be offset, and where the trace axis lies. Realigning returns a new instance and
 * leaves this one unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData;

using static ConnectionPointParametersExtensions;

/// <summary>
///     Represents connection point used to connect joint element with trace.
/// </summary>
public sealed class ConnectionForJointElement
{
    /// <summary>
    /// Read by GetTraceAxisPosition, AreConnectionsCodirectional and the realignment; only the
    /// realignment replaces it, and only in the copy it returns.
    /// </summary>
    private readonly ConnectionPointParameters _connectionPointToFindTraceAxis;

    public ConnectionForJointElement(ProductInstanceId traceId, in ConnectionPointParameters connectionPoint) : this(
        traceId, connectionPoint, connectionPoint, Distance.Zero, Distance.Zero, null, false)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, "connectionPoint");
    }

    public ConnectionForJointElement(ProductInstanceId traceId, in ConnectionPointParameters connectionPoint,
        in ConnectionPointParameters connectionPointToFindTraceAxis, Distance distanceToBeginTrace,
        Distance distanceToEndTrace, Position3D? axisPosition, bool movableConnection)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, "connectionPoint");
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPointToFindTraceAxis.IsInitialized,
            "connectionPointToFindTraceAxis");
        _connectionPointToFindTraceAxis = connectionPointToFindTraceAxis;
        TraceId = traceId;
        ConnectionPoint = connectionPoint;
        DistanceToBeginTrace = distanceToBeginTrace;
        DistanceToEndTrace = distanceToEndTrace;
        AxisPosition = axisPosition;
        MovableConnection = movableConnection;
    }

    public ProductInstanceId TraceId { get; }
    public Position3D? AxisPosition { get; }
    public ConnectionPointParameters ConnectionPoint { get; }
    public Distance DistanceToBeginTrace { get; }
    public Distance DistanceToEndTrace { get; }

    public bool MovableConnection { get; }

    /// <summary>
    /// Free length along the trace, for example 0.3 m + 0.5 m = 0.8 m.
    /// </summary>
    public Distance MovableTraceLength => DistanceToBeginTrace + DistanceToEndTrace;

    /// <summary>
    /// True only for a movable connection with trace left on both sides, each distance nonzero
    /// within epsilon.
    /// </summary>
    public bool IsTransverseIncutPoint()
    {
        if (MovableConnection &&
            !DistanceToBeginTrace.Equals(Distance.Zero, Distance.Epsilon) &&
            !DistanceToEndTrace.Equals(Distance.Zero, Distance.Epsilon))
            return true;
        return false;
    }

    /// <summary>
    /// For a non-incut point, any offset &gt;= 0 fits; a negative one fits while its size is at
    /// most MovableTraceLength (-0.5 with 0.8 fits). For an incut point with begin 0.3, end 0.5,
    /// trunk 0.4, offset 0.2, every check passes: 0.4 &lt; 0.8, 0.2 &lt; 0.4, start room
    /// 0.3-0.2=0.1 and end room 0.5-(0.4-0.2)=0.3. With offset 0.35 the start room is -0.05, so it
    /// fails.
    /// </summary>
    public bool CanHostJointElement(Distance trunkLength, Meter offsetAlongTrace)
    {
        if (!IsTransverseIncutPoint())
        {
            if (offsetAlongTrace.GreaterThanOrEqual(Meter.Zero, Meter.Epsilon))
                return true;
            return Meter.Abs(offsetAlongTrace).LessThanOrEqual(MovableTraceLength.Meter, Meter.Epsilon);
        }

        if (!trunkLength.LessThan(MovableTraceLength))
            return false;
        var offsetAbs = Meter.Abs(offsetAlongTrace);
        var trunkLengthMeter = trunkLength.Meter;
        if (!offsetAbs.LessThan(trunkLengthMeter, Meter.Epsilon))
            return false;
        var distanceToStart = DistanceToBeginTrace.Meter - offsetAbs;
        var distanceToEnd = DistanceToEndTrace.Meter - (trunkLengthMeter - offsetAbs);
        return distanceToStart.GreaterThan(Meter.Zero, Meter.Epsilon) &&
               distanceToEnd.GreaterThan(Meter.Zero, Meter.Epsilon);
    }

    /// <summary>
    /// Prefers the begin distance and uses the end distance only when begin is zero within epsilon:
    /// (0, 0.5) gives 0.5.
    /// </summary>
    public Distance GetMaxPossibleTraceOffsetForInsertingElement()
    {
        if (!DistanceToBeginTrace.Equals(Distance.Zero, Distance.Epsilon))
            return DistanceToBeginTrace;
        return DistanceToEndTrace;
    }

    /// <summary>
    /// ByStructureAxis needs AxisPosition and throws when it is null; every other kind is resolved
    /// from the axis-finding point.
    /// </summary>
    public Position3D GetTraceAxisPosition(TraceAxisKind traceAxisKind)
    {
        if (traceAxisKind == TraceAxisKind.ByStructureAxis)
        {
            Guard.ThrowIf.Field.IsNull(AxisPosition, "AxisPosition");
            return AxisPosition.Value;
        }

        return _connectionPointToFindTraceAxis.GetTraceAxisPosition(traceAxisKind);
    }

    /// <summary>
    /// The Z direction is reversed around Y when both connections have the same codirectional
    /// relation. The result is then aligned to the reference's axis-finding point, and every other
    /// field is copied unchanged.
    /// </summary>
    internal ConnectionForJointElement AlignOrientationOfConnectionToFindTraceAxis(
        ConnectionForJointElement referenceConnection)
    {
        Guard.ThrowIf.Argument.IsNull(referenceConnection, "referenceConnection");
        var orientationForAlignment = _connectionPointToFindTraceAxis;
        var referenceOrientationForAlignment = referenceConnection._connectionPointToFindTraceAxis;
        if (referenceConnection.AreConnectionsCodirectional() == AreConnectionsCodirectional())
            orientationForAlignment = _connectionPointToFindTraceAxis.RevertZDirectionAroundY();
        return new ConnectionForJointElement(TraceId, ConnectionPoint,
            orientationForAlignment.AlignOrientationByOtherConnection(referenceOrientationForAlignment),
            DistanceToBeginTrace, DistanceToEndTrace, AxisPosition, MovableConnection);
    }

    /// <summary>
    /// Compares the direction of the axis-finding point with that of the main connection point.
    /// </summary>
    private bool AreConnectionsCodirectional()
    {
        var direction = _connectionPointToFindTraceAxis.Direction;
        var direction2 = ConnectionPoint.Direction;
        return direction.IsCodirectional(direction2);
    }
}
