/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs two
 * concurrent RemoveReferenceIdFromCollectionOperation operations and never reports a conflict.
 * Removing the same reference on both sides leaves the same result, so TryDetect makes no check at
 * all.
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
internal sealed class ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromCollection : ConcurrentOverlappingOperationsConflictDetector<
		RemoveReferenceIdFromCollectionOperation>
{
	/// <summary>
	/// Unlike the set detectors, this override takes no constructor dependency and never calls
	/// IsOverlaps.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<RemoveReferenceIdFromCollectionOperation> localOperation,
		OperationWithId<RemoveReferenceIdFromCollectionOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperation> conflict)
	{
		// Always null here, as the MaybeNullWhen(false) contract allows when false is returned.
		conflict = null;

		// Two concurrent removals are never reported, even when they target the same reference.
		return false;
	}
}
