namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные о текущей системе
/// </summary>
public interface ICurrentSystemData : IDataWithInnerEntries
{
    /// <summary>
    ///     Кеш данных текущей системы
    /// </summary>
    IDataCacheEntry<SystemData> CurrentSystem { get; }
}
