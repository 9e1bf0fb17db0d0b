using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

/// <summary>
/// Контроллер кэшей фасадов предопределённых семейств: выбирает фасады семейств изделий, экземпляров и видов.
/// </summary>
public interface IConcurrentPredefinedFamilyFacadeCacheController : IConcurrentCacheController<IPredefinedFamilyFacade, IPredefinedFamilyFacade>
{
    /// <summary>
    /// Настраивает маршрутизаторы семейств, каждый из которых выбирает фасады для кэшей.
    /// </summary>
    ConstantList<IFamilyDescriptionRouter<IPredefinedFamilyFacade>> ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router);
}
