/*
 * Creates cached level data for product instances described as levels. ConfigureRouter routes
 * instances of any product through the level description type and passes on only the instance
 * description. CreateData wraps that description's Level in a LevelData.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Guard;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Потокобезопасный контроллер кэша для представления о созданном уровне.
    /// </summary>
    [ProductInstanceDataCacheController]
    internal sealed class ConcurrentLevelDataCacheController :
        IConcurrentProductInstanceCacheController<ILevelProductInstanceDescription, ILevelData>
    {
        #region Реализация интерфейса IConcurrentRepositoryCacheController<Description,Data>
        /// <inheritdoc />
        public IInstanceDescriptionRouter<ILevelProductInstanceDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));
            // Item2 is the level instance description; the product part of the routed pair is
            // dropped.
            return router.ForProducts<IAnyProductDescription>().ForInstances<ILevelProductInstanceDescription>().SelectLightweight(data => data.Item2);
        }
        #endregion

        #region Реализация интерфейса IConcurrentCacheController<Description,Data>
        /// <inheritdoc />
        public ILevelData CreateData(ILevelProductInstanceDescription description)
        {
            // A null description fails here, before Level is read.
            ThrowIf.Argument.IsNull(description, nameof(description));
            return new LevelData(description.Level);
        }
        #endregion
    }
}
