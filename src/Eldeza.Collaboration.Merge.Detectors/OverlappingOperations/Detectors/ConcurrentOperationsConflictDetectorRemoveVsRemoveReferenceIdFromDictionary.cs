/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs two
 * concurrent RemoveReferenceIdFromDictionaryOperation operations and never reports a conflict.
 * Like its collection counterpart, TryDetect inspects neither the operations nor the merge result.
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
internal sealed class ConcurrentOperationsConflictDetectorRemoveVsRemoveReferenceIdFromDictionary : ConcurrentOverlappingOperationsConflictDetector<
		RemoveReferenceIdFromDictionaryOperation>
{
	/// <summary>
	/// Two removals of the same dictionary entry end in the same state, so no comparison of keys or
	/// targets is made.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<RemoveReferenceIdFromDictionaryOperation> localOperation,
		OperationWithId<RemoveReferenceIdFromDictionaryOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<RemoveReferenceIdFromDictionaryOperation, RemoveReferenceIdFromDictionaryOperation> conflict)
	{
		// Null is permitted because false is returned, per MaybeNullWhen(false).
		conflict = null;

		// Every pair of concurrent dictionary removals passes without a conflict record.
		return false;
	}
}
