using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache.Constructions;

namespace Eldeza.Constructions.CacheControllers
{
    /// <summary>
    /// Caches, for each construction product, the kind, number and name of the construction it stands for.
    /// </summary>
    [ProductDataCacheController]
    sealed class ConcurrentProductConstructionDataCacheController
        : IConcurrentProductCacheController<IConstructionProductDescription, ProductConstructionData>
    {
        public ProductConstructionData CreateData(IConstructionProductDescription data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            var construction = data.ConstructionFamilies.Single();

            return new ProductConstructionData(
                ConstructionKinds.GetKind(construction.GetType()), construction.Number, construction.Name);
        }

        public IProductDescriptionRouter<IConstructionProductDescription> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router
                .ForProducts<IConstructionProductDescription>()
                .WhereLightweight(data => data.Item2.ConstructionFamilies.Count == 1)
                .SelectLightweight(data => data.Item2);
        }
    }
}
