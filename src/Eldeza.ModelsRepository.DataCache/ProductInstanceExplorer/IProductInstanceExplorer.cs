using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Обозреватель экземпляра изделия.
/// </summary>
public interface IProductInstanceExplorer
{
    /// <summary>
    ///     Обогащает данные изделия дополнительными фрагментами данных.
    /// </summary>
    /// <param name="productInstanceData">Базовые данные экземпляра изделия.</param>
    /// <param name="enriched">Обогащенные данные экземпляра изделия.</param>
    /// <typeparam name="TFragment">Тип обогащения (фрагмента).</typeparam>
    /// <returns> Получены ли данные парсинга </returns>
    bool TryEnrichWithFragment<TFragment>(IProductInstanceData productInstanceData,
                                          [MaybeNullWhen(false)] out IEnrichedProductInstanceData<TFragment> enriched)
        where TFragment : class;

    /// <summary>
    ///     Пытается получить фрагмент данных экземпляра изделия.
    /// </summary>
    /// <param name="fragment"> Фрагмент, который был найден. </param>
    /// <typeparam name="TFragment"> Тип фрагмента. </typeparam>
    /// <returns> Получены ли данные парсинга. </returns>
    bool TryGetFragment<TFragment>([MaybeNullWhen(false)] out TFragment fragment) where TFragment : class;

    /// <summary>
    ///     Получает фрагмент данных экземпляра изделия или указанное значение, если операция неудачна.
    /// </summary>
    /// <param name="defaultValue"> Значение по умолчанию. </param>
    /// <typeparam name="TFragment"> Тип фрагмента. </typeparam>
    /// <returns> Фрагмент или defaultValue. </returns>
    TFragment? GetFragmentOrDefault<TFragment>(TFragment? defaultValue) where TFragment : class;

    /// <summary>
    ///     Убеждается, что фрагмент данных загружен.
    /// </summary>
    /// <typeparam name="TFragment"> Тип фрагмента. </typeparam>
    /// <remarks>Если для фрагмента определена запись инвалидации, то все его зависимости тоже должны быть загружены.</remarks>
    void EnsureLoaded<TFragment>() where TFragment : class;

    /// <summary>
    ///     Получает запись кеша, представляющего данные, используемые для отрисовки экземпляра изделия,
    ///     обогащенного дополнительными фрагментами данных.
    /// </summary>
    /// <param name="productInstanceData">Базовые данные экземпляра изделия.</param>
    /// <param name="configurator">Конфигуратор фрагментов данных.</param>
    /// <returns> Запись кеша. </returns>
    IDataCacheEntry<IProductInstanceDrawingData> GetEnrichedDrawingDataCacheEntry(
        IDataCacheEntry<IProductInstanceData> productInstanceData,
        Action<IProductInstanceDataEnrichmentConfigurator> configurator);
}
