/*
 * Local set versus other clear: the base's LocalOperation has the set type, and OtherOperation has
 * the clear type.
 */
using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public interface ISetVsSetClearOperationsConflict<out TSetOperation, out TClearOperation> : 
	IOverlappingOperationsConflict<TSetOperation, TClearOperation>
	where TSetOperation : Operation 
		where TClearOperation : Operation
	{
	public TSetOperation OtherSetPrecedingClear { get; }
}
