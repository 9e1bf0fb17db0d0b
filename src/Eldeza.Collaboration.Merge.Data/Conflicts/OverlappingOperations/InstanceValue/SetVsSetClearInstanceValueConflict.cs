/*
 * Records a local set of an instance value against another side's clear, keeping the other side's
 * set operation in OtherSetPrecedingClear next to the conflict id.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed record SetVsSetClearInstanceValueConflict(
    MergeConflictId ConflictId,
    SetInstanceValueOperation LocalOperation,
    ClearInstanceValueOperation OtherOperation,
    SetInstanceValueOperation OtherSetPrecedingClear) : ISetVsSetClearOperationsConflict<SetInstanceValueOperation, ClearInstanceValueOperation>;
