/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector handles a
 * local and a concurrent AddReferenceIdToCollectionOperation and never reports a conflict between
 * them. TryDetect reads neither operation nor the merge result, so two insertions into any
 * collection are left to merge without a conflict record.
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
internal sealed class ConcurrentOperationsConflictDetectorAddVsAddReferenceIdToCollection : ConcurrentOverlappingOperationsConflictDetector<
		AddReferenceIdToCollectionOperation>
{
	/// <summary>
	/// The answer depends on the operation types alone, not on which collection or element either
	/// insertion touches.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<AddReferenceIdToCollectionOperation> localOperation,
		OperationWithId<AddReferenceIdToCollectionOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperation> conflict)
	{
		// Вставки в коллекции пересекаться не могут.

		conflict = null;

		// False with a null conflict meets the MaybeNullWhen(false) contract on the out parameter.
		return false;
	}
}
