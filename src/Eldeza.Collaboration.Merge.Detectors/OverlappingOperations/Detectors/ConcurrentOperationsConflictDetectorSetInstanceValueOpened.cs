/*
 * Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, this detector pairs two
 * concurrent SetInstanceValueOpenedOperation operations and never reports a conflict. TryDetect
 * reads no argument, so these operations never block a merge at this stage whatever target they
 * name.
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
internal sealed class ConcurrentOperationsConflictDetectorSetInstanceValueOpened : ConcurrentOverlappingOperationsConflictDetector<
		SetInstanceValueOpenedOperation>
{
	/// <summary>
	/// Neither operation nor operationsMergeResult is read; the outcome depends on the operation
	/// type alone.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetInstanceValueOpenedOperation> localOperation,
		OperationWithId<SetInstanceValueOpenedOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out
		IOverlappingOperationsConflict<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperation> conflict)
	{
		// Операции пересекаться не могут.

		conflict = null;

		// Returns false with a null conflict, consistent with the MaybeNullWhen(false) contract.
		return false;
	}
}
