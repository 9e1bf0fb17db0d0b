/*
 * Detects a conflict when a local ClearInstanceValueOperation and a concurrent
 * SetInstanceValueOperation overlap. After the IsOverlaps check it looks the local clear up in
 * OperationToPreviousOverlappingMapLocal: a hit gives a set operation that becomes the third
 * member of a SetClearVsSetInstanceValueConflict, and a miss gives a two-operation
 * ClearVsSetInstanceValueConflict. Every conflict created takes a fresh id from the injected
 * generator; the no-overlap path creates nothing.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.Detectors;

using System.Diagnostics.CodeAnalysis;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Data.Conflicts.OverlappingOperations;
using Data.Conflicts.OverlappingOperations.InstanceValue;

/// <summary>
/// Детектор конфликтов при слиянии.
/// Находит подмножество конфликтующих операций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentOperationsConflictDetectorClearVsSetInstanceValue : ConcurrentOverlappingOperationsConflictDetector<
		ClearInstanceValueOperation, SetInstanceValueOperation>
{
	/// <summary>
	/// Called once for each conflict actually created, never when the pair does not overlap.
	/// </summary>
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	public ConcurrentOperationsConflictDetectorClearVsSetInstanceValue(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		// A null generator is rejected at construction instead of failing when the first conflict
		// is found.
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// Any overlapping pair returns true; only the shape of the conflict depends on the
	/// previous-overlapping lookup.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<ClearInstanceValueOperation> localOperation,
		OperationWithId<SetInstanceValueOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<ClearInstanceValueOperation, SetInstanceValueOperation> conflict)
	{
		// Операции не пересекаются только, если одно из значений пустое.
		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false )
		{
			// No conflict object is built and no id is drawn for a pair that does not overlap.
			conflict = null;
			return false;
		}

		// The local map is used because the clear is the local operation; the key is
		// localOperation.ToBase(), and a hit yields the SetInstanceValueOperation recorded as
		// previously overlapping that clear.
		if ( operationsMergeResult.OperationToPreviousOverlappingMapLocal
				.TryMapTo(localOperation.ToBase(), out SetInstanceValueOperation setInstanceValuePreviousOverlapping) )
		{
			// Локальная операция очистила, а операция сохранения значения перезаписала изменения.

			conflict = new SetClearVsSetInstanceValueConflict(
				_conflictIdGenerator.Generate(),
				localOperation.Operation,
				otherOperation.Operation,
				setInstanceValuePreviousOverlapping);

			// The three-operation conflict lets the mapped set be shown alongside the clear and
			// the concurrent set.
			return true;
		}

		// Локальная операция очистила, а операция сохранения значения установила свои изменения.

		conflict = new ClearVsSetInstanceValueConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		// Reached only for an overlapping pair with no mapped previous set, so the conflict holds
		// just the two concurrent operations.
		return true;
	}
}
