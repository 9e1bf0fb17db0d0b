/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs a
 * local RemoveReferenceIdFromCollectionOperation with a concurrent
 * AddReferenceIdToCollectionOperation and never reports a conflict. It mirrors the
 * add-versus-remove detector with the sides swapped, and TryDetect reads neither operation nor the
 * merge result.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Data.Conflicts.OverlappingOperations;

/// <summary>
/// Детектор конфликтов при слиянии.
/// Находит подмножество конфликтующих операций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsConflictDetectorRemoveVsAddReferenceIdInCollection : ConcurrentOverlappingOperationsConflictDetector<
		RemoveReferenceIdFromCollectionOperation,
		AddReferenceIdToCollectionOperation>
{
	/// <summary>
	/// No inputs are examined, so a removal and an insertion touching the same collection still
	/// produce no conflict.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<RemoveReferenceIdFromCollectionOperation> localOperation,
		OperationWithId<AddReferenceIdToCollectionOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<RemoveReferenceIdFromCollectionOperation, AddReferenceIdToCollectionOperation> conflict)
	{
		// Удаления из коллекции и вставки пересекаться не могут.

		conflict = null;

		// False with a null conflict satisfies the MaybeNullWhen(false) annotation.
		return false;
	}
}
