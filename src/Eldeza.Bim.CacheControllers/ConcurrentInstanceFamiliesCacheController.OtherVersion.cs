/*
 * Builds cached data for a product instance that is described together with all its families.
 * ConfigureRouter narrows the router to instances of any product whose description carries every
 * family, and it hands CreateData only the instance description. CreateData passes the
 * description's id and its predefined and custom family collections to the injected creator, which
 * produces the stored object. The controller keeps no state besides that creator, which is set
 * once in the constructor.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Контроллер кэша для экземпляра, полностью описанного с семействами.
    /// </summary>
    [ProductInstanceDataCacheController]
    internal sealed class ConcurrentInstanceFamiliesCacheController :
        IConcurrentProductInstanceCacheController<IInstanceDescriptionWithEveryFamily, IInstanceWithEveryFamily>
    {
        /// <summary>
        /// Создатель данных объекта, полностью описанного с семействами.
        /// </summary>
        private readonly IConcurrentObjectsWithEveryFamilyCreator      _creator;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="creator">Создатель данных объекта, полностью описанного с семействами.</param>
        public ConcurrentInstanceFamiliesCacheController(IConcurrentObjectsWithEveryFamilyCreator creator)
        {
            // A null creator is rejected here, so CreateData can call it without a check.
            ThrowIf.Argument.IsNull(creator, nameof(creator));
            _creator = creator;
        }

        #region Реализация интерфейса IConcurrentRepositoryCacheController<Description,Data>
        /// <inheritdoc />
        public IInstanceDescriptionRouter<IInstanceDescriptionWithEveryFamily> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));
            // Item2 is the instance description; the product description in Item1 is not passed on
            // to CreateData.
            return router.ForProducts<IAnyProductDescription>().ForInstances<IInstanceDescriptionWithEveryFamily>().SelectLightweight(data => data.Item2);
        }
        #endregion

        #region Реализация интерфейса IConcurrentCacheController<Description,Data>
        /// <inheritdoc />
        public IInstanceWithEveryFamily CreateData(IInstanceDescriptionWithEveryFamily data)
        {
            ThrowIf.Argument.IsNull(data, nameof(data));
            // Both family collections are wrapped with ToReadOnly before the call, so the creator
            // receives read-only collections rather than the description's own collection types.
            return _creator.CreateInstanceWithEveryFamily(data.Id, data.PredefinedFamilies.ToReadOnly(), data.CustomFamilies.ToReadOnly());
        }
        #endregion
    }
}
