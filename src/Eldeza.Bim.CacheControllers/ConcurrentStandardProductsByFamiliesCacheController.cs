/*
 * Builds repository-wide data mapping each product family type to its standard products, as
 * reported by the injected provider. The input is None and ConfigureRouter returns the router
 * unchanged, so the result depends on the provider and not on any product or view description.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using static Guard.ThrowIf;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ServerUtils.ProgramRepository.Products;

namespace Eldeza.Bim.CacheControllers
{
    [RepositoryDataCacheController]
    internal sealed partial class ConcurrentStandardProductsByFamiliesCacheController :
        IConcurrentRepositoryCacheController<None,
            IStandardProductsByFamiliesTypeData>
    {
        public ConcurrentStandardProductsByFamiliesCacheController(
            IConcurrentStandardProductsRepositoryDataProvider
                standardProductsRepositoryDataProvider)
        {
            // A null provider fails construction, so CreateData can call it directly.
            Argument.IsNull(standardProductsRepositoryDataProvider, nameof(standardProductsRepositoryDataProvider));

            _standardProductsRepositoryDataProvider = standardProductsRepositoryDataProvider;
        }

        #region IConcurrentRepositoryCacheController

        public IStandardProductsByFamiliesTypeData CreateData(None data)
        {
            // Filled fresh on each call from the provider's current family-to-products pairs.
            Dictionary<Type, IStandardProductsData> standardProducts = new();

            foreach (var pair in _standardProductsRepositoryDataProvider.GetProductsByFamilies())
            {
                // Dictionary.Add throws if the provider yields the same family type twice. Each
                // value is wrapped in StandardProductsData before being stored.
                standardProducts.Add(pair.Key, new StandardProductsData(pair.Value));
            }

            return new StandardProductsByFamiliesTypeData(standardProducts);
        }

        public IRepositoryDescriptionRouter<None> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Argument.IsNull(router, nameof(router));

            // No products or views are selected; the None router already has the
            // IRepositoryDescriptionRouter<None> shape the interface requires.
            return router;
        }

        #endregion
    }
}
