/*
 * Holds two set operations on an instance value, local and other, under one conflict id, through
 * the single-type conflict interface.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;

public sealed record SetVsSetInstanceValueConflict(
  MergeConflictId ConflictId,
  SetInstanceValueOperation LocalOperation,
  SetInstanceValueOperation OtherOperation) : IOverlappingOperationsConflict<SetInstanceValueOperation>;
