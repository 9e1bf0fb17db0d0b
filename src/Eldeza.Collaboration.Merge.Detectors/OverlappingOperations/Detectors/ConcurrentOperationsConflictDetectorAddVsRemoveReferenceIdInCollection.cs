/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs a
 * local AddReferenceIdToCollectionOperation with a concurrent
 * RemoveReferenceIdFromCollectionOperation and never reports a conflict. TryDetect reads neither
 * argument, so an insertion and a removal are merged side by side without a conflict record.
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
internal sealed class ConcurrentOperationsConflictDetectorAddVsRemoveReferenceIdInCollection : ConcurrentOverlappingOperationsConflictDetector<
		AddReferenceIdToCollectionOperation,
		RemoveReferenceIdFromCollectionOperation>
{
	/// <summary>
	/// Neither the operations nor operationsMergeResult is consulted, so the same collection or
	/// element on both sides still yields no conflict.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<AddReferenceIdToCollectionOperation> localOperation,
		OperationWithId<RemoveReferenceIdFromCollectionOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<AddReferenceIdToCollectionOperation, RemoveReferenceIdFromCollectionOperation> conflict)
	{
		// Удаления из коллекции и вставки пересекаться не могут.

		conflict = null;

		// The null conflict with false keeps the MaybeNullWhen(false) promise to callers.
		return false;
	}
}
