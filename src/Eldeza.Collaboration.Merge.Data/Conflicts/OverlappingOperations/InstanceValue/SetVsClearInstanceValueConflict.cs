/*
 * Immutable record pairing a merge conflict id with a local set of an instance value and another
 * side's clear of it.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed record SetVsClearInstanceValueConflict(
    MergeConflictId ConflictId,
    SetInstanceValueOperation LocalOperation,
    ClearInstanceValueOperation OtherOperation
)
    : IOverlappingOperationsConflict<SetInstanceValueOperation, ClearInstanceValueOperation>;
