/*
 * Builds a repository-wide list of products that have a construction. Each product is paired with
 * the cache entry for its product data and a construction kind derived from its actual family
 * type. ConfigureRouter selects every product description of that interface and passes on just the
 * collection. CreateData walks the collection and looks up or creates the product entries through
 * the injected product data cache.
 */
using System.Collections.Generic;

using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.CacheControllers
{
    [RepositoryDataCacheController]
    sealed class ConcurrentProductsWithConstructionCacheController
        : IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithConstructionDescription>, ProductsWithConstructionData>
    {
        /// <summary>
        /// This is the product-level data cache. Entries are fetched, or created, for each product
        /// while the list is built.
        /// </summary>
        private readonly IConcurrentCacheAccess<IProductData> _productDataCacheAccess;

        public ConcurrentProductsWithConstructionCacheController(
                IConcurrentCacheAccess<IProductData> productDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(productDataCacheAccess, nameof(productDataCacheAccess));

            _productDataCacheAccess = productDataCacheAccess;
        }

        public ProductsWithConstructionData CreateData(IReadOnlyCollection<IProductWithConstructionDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // Capacity equals the input count. Items are added in the order the collection
            // enumerates them.
            var productsWithConstructionBuilder = ConstantList.CreateBuilder<ProductWithConstruction>(data.Count);

            foreach (var product in data)
            {
                // GetOrAddDataCacheEntry creates the product entry if it is missing. The product
                // id is wrapped in an InstanceId for the lookup.
                var productEntry = _productDataCacheAccess.GetOrAddDataCacheEntry(
                    new InstanceId(product.Id));

                // The kind is chosen only from ActualFamilyType, through
                // ConstructionKinds.GetKind.
                var kind = ConstructionKinds.GetKind(product.ConstructionPresence.ActualFamilyType);

                productsWithConstructionBuilder.Add(
                    new ProductWithConstruction(productEntry, kind));
            }

            return new ProductsWithConstructionData(productsWithConstructionBuilder.MoveToConstant());
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithConstructionDescription>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router
                .With(selector => selector.SelectProducts<IProductWithConstructionDescription>())
                .SelectLightweight(data => data.Item1);
        }
    }
}
