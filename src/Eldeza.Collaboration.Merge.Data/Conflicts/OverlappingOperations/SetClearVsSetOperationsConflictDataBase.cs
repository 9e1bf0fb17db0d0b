/*
 * Conflict data in which the local side's clear operation overlaps the other side's set operation.
 * Besides the pair kept by the base, it stores a local set operation of the same type as the other
 * one, and rejects null for all three.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public abstract class SetClearVsSetOperationsConflictDataBase<TClearOperation, TSetOperation>
	: OverlappingOperationsConflictData<TClearOperation, TSetOperation>
	where TClearOperation : IOperationData
	where TSetOperation : IOperationData
{
	protected SetClearVsSetOperationsConflictDataBase(
		TClearOperation localOperation, TSetOperation otherOperation, TSetOperation localSetOperation)
	: base(localOperation, otherOperation)
	{
		Guard.ThrowIf.Argument.IsNull(localSetOperation);
		Guard.ThrowIf.Argument.IsNull(otherOperation);
		Guard.ThrowIf.Argument.IsNull(localOperation);

		LocalSetOperation = localSetOperation;
	}

	public TSetOperation LocalSetOperation { get; }
}
