/*
 * Carries the outcome of an associative move: the transformed objects paired with a
 * MovementStatus. Only Success and CreateBy can return anything but TransformedObjects.Empty, so
 * callers need to read the objects only when the status is Success.
 */
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Prisarix.Common.Guard;

namespace Eldeza.AssociativityObjects.Services;

public sealed record AssociativityMoveResult(TransformedObjects TransformedObjects, MovementStatus Status)
{
    internal static AssociativityMoveResult Invalid()
    {
        return new AssociativityMoveResult(TransformedObjects.Empty, MovementStatus.Invalid);
    }

    internal static AssociativityMoveResult DataMissing()
    {
        return new AssociativityMoveResult(TransformedObjects.Empty, MovementStatus.DataMissing);
    }

    internal static AssociativityMoveResult MovingUnconnectedObject()
    {
        return new AssociativityMoveResult(TransformedObjects.Empty, MovementStatus.MovingUnconnectedObject);
    }

    internal static AssociativityMoveResult Success(TransformedObjects transformedObjects)
    {
        ThrowIf.Argument.IsNull(transformedObjects);
        return new AssociativityMoveResult(transformedObjects, MovementStatus.Success);
    }

    /// <summary>
    /// After a traversal has been applied to the mutable graph, this checks whether the graph is
    /// still consistent. An inconsistent graph yields Invalid, which discards the traversal's
    /// objects; otherwise the objects it collected are returned as a success.
    /// </summary>
    internal static AssociativityMoveResult CreateBy(MutableTracesGraph tracesGraph)
    {
        ThrowIf.Argument.IsNull(tracesGraph);
        return tracesGraph.IsGraphConsistent() ? Success(tracesGraph.GetTransformedObjects()) : Invalid();
    }
}
