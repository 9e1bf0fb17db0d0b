using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// A connection point set on a trace axis position that is fixed, as Eldeza.Editor.Pipe.Reactors's trace connection point provider asks of it;
/// no file of the first commit holds it.
/// </summary>
public static class ConnectionPointTraceAxisExtensions
{
    /// <summary>
    /// The connection point moved, its orientation kept, so that its point of the trace axis of
    /// <paramref name="traceAxisKind"/> lies on <paramref name="fixedTraceAxisPosition"/>; a by-structure axis is not
    /// read from the connection's section, so the point stays where it is.
    /// </summary>
    public static ConnectionPointParameters AdjustConnectionByFixedTraceAxisPosition(this in ConnectionPointParameters connectionPoint,
        Position3D fixedTraceAxisPosition, TraceAxisKind traceAxisKind)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionPoint.IsInitialized, nameof(connectionPoint));

        if (traceAxisKind == TraceAxisKind.ByStructureAxis)
        {
            return connectionPoint;
        }

        var position = connectionPoint.Position;
        var axisPosition = connectionPoint.GetTraceAxisPosition(traceAxisKind);
        return connectionPoint.ChangeTranslation(new Position3D(fixedTraceAxisPosition.X + (position.X - axisPosition.X),
            fixedTraceAxisPosition.Y + (position.Y - axisPosition.Y), fixedTraceAxisPosition.Z + (position.Z - axisPosition.Z)));
    }
}
