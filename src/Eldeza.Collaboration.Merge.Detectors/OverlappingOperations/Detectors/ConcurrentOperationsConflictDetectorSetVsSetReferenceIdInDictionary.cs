/*
 * Detects a conflict between two concurrent SetReferenceIdToDictionaryOperation operations. A pair
 * is skipped when IsOverlaps is false or when SameAs reports the two operations as the same, as
 * when both write the same reference. Any other overlapping pair becomes a
 * SetVsSetReferenceIdInDictionaryConflict with a fresh id. No previous-overlapping lookup is made,
 * so operationsMergeResult is unused.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Data.Conflicts.OverlappingOperations;
using Data.Conflicts.OverlappingOperations.DictionaryElement;

/// <summary>
/// Детектор конфликтов при слиянии.
/// Находит подмножество конфликтующих операций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsConflictDetectorSetVsSetReferenceIdInDictionary : ConcurrentOverlappingOperationsConflictDetector<
		SetReferenceIdToDictionaryOperation>
{
	/// <summary>
	/// Provides one id for each dictionary conflict created.
	/// </summary>
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorSetVsSetReferenceIdInDictionary(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		// Guards against a null generator at construction.
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// SameAs runs only when IsOverlaps is true, because || short-circuits.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetReferenceIdToDictionaryOperation> localOperation,
		OperationWithId<SetReferenceIdToDictionaryOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetReferenceIdToDictionaryOperation, SetReferenceIdToDictionaryOperation> conflict)
	{
		// Операции не пересекаются только, если они относятся к разным коллекциям или элементам (или выполняется редкий случай, когда записывается одинаковая ссылка).

		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false
			|| localOperation.Operation.SameAs(otherOperation.Operation) )
		{
			// No conflict and no id for pairs that do not overlap or that set the same reference.
			conflict = null;
			return false;
		}

		// Only overlapping, differing writes to a dictionary entry reach this point.
		conflict = new SetVsSetReferenceIdInDictionaryConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		return true;
	}
}
