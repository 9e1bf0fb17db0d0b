using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// An implementation of the concurrent cache controller for producing <see cref="IProductsWithDwgViewTemplateOptionData"/> data.
    /// </summary>
    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithDwgViewTemplateOptionCacheController : ConcurrentProductsWithFamilyCacheController<IProductWithDwgViewTemplateOptionDescription, IProductsWithDwgViewTemplateOptionData>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentProductsWithDwgViewTemplateOptionCacheController"/> class.
        /// </summary>
        /// <param name="productDataCacheAccess">
        /// An instance of a type providing access to the product data cache
        /// of a given instance of an entire repository.
        /// </param>
        public ConcurrentProductsWithDwgViewTemplateOptionCacheController(IConcurrentCacheAccess<IProductData> productDataCacheAccess)
            : base(productDataCacheAccess)
        {
            // The base constructor has already run by this point, so this second check never fires
            // for null; the base class performs the same guard before storing the access object.
            Guard.ThrowIf.Argument.IsNull(productDataCacheAccess, nameof(productDataCacheAccess));
        }
        #endregion

        #region ConcurrentProductsWithFamilyCacheController<IProductWithDwgViewTemplateOptionDescription,IProductsWithDwgViewTemplateOptionData> methods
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
        protected override IProductsWithDwgViewTemplateOptionData CreateDataByProducts(IReadOnlyList<IDataCacheEntry<IProductData>> entries)
        {
            // The base class always passes a list built from the routed descriptions, so an empty
            // list is possible but null comes only from a direct caller.
            Guard.ThrowIf.Argument.IsNull(entries, nameof(entries));
            // Each entry is a shared cache entry obtained from the repository product cache, so
            // the resulting data refers to cached product data rather than copying descriptions.
            return new ProductsWithDwgViewTemplateOptionData(entries);
        }
        #endregion
    }
}
