/*
 * Detects a conflict between two concurrent SetReferenceIdOperation operations. A pair is skipped
 * when IsOverlaps is false or when both set the same referenced id, compared by the null-aware
 * EqualsReferencedId helper. Any remaining overlapping pair becomes a SetVsSetReferenceIdConflict
 * with a fresh id from the injected generator; the merge result is not consulted.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Data.Conflicts.OverlappingOperations;
using Data.Conflicts.OverlappingOperations.Reference;

/// <summary>
/// Детектор конфликтов при слиянии.
/// Находит подмножество конфликтующих операций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsConflictDetectorSetVsSetReferenceId : ConcurrentOverlappingOperationsConflictDetector<
		SetReferenceIdOperation>
{
	/// <summary>
	/// Drawn from once for each conflict created.
	/// </summary>
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorSetVsSetReferenceId(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		// Null is rejected at construction so the generator is always present in TryDetect.
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// Equality is checked only after an overlap is confirmed, thanks to the short-circuit ||.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetReferenceIdOperation> localOperation,
		OperationWithId<SetReferenceIdOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetReferenceIdOperation, SetReferenceIdOperation> conflict)
	{
		// Операции не пересекаются только, если одна из ссылок пустая (или выполняется редкий случай, когда записывается одинаковая ссылка).

		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false
			|| EqualsReferencedId(localOperation.Operation, otherOperation.Operation) )
		{
			// Either no overlap or identical targets: for example, both sides setting the id to
			// null or both to the same id end here with no conflict.
			conflict = null;
			return false;
		}

		// Reached when the references overlap and differ, such as one side setting null and the
		// other a non-null id.
		conflict = new SetVsSetReferenceIdConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		return true;
	}


	/// <summary>
	/// Compares the referenced ids of the two operations, treating two nulls as equal.
	/// </summary>
	private static bool EqualsReferencedId(
		SetReferenceIdOperation localOperation,
		SetReferenceIdOperation otherOperation)
	{
		// Checking the local id first avoids calling Equals on null; local null matches only
		// another null, so null against a non-null id counts as different.
		if ( localOperation.ReferencedId is null )
			return otherOperation.ReferencedId is null;

		// With a non-null local id, the comparison is whatever Equals the id type defines, with
		// the other id passed as is, null included.
		return localOperation.ReferencedId.Equals(otherOperation.ReferencedId);
	}
}
