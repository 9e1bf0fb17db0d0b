/*
 * Builds a per-product summary of construction mappings from the construction index. The summary
 * holds the product name, the number of root constructions, the single root construction with its
 * placement when the index provides one, and a set of cache entries, one for each top instance
 * with a tree. Those entries come from the instance-level mapping cache, so this data refers to
 * cache entries rather than holding its own copies of the instance data. ConfigureRouter only
 * forwards the construction index router provider.
 */
using System;

using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.Constructions.Descriptions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.Constructions.RouterProviders;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Constructions.CacheControllers
{
    [ProductDataCacheController]
    sealed class ConcurrentProductConstructionMappingsCacheController
        : IConcurrentProductCacheController<ProductWithConstructionIndex, ProductConstructionMappingsData>
    {
        /// <summary>
        /// This is the instance-level mapping cache. Entries are fetched, or created, on demand
        /// while building product data.
        /// </summary>
        private readonly IConcurrentCacheAccess<InstanceConstructionMappingData> _instanceMappingDataCacheAccess;

        public ConcurrentProductConstructionMappingsCacheController(
            IConcurrentCacheAccess<InstanceConstructionMappingData> instanceMappingDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(instanceMappingDataCacheAccess, nameof(instanceMappingDataCacheAccess));

            _instanceMappingDataCacheAccess = instanceMappingDataCacheAccess;
        }

        public ProductConstructionMappingsData CreateData(ProductWithConstructionIndex data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            var constructionIndex = data.ConstructionIndex;

            // This is null when the index does not give a single root construction.
            var rootConstruction = GetSingleRootConstruction(constructionIndex);

            var topInstancesWithTree = ConstantSet.CreateBuilder<IDataCacheEntry<InstanceConstructionMappingData>>();

            foreach (var id in constructionIndex.SelectTopInstancesWithTree())
            {
                // GetOrAddDataCacheEntry creates the instance entry if it is missing. The typed id
                // is converted to an untyped one for the lookup.
                var instanceMapping = _instanceMappingDataCacheAccess.GetOrAddDataCacheEntry(id.AsUntyped());
                topInstancesWithTree.Add(instanceMapping);
            }

            return new ProductConstructionMappingsData(
                data.ProductName, constructionIndex.RootConstructionsCount,
                rootConstruction, topInstancesWithTree.MoveToConstant());
        }

        public IProductDescriptionRouter<ProductWithConstructionIndex> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router.From<IConstructionIndexRouterProvider, IProductDescriptionRouter<ProductWithConstructionIndex>>();
        }

        private static RootConstructionData GetSingleRootConstruction(ConstructionIndex constructionIndex)
        {
            // The result is null if the index reports no single root or cannot resolve the root
            // id. The caller stores that null in the summary.
            if (!constructionIndex.TryGetSingleRootConstruction(out var rootInstanceId) ||
                !constructionIndex.TryGetConstruction(rootInstanceId, out var rootConstruction))
            {
                return null;
            }

            // A resolved root construction must have a placement, otherwise creation fails with an
            // exception.
            if (!rootConstruction.TryGetPlacement(out var rootPlacement))
            {
                throw new InvalidOperationException("Placement is not known for the root construction");
            }

            return new RootConstructionData(rootConstruction.Product, rootPlacement);
        }
    }
}
