/*
 * Immutable geometry of a trace between two connection points, storing their axis positions and a
 * cross-section size. The constructor rejects connection points that were never initialized. It
 * also fills in a missing width or height from the begin connection point. Length and
 * nearest-point queries read the stored points.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class TraceGeometry
{
    public TraceGeometry(
        Position3D beginAxis,
        Position3D endAxis,
        in ConnectionPointParameters beginConnectionPoint,
        in ConnectionPointParameters endConnectionPoint,
        Length? surfaceWidth = null,
        Length? surfaceHeight = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(beginConnectionPoint.IsInitialized);
        Guard.ThrowIf.Argument.IsStructNotInitialized(endConnectionPoint.IsInitialized);
        BeginAxis = beginAxis;
        EndAxis = endAxis;
        BeginConnectionPoint = beginConnectionPoint;
        EndConnectionPoint = endConnectionPoint;
        // Width and height are taken from the begin point only, even when the end point has
        // different values.
        SurfaceWidth = surfaceWidth ?? beginConnectionPoint.Width;
        SurfaceHeight = surfaceHeight ?? beginConnectionPoint.Height;
    }

    public ConnectionPointParameters BeginConnectionPoint { get; }

    public ConnectionPointParameters EndConnectionPoint { get; }

    public Position3D BeginAxis { get; }

    public Position3D EndAxis { get; }

    public Length SurfaceWidth { get; }

    public Length SurfaceHeight { get; }

    /// <summary>
    /// Length is measured between the two connection point positions, not between BeginAxis and
    /// EndAxis.
    /// </summary>
    public Distance GetTraceLength()
    {
        var from = BeginConnectionPoint.Position;
        var to = EndConnectionPoint.Position;
        return from.DistanceTo(to);
    }

    /// <summary>
    /// Distances are taken to the axis points, but the matching connection point is returned. When
    /// both distances are equal, the end point wins because begin is not strictly less than end.
    /// </summary>
    public ConnectionPointParameters GetNearestConnectionPoint(Position3D targetPosition)
    {
        var begin = BeginAxis.DistanceTo(targetPosition);
        var end = EndAxis.DistanceTo(targetPosition);
        return !begin.LessThan(end)
            ? EndConnectionPoint
            : BeginConnectionPoint;
    }
}
