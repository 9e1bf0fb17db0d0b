/*
 * Data form of a conflict between two value sets, built on the single-type base since both sides
 * share one operation type.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;

public sealed class SetVsSetValueConflictData
    : OverlappingOperationsConflictData<SetValueOperationData>
{
    public SetVsSetValueConflictData(
        SetValueOperationData localOperation,
        SetValueOperationData otherOperation
    )
        : base(localOperation, otherOperation)
    {
        // Both are null-checked after the base call; other goes first, so it is named if both are
        // null.
        Guard.ThrowIf.Argument.IsNull(otherOperation, nameof(otherOperation));
        Guard.ThrowIf.Argument.IsNull(localOperation, nameof(localOperation));
    }
}
