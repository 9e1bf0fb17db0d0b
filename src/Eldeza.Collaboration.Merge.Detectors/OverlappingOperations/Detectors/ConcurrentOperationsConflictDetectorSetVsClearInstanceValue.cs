/*
 * Detects a conflict when a local SetInstanceValueOperation and a concurrent
 * ClearInstanceValueOperation overlap. It mirrors the clear-versus-set detector: because the clear
 * is now on the other side, it looks the other operation up in
 * OperationToPreviousOverlappingMapOther. A hit builds a SetVsSetClearInstanceValueConflict
 * carrying the mapped set as a third operation, and a miss builds a two-operation
 * SetVsClearInstanceValueConflict. Each conflict draws one id from the injected generator.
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
internal sealed class ConcurrentOperationsConflictDetectorSetVsClearInstanceValue : ConcurrentOverlappingOperationsConflictDetector<
		SetInstanceValueOperation, ClearInstanceValueOperation>
{
	/// <summary>
	/// Consulted only after an overlap is confirmed, once per conflict.
	/// </summary>
	private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;


	/// <summary>
	/// Takes the single dependency from the container; the detector holds no other state.
	/// </summary>
	public ConcurrentOperationsConflictDetectorSetVsClearInstanceValue(
		IConcurrentMergeConflictIdGenerator conflictIdGenerator)
	{
		// Guards construction so TryDetect can use the generator without a null check.
		Guard.ThrowIf.Argument.IsNull(conflictIdGenerator);

		_conflictIdGenerator = conflictIdGenerator;
	}


	/// <summary>
	/// Returns true for any overlapping pair; the map lookup decides only which conflict type is
	/// built.
	/// </summary>
	protected override bool TryDetect(
		OperationWithId<SetInstanceValueOperation> localOperation,
		OperationWithId<ClearInstanceValueOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		[MaybeNullWhen(false)] out IOverlappingOperationsConflict<SetInstanceValueOperation, ClearInstanceValueOperation> conflict)
	{
		// Операции не пересекаются только, если одно из значений пустое.
		if ( localOperation.Operation.IsOverlaps(otherOperation.Operation) is false )
		{
			// A non-overlapping set and clear are merged freely, and no id is consumed.
			conflict = null;
			return false;
		}

		// The other map is used here, with otherOperation.ToBase() as the key, because the clear
		// belongs to the other side; swapping it for the local map would look up the wrong
		// operation.
		if ( operationsMergeResult.OperationToPreviousOverlappingMapOther
				.TryMapTo(otherOperation.ToBase(), out SetInstanceValueOperation setInstanceValuePreviousOverlapping) )
		{
			// Локальная операция сохранения значения перезаписала изменения, сделанные операцией очистки.

			conflict = new SetVsSetClearInstanceValueConflict(
				_conflictIdGenerator.Generate(),
				localOperation.Operation,
				otherOperation.Operation,
				setInstanceValuePreviousOverlapping);

			// The conflict includes the previously overlapping set so all three operations are
			// available to resolve it.
			return true;
		}

		// Локальная операция сохранения значения установила своё значение, сделанные операцией очистки значения.

		conflict = new SetVsClearInstanceValueConflict(
			_conflictIdGenerator.Generate(),
			localOperation.Operation,
			otherOperation.Operation);

		// Overlapping pair with no mapped previous set: only the local set and the concurrent
		// clear are recorded.
		return true;
	}
}
