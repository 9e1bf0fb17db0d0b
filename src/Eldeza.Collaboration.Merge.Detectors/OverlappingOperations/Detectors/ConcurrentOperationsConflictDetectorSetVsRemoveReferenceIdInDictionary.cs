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
internal sealed class ConcurrentOperationsConflictDetectorSetVsRemoveReferenceIdInDictionary : ConcurrentOverlappingOperationsConflictDetector<
		SetReferenceIdToDictionaryOperation, RemoveReferenceIdFromDictionaryOperation>
{
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorSetVsRemoveReferenceIdInDictionary(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// The mirror of the remove-versus-set dictionary case, with the set local and the removal on
	/// the other side.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetReferenceIdToDictionaryOperation> localOperation,
		OperationWithId<RemoveReferenceIdFromDictionaryOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetReferenceIdToDictionaryOperation, RemoveReferenceIdFromDictionaryOperation> conflict)
	{
		// Операции не пересекаются только, если они относятся к разным коллекциям или элементам.
		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false )
		{
			conflict = null;
			return false;
		}

		// The other side's map is searched with its own removal, since the removal and any earlier
		// set belong to that side.
		if ( operationsMergeResult.OperationToPreviousOverlappingMapOther
				.TryMapTo(otherOperation.ToBase(), out SetReferenceIdToDictionaryOperation setReferenceIdToDictionaryPreviousOverlapping) )
		{
			// localOperation - сохранения ссылки в словаре
			// otherOperation - удаления ссылки из словаря
			// setReferenceIdToDictionaryPreviousOverlapping - сохранения ссылки до удаления.

			// Локальная операция добавления создала новую ссылку, а операция удаления ссылки очистила её.

			conflict = new SetVsSetRemoveReferenceIdInDictionaryConflict(
				_conflictIdGenerator.Generate(),
				localOperation.Operation,
				otherOperation.Operation,
				setReferenceIdToDictionaryPreviousOverlapping);

			// The earlier set is carried along so the conflict holds the link that existed before
			// the removal.
			return true;
		}

		// Локальная операция добавления создала новую ссылку, а операция удаления ссылки очистила ссылку на другой элемент.

		conflict = new SetVsRemoveReferenceIdInDictionaryConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		// Without an earlier set, only the two concurrent operations are recorded.
		return true;
	}
}
