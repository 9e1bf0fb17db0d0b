using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Кеш записи
/// </summary>
public interface IDataCacheEntry
{
    /// <summary>
    ///     Id кешA
    /// </summary>
    InstanceId Id { get; }

    /// <summary>
    ///     Тип интерфейса данных кеша
    /// </summary>
    Type DataIfaceId { get; }
}
