using Eldeza.Collaboration.Merge.Operations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

/// <summary>
/// Карта соответствия между операциями коммитов ветки
/// и предыдущими операциями по перекрытию, то есть зарегистрированными ранее.
/// </summary>
internal readonly partial record struct OperationToPreviousOverlappingMap
{
	/// <summary>
	/// Maps an operation to the earlier overlapping operation in the same branch; the first
	/// operation on an item has no entry.
	/// </summary>
	private readonly ConstantDictionary<OperationId, OperationId> _map;
	private readonly MergedOperations _mergedOperations;

	/// <summary>
	/// Инициализирует экземпляр.
	/// </summary>
	/// <param name="map">
	/// Соответствия.
	/// </param>
	/// <param name="mergedOperations">
	/// Группированные операции двух веток транзакций.
	/// </param>
	/// <exception cref="ArgumentException">
	/// <paramref name="map"/> is uninitialized.
	/// </exception>
	public OperationToPreviousOverlappingMap(
		ConstantDictionary<OperationId, OperationId> map,
		MergedOperations mergedOperations)
	{
		// A default ConstantDictionary is rejected, since a default struct of this record would
		// hold no usable map.
		Guard.ThrowIf.Argument.IsStructNotInitialized(map.IsValid);
		_map = map;
		_mergedOperations = mergedOperations;
	}
}
