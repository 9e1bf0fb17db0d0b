/*
 * Builds room option data from product data cache entries on top of
 * ConcurrentProductsWithFamilyCacheController. Its own code is a constructor that hands the
 * product data cache access to the base, and an override that wraps the entries it is given.
 */
namespace Eldeza.Bim.CacheControllers
{
    using System.Collections.Generic;
    using Eldeza.Bim.Descriptions;
    using Eldeza.DataCacheControllers;
    using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
    using Eldeza.Functional;
    using Eldeza.ModelsRepository.DataCache;

    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithRoomOptionCacheController
        : ConcurrentProductsWithFamilyCacheController<
            IProductWithRoomDescription,
            IProductsWithRoomOptionData>
    {
        public ConcurrentProductsWithRoomOptionCacheController(
            IConcurrentCacheAccess<IProductData> productDataCacheAccess) :
            base(
                productDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);
        }

        protected override IProductsWithRoomOptionData CreateDataByProducts(
            IReadOnlyList<IDataCacheEntry<IProductData>> entries)
        {
            Guard.ThrowIf.Argument.IsNull(entries);

            // The entry list is passed on unchanged, so its order and contents are exactly what
            // the caller supplies.
            return new ProductsWithRoomOptionData(entries);
        }
    }
}
