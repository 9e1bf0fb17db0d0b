using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

/// <summary>
/// Covariant, so a conflict over specific operations converts to one over the base Operation.
/// </summary>
public interface IOverlappingOperationsConflict<out TLocalOperation, out TOtherOperation> : 
	IOverlappingOperationsConflict
	where TLocalOperation : Operation
		where TOtherOperation : Operation
	{
	public TLocalOperation LocalOperation { get; }
	public TOtherOperation OtherOperation { get; }
}
