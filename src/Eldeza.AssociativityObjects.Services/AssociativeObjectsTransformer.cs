/*
 * Decides how moving a selection at a picked point drags the connected traces and joints of a
 * traces graph, and returns the result as an AssociativityMoveResult. Move first rejects
 * selections that touch no connection, then answers a zero offset with an empty success. It then
 * builds a MutableTracesGraph around the selection and dispatches on the type of its target node.
 * A joint target is always traversed. A trace target is stretched at one end when the picked point
 * lies on that end, and is otherwise traversed. Any exception thrown during evaluation becomes an
 * Invalid result.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.AssociativityObjects.Services.Traverser;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects.Services;

internal static partial class AssociativeObjectsTransformer
{
    internal static AssociativityMoveResult Move(TracesGraph tracesGraph, ReadOnlyList<ProductInstanceOrFamilyId> selectedObjects, in Position3D origin, in SpaceVector offset)
    {
        ThrowIf.Argument.IsNull(tracesGraph);
        ThrowIf.Argument.IsStructNotInitialized(selectedObjects.IsValid);

        // The connectivity test runs before the zero-offset check, so a zero move of an isolated
        // object still reports MovingUnconnectedObject rather than Success.
        if (!IsAssociativityMove(tracesGraph, selectedObjects))
        {
            return AssociativityMoveResult.MovingUnconnectedObject();
        }

        if (offset.IsZero())
        {
            return AssociativityMoveResult.Success(TransformedObjects.Empty);
        }

        // From here on, every exception is turned into AssociativityMoveResult.Invalid, including
        // the ArgumentOutOfRangeException for an unknown node type.
        try
        {
            if (!MutableTracesGraph.TryCreate(tracesGraph, selectedObjects, origin, out var mutableTracesGraph))
            {
                return AssociativityMoveResult.MovingUnconnectedObject();
            }

            return EvaluateTransformedObjects(mutableTracesGraph, origin, offset);
        }
        catch (Exception)
        {
            return AssociativityMoveResult.Invalid();
        }
    }

    /// <summary>
    /// A move is associative once a second selected id resolves to a graph node, or as soon as one
    /// resolved node has neighbors or carries more than one linked object. Ids that are not product
    /// instances, or that have no node, are skipped and not counted. For example, a family id plus
    /// one node with no neighbors and one linked object gives false. Two ids that each resolve to a
    /// node give true at the second one.
    /// </summary>
    private static bool IsAssociativityMove(TracesGraph tracesGraph, ReadOnlyList<ProductInstanceOrFamilyId> objects)
    {
        var count = 0;
        foreach (var productInstanceOrFamilyId in objects)
        {
            if (!productInstanceOrFamilyId.TryGetProductInstanceId(out var productInstanceId))
            {
                continue;
            }

            if (!tracesGraph.TryGetNode(productInstanceId, out var node))
            {
                continue;
            }

            count++;

            if (count > 1 || tracesGraph.HasNodeNeighbors(node) || node.LinkedObjectCount > 1)
            {
                return true;
            }
        }

        return false;
    }

    private static AssociativityMoveResult EvaluateTransformedObjects(MutableTracesGraph tracesGraph, in Position3D origin, in SpaceVector offset)
    {
        var node = tracesGraph.TargetNode;
        if (node is IJointNode jointNode)
        {
            return EvaluateTransformedObjectsByTransformJoint(jointNode, tracesGraph, offset);
        }
        if (node is ITraceNode traceNode)
        {
            return EvaluateTransformedObjectsByTransformTrace(traceNode, tracesGraph, origin, offset);
        }

        throw new ArgumentOutOfRangeException(nameof(tracesGraph.TargetNode), @"Traces graph node has invalid type");
    }

    private static AssociativityMoveResult EvaluateTransformedObjectsByTransformTrace(ITraceNode traceNode, MutableTracesGraph tracesGraph, in Position3D origin, in SpaceVector offset)
    {
        if (TryStretchTrace(traceNode, tracesGraph, origin, offset, out var result))
        {
            return result;
        }

        TracesGraphTraverser.TraverseFromTrace(tracesGraph, traceNode, offset);
        return AssociativityMoveResult.CreateBy(tracesGraph);
    }

    private static AssociativityMoveResult EvaluateTransformedObjectsByTransformJoint(IJointNode jointNode, MutableTracesGraph tracesGraph, in SpaceVector offset)
    {
        TracesGraphTraverser.TraverseFromJoint(tracesGraph, jointNode, offset);
        return AssociativityMoveResult.CreateBy(tracesGraph);
    }

    /// <summary>
    /// The begin axis is tested before the end axis, both within Meter.Epsilon, so a degenerate
    /// trace whose ends coincide at the origin is stretched from its begin. When neither end
    /// matches, the caller falls back to traversing from the trace.
    /// </summary>
    private static bool TryStretchTrace(ITraceNode traceNode, MutableTracesGraph tracesGraph, in Position3D origin, in SpaceVector offset, [MaybeNullWhen(false)] out AssociativityMoveResult result)
    {
        if (traceNode.BeginAxis.Equals(origin, Meter.Epsilon))
        {
            result = StretchTrace(traceNode, tracesGraph, StretchingTraceKind.Begin, offset);
            return true;
        }

        if (traceNode.EndAxis.Equals(origin, Meter.Epsilon))
        {
            result = StretchTrace(traceNode, tracesGraph, StretchingTraceKind.End, offset);
            return true;
        }

        result = null;

        return false;
    }
}
