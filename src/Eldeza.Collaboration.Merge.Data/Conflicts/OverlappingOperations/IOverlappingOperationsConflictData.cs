/*
 * Data of a conflict between a local and an other operation: the non-generic base reports both
 * operation data types as Type values, and the covariant generic interface carries the data
 * itself.
 */
using Eldeza.Collaboration.Merge.Data.Operations;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public interface IOverlappingOperationsConflictData : IMergeConflictData
{
	public Type LocalOperationDataType { get; }
	public Type OtherOperationDataType { get; }
}

public interface IOverlappingOperationsConflictData<out TLocalOperationData, out TOtherOperationData> : 
	IOverlappingOperationsConflictData
	where TLocalOperationData : IOperationData
		where TOtherOperationData : IOperationData
	{
	public TLocalOperationData LocalOperation { get; }
	public TOtherOperationData OtherOperation { get; }
}
