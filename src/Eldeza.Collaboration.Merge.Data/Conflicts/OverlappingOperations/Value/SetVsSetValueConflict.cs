/*
 * Immutable record for two competing value sets, implementing both the two-type and single-type
 * conflict interfaces since both sides share one type.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;

public sealed record SetVsSetValueConflict(
    MergeConflictId ConflictId,
    SetValueOperation LocalOperation,
    SetValueOperation OtherOperation
)
    : IOverlappingOperationsConflict<SetValueOperation, SetValueOperation>,
        IOverlappingOperationsConflict<SetValueOperation>;
