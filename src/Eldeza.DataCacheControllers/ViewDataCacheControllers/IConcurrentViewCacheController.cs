using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DataCacheControllers.ViewDataCacheControllers;

/// <summary>
/// Контроллер кэша данных вида: выбирает описания видов маршрутизатором и строит из них данные кэша.
/// </summary>
public interface IConcurrentViewCacheController<TDescription, out TData> : IConcurrentCacheController<TDescription, TData>
    where TData : class
{
    /// <summary>
    /// Настраивает маршрутизатор, который выбирает описания видов для кэша.
    /// </summary>
    IViewDescriptionRouter<TDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router);
}
