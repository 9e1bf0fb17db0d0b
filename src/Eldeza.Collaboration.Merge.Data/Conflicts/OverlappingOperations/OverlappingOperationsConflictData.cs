/*
 * Base data for a merge conflict in which a local operation overlaps an operation from the other
 * side. It stores both operations after rejecting null for each. The single-parameter variant
 * below fixes both sides to one operation type.
 */
using Eldeza.Collaboration.Merge.Data.Operations;
using System;


namespace Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;

public abstract class OverlappingOperationsConflictData<TLocalOperationData, TOtherOperationData>
	: IOverlappingOperationsConflictData<TLocalOperationData, TOtherOperationData>
	where TLocalOperationData : IOperationData
	where TOtherOperationData : IOperationData
{
	/// <summary>
	/// Holds the generic type argument, fixed when the closed type is built, not the runtime type
	/// of the stored operation.
	/// </summary>
	public Type LocalOperationDataType { get; } = typeof(TLocalOperationData);

	public Type OtherOperationDataType { get; } = typeof(TOtherOperationData);

	/// <summary>
	/// Both operations are checked for null before either is stored, so a constructed instance
	/// never holds a null operation.
	/// </summary>
	protected OverlappingOperationsConflictData(TLocalOperationData localOperation, TOtherOperationData otherOperation)
	{
		Guard.ThrowIf.Argument.IsNull(otherOperation);
		Guard.ThrowIf.Argument.IsNull(localOperation);

		LocalOperation = localOperation;
		OtherOperation = otherOperation;
	}

	public TLocalOperationData LocalOperation { get; }

	public TOtherOperationData OtherOperation { get; }
}

public abstract class OverlappingOperationsConflictData<TOperationData>
	: OverlappingOperationsConflictData<TOperationData, TOperationData>
	where TOperationData : IOperationData
{
	protected OverlappingOperationsConflictData(TOperationData localOperation, TOperationData otherOperation)
		: base(localOperation, otherOperation)
	{
		Guard.ThrowIf.Argument.IsNull(otherOperation);
		Guard.ThrowIf.Argument.IsNull(localOperation);
	}
}
