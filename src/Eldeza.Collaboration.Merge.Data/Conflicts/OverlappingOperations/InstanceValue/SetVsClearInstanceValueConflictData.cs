/*
 * Data form of a conflict where the local side sets an instance value and the other clears it;
 * both go to the base class first.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed class SetVsClearInstanceValueConflictData
    : OverlappingOperationsConflictData<
        SetInstanceValueOperationData,
        ClearInstanceValueOperationData
    >
{
    public SetVsClearInstanceValueConflictData(
        SetInstanceValueOperationData localOperation,
        ClearInstanceValueOperationData otherOperation
    )
        : base(localOperation, otherOperation)
    {
        // Other is checked before local, so if both are null the exception names otherOperation.
        Guard.ThrowIf.Argument.IsNull(otherOperation, nameof(otherOperation));
        Guard.ThrowIf.Argument.IsNull(localOperation, nameof(localOperation));
    }
}
