using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.ProductDataCacheControllers;

/// <summary>
/// Контроллер кэша данных изделия: выбирает описания маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentProductCacheController<TDescription, out TData>
    where TData : class
{
    /// <summary>
    /// Строит данные кэша из выбранного описания.
    /// </summary>
    TData CreateData(TDescription data);

    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания для кэша.
    /// </summary>
    IProductDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
