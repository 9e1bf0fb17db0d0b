using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.ProductDataCacheControllers;

/// <summary>
/// Контроллер кэша данных изделия: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentProductCacheController<TDescription, out TData> : IConcurrentCacheController<TDescription, TData>
    where TData : class
{
    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IProductDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
