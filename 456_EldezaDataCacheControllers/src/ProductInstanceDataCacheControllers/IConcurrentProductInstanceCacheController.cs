using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;

/// <summary>
/// Контроллер кэша данных экземпляра изделия: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentProductInstanceCacheController<TDescription, out TData>
    where TData : class
{
    /// <summary>
    /// Строит данные кэша из выбранного описания.
    /// </summary>
    TData CreateData(TDescription data);

    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IInstanceDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
