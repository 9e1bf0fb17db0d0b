using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DataCacheControllers;

/// <summary>
/// Доступ к записям кэша данных, которые заполняют контроллеры кэша.
/// </summary>
public interface IConcurrentCacheAccess<out TData>
    where TData : class
{
    /// <summary>
    /// Возвращает запись кэша объекта с указанным идентификатором, создавая её (ещё без данных), если её нет.
    /// </summary>
    IDataCacheEntry<TData> GetOrAddDataCacheEntry(InstanceId instanceId);
}
