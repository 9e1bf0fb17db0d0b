using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

internal readonly partial record struct OperationToPreviousOverlappingMap
{
	/// <summary>
	/// Gives the earlier operation of the same branch that the operation overlaps, when there is one
	/// and it is a <typeparamref name="TOperation"/>.
	/// </summary>
	public bool TryMapTo<TOperation>(OperationWithId<Operation> operation, [MaybeNullWhen(false)] out TOperation previous)
		where TOperation : Operation
	{
		if (_map.TryGetValue(operation.Id, out var previousId) && _mergedOperations.GetOperation(previousId).Operation is TOperation previousOperation)
		{
			previous = previousOperation;
			return true;
		}

		previous = null;
		return false;
	}
}
