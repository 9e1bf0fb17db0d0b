namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Where a table line takes its weight from; only Explicit uses a weight set directly on the line.
/// </summary>
public enum TableLineWeightSource
{
    /// <summary>
    /// Из настроек таблицы
    /// </summary>
    ByTableSettings,

    /// <summary>
    /// Явное задание
    /// </summary>
    Explicit,

    /// <summary>
    /// Линия отсутствует
    /// </summary>
    NoLine,

    /// <summary>
    /// По текущему слою
    /// </summary>
    ByLayer,

    /// <summary>
    /// По свойствам БЛОКа
    /// </summary>
    ByBlock,

    /// <summary>
    /// По типу линии
    /// </summary>
    ByLineType,

    /// <summary>
    /// По умолчанию
    /// </summary>
    ByDefault,

    /// <summary>
    /// По типу элемента
    /// </summary>
    ByStyle,

    /// <summary>
    /// Taken from a parametric line type.
    /// </summary>
    ByParametricLineType
}
