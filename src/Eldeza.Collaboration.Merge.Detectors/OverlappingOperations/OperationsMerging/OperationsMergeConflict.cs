using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

/// <summary>
/// Конфликт объединения операции.
/// </summary>
/// <param name="LocalOperation">
/// Операция коммита текущего устройства.
/// </param>
/// <param name="OtherOperation">
/// Операция коммита другого устройства.
/// </param>
internal readonly record struct OperationsMergeConflict(
	OperationWithId<Operation> LocalOperation,
	OperationWithId<Operation> OtherOperation);
