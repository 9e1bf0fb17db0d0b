/*
 * Immutable record for a conflict that carries the local clear and the other side's set of an
 * instance value, plus the local set preceding that clear.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed record SetClearVsSetInstanceValueConflict(
    MergeConflictId ConflictId,
    ClearInstanceValueOperation LocalOperation,
    SetInstanceValueOperation OtherOperation,
    SetInstanceValueOperation LocalSetPrecedingClear
)
    : ISetClearVsSetOperationsConflict<
        ClearInstanceValueOperation,
        SetInstanceValueOperation
    >;
