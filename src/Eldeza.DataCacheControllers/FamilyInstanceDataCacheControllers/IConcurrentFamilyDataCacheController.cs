using Eldeza.DescriptionRouters.DescriptionRouters;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

/// <summary>
/// Контроллер кэша данных семейства: выбирает фасады семейств маршрутизаторами и строит из них данные кэша.
/// </summary>
public interface IConcurrentFamilyDataCacheController<TFamilyFacade, out TData>
    : IConcurrentCacheController<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFamilyFacade>, TData>
    where TData : class
{
    /// <summary>
    /// Настраивает маршрутизаторы семейств, каждый из которых выбирает фасады для кэша.
    /// </summary>
    ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFamilyFacade>>> ConfigureRouters(
        IRepositoryDescriptionRouterWithNoneData router);
}
