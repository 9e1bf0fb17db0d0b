/*
 * Immutable record for two competing reference id sets; both sides share one operation type, so it
 * implements the two-type and single-type conflict interfaces.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Reference;

public sealed record SetVsSetReferenceIdConflict(
    MergeConflictId ConflictId,
    SetReferenceIdOperation LocalOperation,
    SetReferenceIdOperation OtherOperation
)
    : IOverlappingOperationsConflict<SetReferenceIdOperation, SetReferenceIdOperation>,
        IOverlappingOperationsConflict<SetReferenceIdOperation>;
