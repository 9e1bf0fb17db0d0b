/*
 * Immutable record pairing a merge conflict id with a local clear of an instance value and another
 * side's set of it.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed record ClearVsSetInstanceValueConflict(
    MergeConflictId ConflictId,
    ClearInstanceValueOperation LocalOperation,
    SetInstanceValueOperation OtherOperation
) : IOverlappingOperationsConflict<ClearInstanceValueOperation, SetInstanceValueOperation>;
