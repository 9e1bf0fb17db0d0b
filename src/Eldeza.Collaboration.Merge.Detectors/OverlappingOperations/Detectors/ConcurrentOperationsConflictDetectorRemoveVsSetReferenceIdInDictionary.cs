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
internal sealed class ConcurrentOperationsConflictDetectorRemoveVsSetReferenceIdInDictionary : ConcurrentOverlappingOperationsConflictDetector<
		RemoveReferenceIdFromDictionaryOperation, SetReferenceIdToDictionaryOperation>
{
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorRemoveVsSetReferenceIdInDictionary(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// Reports a clash when a local dictionary removal overlaps another side's set; the earlier
	/// overlapping set, if any, selects the richer conflict type.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<RemoveReferenceIdFromDictionaryOperation> localOperation,
		OperationWithId<SetReferenceIdToDictionaryOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<RemoveReferenceIdFromDictionaryOperation, SetReferenceIdToDictionaryOperation> conflict)
	{
		// Операции не пересекаются только, если они относятся к разным коллекциям или элементам.
		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false )
		{
			conflict = null;
			return false;
		}

		// The local map is searched with the local removal, so the earlier set found comes from
		// the local side.
		if ( operationsMergeResult.OperationToPreviousOverlappingMapLocal
				.TryMapTo(localOperation.ToBase(), out SetReferenceIdToDictionaryOperation setReferenceIdToDictionaryPreviousOverlapping) )
		{
			// Локальная операция удалила ссылку на элемент из словаря, а операция добавления создала новую ссылку.

			conflict = new SetRemoveVsSetReferenceIdInDictionaryConflict(
				_conflictIdGenerator.Generate(),
				localOperation.Operation,
				otherOperation.Operation,
				setReferenceIdToDictionaryPreviousOverlapping);

			// The earlier set is kept in the conflict so both the removed link and the new one can
			// be shown.
			return true;
		}

		// Локальная операция удалила ссылку на элемент из словаря, а операция добавления установила ссылку на свой элемент.

		conflict = new RemoveVsSetReferenceIdInDictionaryConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		// Without an earlier overlapping set, the conflict carries only the removal and the other
		// side's set.
		return true;
	}
}
