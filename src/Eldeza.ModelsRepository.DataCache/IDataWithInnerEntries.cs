namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Представляет данные, которые имееются внутренние кеши записи
/// </summary>
public interface IDataWithInnerEntries
{
    /// <summary>
    ///     Внутренние кеши записи
    /// </summary>
    IEnumerable<IDataCacheEntry<object>> InnerCacheEntries { get; }
}
