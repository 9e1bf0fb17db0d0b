/*
 * Data form of a conflict where the local side clears an instance value and the other side sets
 * it; both are handed to the base class first.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed class ClearVsSetInstanceValueConflictData
    : OverlappingOperationsConflictData<
        ClearInstanceValueOperationData,
        SetInstanceValueOperationData
    >
{
    public ClearVsSetInstanceValueConflictData(
        ClearInstanceValueOperationData localOperation,
        SetInstanceValueOperationData otherOperation
    )
        : base(localOperation, otherOperation)
    {
        // Other is checked before local, so if both are null the exception names otherOperation.
        Guard.ThrowIf.Argument.IsNull(otherOperation, nameof(otherOperation));
        Guard.ThrowIf.Argument.IsNull(localOperation, nameof(localOperation));
    }
}
