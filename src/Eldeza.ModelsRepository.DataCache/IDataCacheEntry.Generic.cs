namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Кеш записи
/// </summary>
/// <typeparam name="TData">Тип данных</typeparam>
public interface IDataCacheEntry<out TData> : IDataCacheEntry where TData : class
{
    /// <summary>
    ///     Получает кеш
    /// </summary>
    /// <returns>кеш</returns>
    TData GetData();
}
