/*
 * Mirror of the clear-versus-set case: the local side holds a set operation and the other side a
 * clear operation. It also stores a set operation from the other side, typed like the local one,
 * and rejects null for all three.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public abstract class SetVsSetClearOperationsConflictDataBase<TSetOperation, TClearOperation>
	: OverlappingOperationsConflictData<TSetOperation, TClearOperation>
	where TSetOperation : IOperationData
	where TClearOperation : IOperationData
{
	protected SetVsSetClearOperationsConflictDataBase(
		TSetOperation localOperation, TClearOperation otherOperation, TSetOperation otherSetOperation)
		: base(localOperation, otherOperation)
	{
		Guard.ThrowIf.Argument.IsNull(otherSetOperation);
		Guard.ThrowIf.Argument.IsNull(otherOperation);
		Guard.ThrowIf.Argument.IsNull(localOperation); 
		
		OtherSetOperation = otherSetOperation;
	}

	public TSetOperation OtherSetOperation { get; }
}
