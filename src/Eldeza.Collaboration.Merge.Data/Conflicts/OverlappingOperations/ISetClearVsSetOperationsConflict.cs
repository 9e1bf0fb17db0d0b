/*
 * Local clear versus other set: the base's LocalOperation has the clear type, and OtherOperation
 * has the set type.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public interface ISetClearVsSetOperationsConflict<out TClearOperation, out TSetOperation> :
	IOverlappingOperationsConflict<TClearOperation, TSetOperation>
	where TClearOperation : Operation
		where TSetOperation : Operation
	{
	public TSetOperation LocalSetPrecedingClear { get; }
}
