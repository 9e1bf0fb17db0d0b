/*
 * Data form of the set, clear and set instance value conflict; the constructor passes all three
 * operations to the base class and then rejects null for each.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed class SetClearVsSetInstanceValueConflictData
    : SetClearVsSetOperationsConflictDataBase<
        ClearInstanceValueOperationData,
        SetInstanceValueOperationData
    >
{
    public SetClearVsSetInstanceValueConflictData(
        ClearInstanceValueOperationData localOperation,
        SetInstanceValueOperationData otherOperation,
        SetInstanceValueOperationData localSetOperation
    )
        : base(localOperation, otherOperation, localSetOperation)
    {
        // The local set is checked first, then other, then local, so with several nulls the
        // exception names the first one in that order.
        Guard.ThrowIf.Argument.IsNull(localSetOperation, nameof(localSetOperation));
        Guard.ThrowIf.Argument.IsNull(otherOperation, nameof(otherOperation));
        Guard.ThrowIf.Argument.IsNull(localOperation, nameof(localOperation));
    }
}
