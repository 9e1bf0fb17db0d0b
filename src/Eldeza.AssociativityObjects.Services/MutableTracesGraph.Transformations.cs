using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects.Services;

/// <summary>
/// The changes of the graph: trace ends and joints moved, the moved traces checked and handed out.
/// </summary>
internal sealed partial class MutableTracesGraph
{
    /// <summary>
    /// Tolerance of the direction comparison of unit axes, as the traverser's parallel tests use.
    /// </summary>
    private const double AxisTolerance = 0.00001;

    /// <summary>
    /// Moves the end of the trace at the connection by the offset.
    /// </summary>
    internal void MoveEndOfTrace(ConnectedTracesGraphNode<ITraceNode> connectedTrace, in SpaceVector offset)
    {
        MoveEndOfTrace(connectedTrace, offset, true);
    }

    /// <summary>
    /// Moves the end at the connection (the other end when <paramref name="movePassedConnection"/>
    /// is false) by the offset. The end at the connection is the one whose present place (moves so
    /// far included) lies nearer to the connection position; offsets add up.
    /// </summary>
    internal void MoveEndOfTrace(ITraceNode traceNode, in Position3D connectionPosition, in SpaceVector offset, bool movePassedConnection)
    {
        Guard.ThrowIf.Argument.IsNull(traceNode);
        if (!_changedTraces.TryGetValue(traceNode, out var offsets))
        {
            offsets = new TraceOffsets();
            _changedTraces.Add(traceNode, offsets);
        }

        var toBegin = (traceNode.BeginAxis + offsets.BeginOffset - connectionPosition).ToVector3().Length();
        var toEnd = (traceNode.EndAxis + offsets.EndOffset - connectionPosition).ToVector3().Length();
        if ((toBegin <= toEnd) == movePassedConnection)
        {
            offsets.BeginOffset += offset;
        }
        else
        {
            offsets.EndOffset += offset;
        }
    }

    /// <summary>
    /// Adds the offset to the joint's; a joint is not taken as changed by a zero offset alone.
    /// </summary>
    internal void ChangeJoint(IJointNode joint, in SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(joint);
        if (_changedJoints.TryGetValue(joint, out var changed))
        {
            _changedJoints[joint] = changed + offset;
        }
        else if (!offset.IsZero())
        {
            _changedJoints.Add(joint, offset);
        }
    }

    /// <summary>
    /// The changed traces that stand for model objects, each end and connection point moved by its
    /// offset; a part of a trace (no id of its own) is left out.
    /// </summary>
    private IReadOnlyList<TransformedTrace> GetTransformedTraces()
    {
        var result = new List<TransformedTrace>(_changedTraces.Count);
        foreach (var (trace, offsets) in _changedTraces)
        {
            if (!trace.TryGetId(out var id))
            {
                continue;
            }

            result.Add(new TransformedTrace(id, Move(trace.BeginTrace, offsets.BeginOffset), Move(trace.EndTrace, offsets.EndOffset),
                trace.BeginAxis + offsets.BeginOffset, trace.EndAxis + offsets.EndOffset));
        }

        return result;
    }

    private IReadOnlyList<TransformedJoint> GetTransformedJoints()
    {
        return GetTransformedJointsWithConnections().Concat(GetTransformedJointsWithoutConnections()).ToList();
    }

    /// <summary>
    /// The trace before and after its move lies in one plane: when the moved axis is not parallel
    /// to the old one, the begin's offset stays in their common plane.
    /// </summary>
    private static bool IsTraceAndOffsetsCoplanar(ITraceNode trace, TraceOffsets offsets)
    {
        var normal = GetAxis(trace).CrossProduct(GetMovedAxis(trace, offsets));
        return normal.IsZero() || Math.Abs(normal.Normalize().DotProduct(offsets.BeginOffset.ToVector3())) <= Meter.Epsilon.ValueInMeter();
    }

    /// <summary>
    /// The moved trace keeps its length above the tolerance and its axis' direction: it may only
    /// stretch or shrink along it.
    /// </summary>
    private static bool IsTraceDirectionPreservedAfterOffset(ITraceNode trace, TraceOffsets offsets)
    {
        var movedAxis = GetMovedAxis(trace, offsets);
        return movedAxis.Length() > Meter.Epsilon.ValueInMeter() &&
               movedAxis.Normalize().IsCodirectional(trace.GetNormalizedAxis(), AxisTolerance);
    }

    private static Vector3 GetAxis(ITraceNode trace) => (trace.EndAxis - trace.BeginAxis).ToVector3();

    private static Vector3 GetMovedAxis(ITraceNode trace, TraceOffsets offsets) =>
        (trace.EndAxis + offsets.EndOffset - (trace.BeginAxis + offsets.BeginOffset)).ToVector3();

    private static ConnectionPointParameters Move(in ConnectionPointParameters connection, in SpaceVector offset) =>
        connection.ChangeTranslation(connection.Position + offset);
}
