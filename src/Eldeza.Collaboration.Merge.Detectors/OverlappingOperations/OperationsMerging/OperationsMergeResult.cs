using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

/// <summary>
/// Контейнер для регистрации операций, перекрывающихся в течение одной чистоты между операциями различных веток.
/// </summary>
/// <param name="OperationsConflicts">
/// Список конфликтов между операциями двух веток истории проекта.
/// Это операции, которые перекрываются в течение одной чистоты.
/// </param>
/// <param name="OperationToPreviousOverlappingMapLocal">
/// Карта соответствия между операциями коммита текущего устройства
/// и предыдущими по перекрытию операциями.
/// </param>
/// <param name="OperationToPreviousOverlappingMapOther">
/// Карта соответствия между операциями коммита другого устройства
/// и предыдущими по перекрытию операциями.
/// </param>
internal readonly record struct OperationsMergeResult(
	ConstantList<OperationsMergeConflict> OperationsConflicts,
	OperationToPreviousOverlappingMap OperationToPreviousOverlappingMapLocal,
	OperationToPreviousOverlappingMap OperationToPreviousOverlappingMapOther);
