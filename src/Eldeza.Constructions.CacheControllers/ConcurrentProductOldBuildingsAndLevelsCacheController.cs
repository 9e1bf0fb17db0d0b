/*
 * Flags whether a non-construction product has any top-level old level or old building instances.
 * ConfigureRouter attaches both selections and reduces them to one bool. CreateData maps that bool
 * to one of two shared values, so no new object is created for each product.
 */
using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.ModelsRepository.DataCache.Constructions;

namespace Eldeza.Constructions.CacheControllers
{
    [ProductDataCacheController]
    sealed class ConcurrentProductOldBuildingsAndLevelsCacheController
    : IConcurrentProductCacheController<bool, ProductOldBuildingsAndLevelsData>
    {
        public ProductOldBuildingsAndLevelsData CreateData(bool hasOldBuildingOrLevelInstances) =>
            hasOldBuildingOrLevelInstances
                ? ProductOldBuildingsAndLevelsData.WithOldBuildingOrLevelInstances
                : ProductOldBuildingsAndLevelsData.WithoutOldBuildingOrLevelInstances;

        public IProductDescriptionRouter<bool> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router.ForProducts<INonConstructionProductDescription>()
                .With(product => product.SelectTopInstances<IOldLevelInstanceDescription>())
                .With(product => product.SelectTopInstances<IOldBuildingInstanceDescription>())
                .SelectLightweight(data => data.Item2.Item1.Count > 0 || data.Item1.Count > 0);
        }
    }
}
