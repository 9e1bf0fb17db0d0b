namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// План вставки прямого сегмента трассы в какой-либо контур
/// </summary>
/// <param name="Placement">
/// План размещения сегмента трассы. Должны быть указаны если целевой контур порядка N > 0 (не инициатор)
/// </param>
/// <param name="ConnectionToPreviousTrace">
/// Присоединение к предыдущей трассе. Можно указать <c>null</c> только в случае если вставка трассы производится в инициатор
/// </param>
public readonly record struct TraceSegmentInsertionPlan(TraceSegmentPlacement? Placement, TraceSegmentConnection? ConnectionToPreviousTrace);
