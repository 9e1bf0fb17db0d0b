using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;
using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations;

/// <summary>
/// Базовый класс детекторов конфликтов между операциями двух транзакций.
/// </summary>
/// <typeparam name="TLocalOperation">
/// Тип операции коммита текущего устройства.
/// </typeparam>
/// <typeparam name="TOtherOperation">
/// Тип операции коммита другого устройства.
/// </typeparam>
internal abstract class ConcurrentOverlappingOperationsConflictDetector<TLocalOperation, TOtherOperation> :
	IConcurrentOverlappingOperationsConflictDetector
	where TLocalOperation : Operation
	where TOtherOperation : Operation
{
	/// <inheritdoc/>
	public Type LocalOperationType => typeof(TLocalOperation);

	/// <inheritdoc/>
	public Type OtherOperationType => typeof(TOtherOperation);

	/// <inheritdoc/>
	public bool TryDetect(
		OperationsMergeConflict operations,
		OperationsMergeResult operationsMergeResult,
		out IOverlappingOperationsConflict? conflict)
	{
		// The untyped pair is narrowed to this detector's operation types; the aggregator picks a
		// detector by the exact runtime types of both operations, so the casts match by
		// construction.
		var result = TryDetect(
			operations.LocalOperation.To<TLocalOperation>(),
			operations.OtherOperation.To<TOtherOperation>(),
			operationsMergeResult,
			out var conflictTyped);
		// The typed conflict is exposed through the untyped interface; when no conflict is found
		// it stays null and the result is false.
		conflict = conflictTyped;
		return result;
	}

	/// <summary>
	/// Пытается определить конфликт между операциями.
	/// </summary>
	/// <param name="localOperation">
	/// Операция коммита текущего устройства.
	/// </param>
	/// <param name="otherOperation">
	/// Операция коммита другого устройства.
	/// </param>
	/// <param name="operationsMergeResult">
	/// Контейнер для регистрации фактов перекрытия операций в течение одной чистоты.
	/// </param>
	/// <param name="conflict">
	/// Возвращает найденный конфликт между операциями. Или <see langword="null"/>, если конфликт не найден.
	/// </param>
	/// <returns>
	/// <see langword="true"/>, если конфликт найден, иначе <see langword="false"/>.
	/// </returns>
	protected abstract bool TryDetect(
		OperationWithId<TLocalOperation> localOperation,
		OperationWithId<TOtherOperation> otherOperation,
		OperationsMergeResult operationsMergeResult,
		out IOverlappingOperationsConflict<TLocalOperation, TOtherOperation>? conflict);
}

/// <summary>
/// Базовый класс детекторов конфликтов между операциями двух транзакций.
/// </summary>
/// <typeparam name="TOperation">
/// Тип унифицированной операции.
/// </typeparam>
internal abstract class ConcurrentOverlappingOperationsConflictDetector<TOperation> :
	ConcurrentOverlappingOperationsConflictDetector<TOperation, TOperation>
	where TOperation : Operation
{
}
