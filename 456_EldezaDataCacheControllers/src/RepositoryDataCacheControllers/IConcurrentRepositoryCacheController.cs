using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.RepositoryDataCacheControllers;

/// <summary>
/// Контроллер кэша данных репозитория: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentRepositoryCacheController<TDescription, out TData>
    where TData : class
{
    /// <summary>
    /// Строит данные кэша из выбранного описания.
    /// </summary>
    TData CreateData(TDescription data);

    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IRepositoryDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
