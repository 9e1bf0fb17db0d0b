/*
 * Detects a conflict between two concurrent SetInstanceValueOperation operations. A pair is
 * skipped when IsOverlaps is false or when SameAs reports the two operations as the same, as when
 * both write the same value. Otherwise it builds a SetVsSetInstanceValueConflict with a fresh id.
 * No previous-overlapping map is consulted, so the merge result argument goes unused.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Data.Conflicts.OverlappingOperations;
using Data.Conflicts.OverlappingOperations.InstanceValue;

/// <summary>
/// Детектор конфликтов при слиянии.
/// Находит подмножество конфликтующих операций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsConflictDetectorSetVsSetInstanceValue : ConcurrentOverlappingOperationsConflictDetector<
		SetInstanceValueOperation>
{
	/// <summary>
	/// Supplies the id for each SetVsSetInstanceValueConflict created.
	/// </summary>
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorSetVsSetInstanceValue(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		// Rejects a null generator at construction time.
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// The short-circuit || evaluates SameAs only for pairs that overlap.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetInstanceValueOperation> localOperation,
		OperationWithId<SetInstanceValueOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetInstanceValueOperation, SetInstanceValueOperation> conflict)
	{
		// Операции не пересекаются только, если одно из значений пустое (или выполняется редкий случай, когда записывается одинаковое значение).

		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false
			|| localOperation.Operation.SameAs(otherOperation.Operation) )
		{
			// Both writes overlap but agree, so the merged state is the same whichever side wins
			// and no conflict or id is produced.
			conflict = null;
			return false;
		}

		// Reached only for overlapping sets that differ; the conflict holds just the local and the
		// other operation.
		conflict = new SetVsSetInstanceValueConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		return true;
	}
}
