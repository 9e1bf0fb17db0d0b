using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;

/// <summary>
/// Контроллер кэша данных экземпляра изделия: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentProductInstanceCacheController<TDescription, out TData> : IConcurrentCacheController<TDescription, TData>
    where TData : class
{
    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IInstanceDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
