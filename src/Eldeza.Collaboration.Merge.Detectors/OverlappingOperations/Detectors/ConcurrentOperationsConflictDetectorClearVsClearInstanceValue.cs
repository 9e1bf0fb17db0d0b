/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs two
 * concurrent ClearInstanceValueOperation operations and always reports no conflict. Clearing the
 * same value twice leads to the same state, so TryDetect inspects nothing.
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
internal sealed class ConcurrentOperationsConflictDetectorClearVsClearInstanceValue : ConcurrentOverlappingOperationsConflictDetector<
		ClearInstanceValueOperation>
{
	/// <summary>
	/// The arguments are unused; two clears count as compatible whatever target they name.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<ClearInstanceValueOperation> localOperation,
		OperationWithId<ClearInstanceValueOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<ClearInstanceValueOperation, ClearInstanceValueOperation> conflict)
	{
		// Операции пересекаться не могут.

		conflict = null;

		// Returns false with conflict set to null, matching the MaybeNullWhen(false) contract.
		return false;
	}
}
