using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
///     Провайдер <see cref="IStampData" /> ячейки документации
/// </summary>
public interface IConcurrentStampPartDataChannel
{
    /// <summary>
    ///     Записывает в канал данные ячейки
    /// </summary>
    /// <param name="partId">Id части ячейки документации</param>
    /// <param name="facade">Фасад штампа документации</param>
    /// <param name="texts">slice текста для заделения.</param>
    /// <param name="isPlacementOverridden">
    ///     Признак включения режима переопределения. То есть если в ячейке используется складной
    ///     штамп и включено переопределение, то весь нижний входящий в ячейку штамп будет проигнорирован.
    /// </param>
    IDataCacheEntry<IStampData> PushData(
        StampPartId partId,
        IStamp facade,
        StampSourceTexts texts,
        bool isPlacementOverridden);

    /// <summary>
    ///     Сбрасывает данные ячейки
    /// </summary>
    void ClearData(StampPartId partId);
}
