using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.RepositoryDataCacheControllers;

/// <summary>
/// Контроллер кэша данных репозитория: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentRepositoryCacheController<TDescription, out TData> : IConcurrentCacheController<TDescription, TData>
    where TData : class
{
    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IRepositoryDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
