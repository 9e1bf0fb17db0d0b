using Eldeza.AssociativityObjects.Services.Traverser;
using Eldeza.Geometry;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects.Services;

internal static partial class AssociativeObjectsTransformer
{
    /// <summary>
    /// The dragged end follows the offset. A joint at that end is moved with it, and the traces of
    /// the joint follow as the traverser moves them (this trace stretches along its axis, its far
    /// end takes the part across the axis). A free end stretches the trace by the part along its
    /// axis, and the part across moves the trace whole with its other joint.
    /// </summary>
    private static AssociativityMoveResult StretchTrace(ITraceNode traceNode, MutableTracesGraph tracesGraph, StretchingTraceKind kind, in SpaceVector offset)
    {
        ThrowIf.Argument.IsNull(traceNode);
        ThrowIf.Argument.IsNull(tracesGraph);

        var end = kind == StretchingTraceKind.Begin ? traceNode.BeginAxis : traceNode.EndAxis;
        var joint = tracesGraph.GetNeighbors(traceNode).FirstOrDefault(neighbor => neighbor.ConnectionPosition.Equals(end, Meter.Epsilon));
        if (joint is not null)
        {
            TracesGraphTraverser.TraverseFromJoint(tracesGraph, joint.Node, offset);
            return AssociativityMoveResult.CreateBy(tracesGraph);
        }

        TracesGraphTraverser.TraverseFromTrace(tracesGraph, traceNode, offset);
        tracesGraph.MoveEndOfTrace(traceNode, end, offset.GetProjectionComponentOntoAxis(traceNode.GetNormalizedAxis()), true);
        return AssociativityMoveResult.CreateBy(tracesGraph);
    }
}
