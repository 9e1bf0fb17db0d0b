using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

/// <summary>
/// Non-generic base, so conflicts between operations can be handled without knowing the types of
/// the operations.
/// </summary>
public interface IOverlappingOperationsConflict : IMergeConflict
{
}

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

/// <summary>
/// Shorthand for when both sides are the same operation type.
/// </summary>
public interface IOverlappingOperationsConflict<out TOperation> : IOverlappingOperationsConflict<TOperation, TOperation>
	where TOperation : Operation
{
}
