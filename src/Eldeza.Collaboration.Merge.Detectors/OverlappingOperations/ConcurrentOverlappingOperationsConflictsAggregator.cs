using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collab.Resources;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations;

/// <summary>
/// Агрегатор детекторов конфликтов между операциями двух транзакций.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class
	ConcurrentOverlappingOperationsConflictsAggregator :
	IConcurrentMergedTransactionsConflictDetector<IOverlappingOperationsConflict>
{
	/// <summary>
	/// Keyed by the pair of operation types (a generic operation under its non-generic base), local
	/// first, so a detector for (A, B) is not used for (B, A).
	/// </summary>
	private readonly ConstantDictionary<OperationsTypes, IConcurrentOverlappingOperationsConflictDetector>
		_detectorByOperationsTypes;

	private readonly IConcurrentOperationsMerger _operationsMerger;

	/// <summary>
	/// Инициализирует экземпляр.
	/// </summary>
	/// <param name="detectors">
	/// Детекторы конфликтов отдельных пар операций.
	/// </param>
	/// <param name="operationsMerger">
	/// Объединитель операций между ветками истории проекта.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="detectors"/> is <see langword="null"/>.
	/// </exception>
	public ConcurrentOverlappingOperationsConflictsAggregator(
		IEnumerable<IConcurrentOverlappingOperationsConflictDetector> detectors,
		IConcurrentOperationsMerger operationsMerger)
	{
		Guard.ThrowIf.Argument.IsNull(operationsMerger);
		Guard.ThrowIf.Argument.IsNull(detectors);

		_operationsMerger = operationsMerger;
		// Each detector must declare a unique pair of types; two detectors for the same pair are
		// not expected here.
		_detectorByOperationsTypes = detectors.ToConstantDictionary(
			i => new OperationsTypes(i.LocalOperationType, i.OtherOperationType));
	}

	/// <inheritdoc />
	public MergeConflictsCategory Order => MergeConflictsCategory.OverlappingOperations;

	/// <inheritdoc />
	public IEnumerable<IMergeConflict> Detect(
		MergeSessionConfiguration sessionConfiguration,
		IMergeRepositoryReadAccess readAccess)
	{
		// Merging happens once per detection pass, and the same result is given to every detector
		// so they can consult the per-branch overlap maps.
		var operationsMergeResult =
			_operationsMerger.Merge(sessionConfiguration.MergedOperations);

		foreach (var operationsMergeConflict in operationsMergeResult.OperationsConflicts)
		{
			var operationsTypes = new OperationsTypes(
				operationsMergeConflict.LocalOperation.Operation.GetOperationType(),
				operationsMergeConflict.OtherOperation.Operation.GetOperationType());
			// Every overlapping pair must have a registered detector; a missing pair stops
			// detection with an error rather than letting a conflict go unreported.
			if (_detectorByOperationsTypes.TryGetValue(operationsTypes, out var detector) is false)
			{
				throw new InvalidOperationException(string.Format(
					format: ExceptionMessages.NoOperationsConflictDetectorFoundForOperationsTypes,
					arg0: operationsTypes.LocalOperationType,
					arg1: operationsTypes.OtherOperationType));
			}

			if (detector.TryDetect(
				    operationsMergeConflict,
				    operationsMergeResult,
				    out var conflict))
			{
				// Results are yielded lazily, so nothing is merged or checked until the caller
				// enumerates.
				yield return conflict;
			}
		}
	}

	/// <summary>
	/// Value equality of the two types makes this usable as a dictionary key.
	/// </summary>
	private readonly record struct OperationsTypes(Type LocalOperationType, Type OtherOperationType);
}
