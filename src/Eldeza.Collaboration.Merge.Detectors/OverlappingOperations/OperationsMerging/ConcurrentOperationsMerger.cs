/*
 * Pairs up overlapping operations from the local and other branches of a merge. Each branch is
 * first compacted on its own by walking its operations in order: an operation the overlap comparer
 * treats as equal to an earlier one replaces it, and the later-to-earlier id link goes into a map.
 * The last survivor of each overlap key in the local branch is then matched against the other
 * branch's survivor. A matched pair becomes a conflict unless it is the same operation or only one
 * side is common. The result carries the conflicts and both branch maps.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

/// <summary>
/// Объединитель операций конкурирующих веток.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsMerger : IConcurrentOperationsMerger
{
	/// <inheritdoc />
	public OperationsMergeResult Merge(MergedOperations mergedOperations)
	{
		var (localOperationsMap, localOperationsCompacted) = ProcessOverlappingOperations(
			mergedOperations.LocalOperations,
			mergedOperations);
		var (otherOperationsMap, otherOperationsCompacted) = ProcessOverlappingOperations(
			mergedOperations.OtherOperations,
			mergedOperations);
		return new OperationsMergeResult(
			BuildOperationsConflicts(
				localOperationsCompacted: localOperationsCompacted,
				otherOperationsCompacted: otherOperationsCompacted,
				mergedOperations: mergedOperations),
			localOperationsMap,
			otherOperationsMap);
	}

	private static ConstantList<OperationsMergeConflict> BuildOperationsConflicts(
		ReadOnlyDictionary<Operation, OperationWithId<Operation>> localOperationsCompacted,
		ReadOnlyDictionary<Operation, OperationWithId<Operation>> otherOperationsCompacted,
		MergedOperations mergedOperations)
	{
		var operationsConflicts = ConstantList.CreateBuilder<OperationsMergeConflict>();
		foreach (var (operation, localOperation) in localOperationsCompacted)
		{
			if (otherOperationsCompacted.TryGetValue(operation, out var otherOperation) is false)
			{
				continue;
			}

			// Skips a pair the merge already identifies as one operation on both sides.
			if (mergedOperations.IsSameOperation(
				localOperation.Id,
				otherOperation.Id))
			{
				continue;
			}

			// A common local operation conflicts only with a common other operation, so a mix of
			// common and non-common is never reported.
			if (mergedOperations.IsCommon(localOperation.Id))
			{
				if (mergedOperations.IsCommon(otherOperation.Id))
				{
					operationsConflicts.Add(new OperationsMergeConflict(localOperation, otherOperation));
				}

				continue;
			}

			if (mergedOperations.IsCommon(otherOperation.Id))
			{
				continue;
			}

			// Neither side is common, so the pair is always reported.
			operationsConflicts.Add(new OperationsMergeConflict(localOperation, otherOperation));
		}

		return operationsConflicts.MoveToConstant();
	}

	private static (OperationToPreviousOverlappingMap Map,
		Dictionary<Operation, OperationWithId<Operation>> OperationsCompacted)
		ProcessOverlappingOperations(
			ConstantList<OperationWithId<Operation>> branchOperations,
			MergedOperations mergedOperations)
	{
		var operationsCompacted = new Dictionary<Operation, OperationWithId<Operation>>(
			new OverlappedOperationComparer());
		var operationToPreviousOverlappingMap =
			ConstantDictionary.CreateBuilder<OperationId, OperationId>();
		foreach (var branchOperation in branchOperations)
		{
			// Remove-then-Add keeps only the latest operation of an overlapping run. For A1, B, A2
			// where A1 overlaps A2, the map gets A2→A1 and the dictionary ends up holding A2 and
			// B.
			if (operationsCompacted.Remove(branchOperation.Operation, out var operationWithId))
			{
				operationToPreviousOverlappingMap.Add(branchOperation.Id, operationWithId.Id);
			}

			// Add cannot throw on a duplicate key, because any overlapping entry was just removed.
			operationsCompacted.Add(branchOperation.Operation, branchOperation);
		}

		return (new OperationToPreviousOverlappingMap(
			       operationToPreviousOverlappingMap.MoveToConstant(),
			       mergedOperations),
			operationsCompacted);
	}
}
