using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Контроллер данных продуктовых экземпляров для создания объектов <see cref="ICurrentSystemData"/>.
/// </summary>
[ProductInstanceDataCacheController]
internal sealed class ConcurrentCurrentSystemDataCacheController :
    IConcurrentProductInstanceCacheController<IInstanceWithCurrentSystemDescription, ICurrentSystemData>
{
    /// <summary>
    /// System data is shared through its own cache, so many instances pointing at one system reuse
    /// a single entry.
    /// </summary>
    private readonly IConcurrentCacheAccess<SystemData> _systemDataCacheAccess;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="systemDataCacheAccess">Кэш данных систем.</param>
    public ConcurrentCurrentSystemDataCacheController(
        IConcurrentCacheAccess<SystemData> systemDataCacheAccess)
    {
        _systemDataCacheAccess = systemDataCacheAccess.ThrowIfArgumentIsNull(nameof(systemDataCacheAccess));
    }

    /// <summary>
    /// Создать данные продуктового экземпляра.
    /// </summary>
    /// <param name="data">Данные, необходимые для создания данных продуктового экземпляра.</param>
    /// <returns>
    /// Созданные данные продуктового экземпляра.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="data"/> есть <see langword="null"/>.</para>
    /// </exception>
    public ICurrentSystemData CreateData(IInstanceWithCurrentSystemDescription data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // An empty system id means no current system is selected; the data is then built with a
        // null entry rather than a cache lookup keyed by an empty id.
        var currentSystem = data.CurrentSystem;
        if (currentSystem.SystemId == RepositoryObjectId.Empty)
            return new CurrentSystemData(null);
        
        return new CurrentSystemData(GetSystem(currentSystem));
    }

    /// <summary>
    /// Сконфигурировать <see cref="IInstanceDescriptionRouter{TData}"/> для получения данных продуктовых экземпляров.
    /// </summary>
    /// <param name="router">
    /// <see cref="IRepositoryDescriptionRouterWithNoneData"/>, из которого нужно получить данные продуктовых 
    /// экземпляров.
    /// </param>
    /// <returns>
    /// <see cref="IInstanceDescriptionRouter{TData}"/>, возвращающий данные продуктовых экземпляров.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Аргумент <paramref name="router"/> == null.
    /// </exception>
    public IInstanceDescriptionRouter<IInstanceWithCurrentSystemDescription> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        // Any product whose instances describe a current system is routed here; only the instance
        // description is passed to CreateData.
        return router.ThrowIfArgumentIsNull(nameof(router))
            .ForProducts<IAnyProductDescription>()
                .ForInstances<IInstanceWithCurrentSystemDescription>()
            .SelectLightweight(data => data.Item2);
    }

    /// <summary>
    /// Systems are cached per instance, so the system id is wrapped in an InstanceId to match that
    /// cache's key.
    /// </summary>
    private IDataCacheEntry<SystemData> GetSystem(ICurrentSystemSelection currentSystem)
    {
        return _systemDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(currentSystem.SystemId));
    }
}
