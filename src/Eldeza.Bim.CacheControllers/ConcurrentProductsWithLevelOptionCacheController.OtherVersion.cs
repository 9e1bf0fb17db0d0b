using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// An implementation of the concurrent cache controller for producing <see cref="IProductsWithLevelOptionData"/> collections data.
    /// </summary>
    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithLevelOptionCacheController : ConcurrentProductsWithFamilyCacheController<IProductWithLevelDescription, IProductsWithLevelOptionData>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentProductsWithLevelOptionCacheController"/> class.
        /// </summary>
        /// <param name="productDataCacheAccess">
        /// An instance of a type providing access to the product data cache
        /// of a given instance of an entire repository.
        /// </param>
        public ConcurrentProductsWithLevelOptionCacheController(IConcurrentCacheAccess<IProductData> productDataCacheAccess)
            : base(productDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(productDataCacheAccess, nameof(productDataCacheAccess));
        }
        #endregion

        #region ConcurrentProductsWithFamilyCacheController<IProductWithLevelDescription,IProductsWithLevelOptionData> methods
        /// <summary>
        /// <para>Creates data combining products to construct a data object that is used by the cache store.</para>
        /// Inheritors must ensure that the method throws an exception,
        /// if it is called by anyone other than a cache store.
        /// </summary>
        /// <param name="entries">
        /// A collection contained data of products forming an object to create.
        /// </param>
        /// <returns>
        /// A data object created using data of given products.
        /// </returns>
        protected override IProductsWithLevelOptionData CreateDataByProducts(IReadOnlyList<IDataCacheEntry<IProductData>> entries)
        {
            Guard.ThrowIf.Argument.IsNull(entries, nameof(entries));
            return new ProductsWithLevelOptionData(entries);
        }
        #endregion
    }
}
