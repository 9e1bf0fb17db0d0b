using System.Collections.Generic;
using System.Linq;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// An implementation of the concurrent cache controller for producing <see cref="IProductsWithFamilyData"/> collections data.
    /// </summary>
    internal abstract partial class ConcurrentProductsWithFamilyCacheController<TProductDescription, TCacheData> : IConcurrentRepositoryCacheController<IReadOnlyCollection<TProductDescription>, TCacheData>
        where TProductDescription : class, IProductDescription 
        where TCacheData : class, IProductsWithFamilyData
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcurrentProductsWithFamilyCacheController{TProductDescription, TCacheData}"/> class.
        /// </summary>
        /// <param name="productDataCacheAccess">
        /// An instance of a type providing access to the product data cache
        /// of a given instance of an entire repository.
        /// </param>
        protected ConcurrentProductsWithFamilyCacheController(IConcurrentCacheAccess<IProductData> productDataCacheAccess)
        {
            // The access object is shared by every call of CreateData and is used for lookups
            // only; this controller does not own or dispose it.
            Guard.ThrowIf.Argument.IsNull(productDataCacheAccess, nameof(productDataCacheAccess));
            _productDataCacheAccess = productDataCacheAccess;
        }
        #endregion

        #region IConcurrentRepositoryCacheController<IReadOnlyCollection<TProductDescription>,TCacheData> methods
        /// <summary>
        /// Creates a data object using the given <paramref name="data"/> data object.
        /// </summary>
        /// <param name="data">The data object from that the cached data is created.</param>
        /// <returns>
        /// A data object created using the given <paramref name="data"/> object.
        /// </returns>
        public TCacheData CreateData(IReadOnlyCollection<TProductDescription> data)
        {
            // An empty collection still produces a data object, built from an empty list of
            // entries.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            // Each description is resolved by its id through GetOrAddDataCacheEntry, so a product
            // not yet in the product cache gets an entry added here. The list keeps the order of
            // the routed collection, and descriptions with the same id yield the entry for that id
            // more than once.
            return CreateDataByProducts(
                       data
                           .Select(d => _productDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(d.Id)))
                           .ToList());
        }

        /// <summary>
        /// Configures the given <paramref name="router"/> router so that it will provide
        /// the controller with the necessary data.
        /// </summary>
        /// <param name="router">
        /// A router which must be configured to be able to provide the controller with
        /// the necessary data.
        /// </param>
        /// <returns>
        /// An instance of the same type as <paramref name="router"/>
        /// to which the description has already been added and is configured to pass
        /// the controller a read-only collection of <typeparamref name="TProductDescription"/> type descriptions.
        /// </returns>
        public IRepositoryDescriptionRouter<IReadOnlyCollection<TProductDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Only descriptions of TProductDescription are routed here, and only the first element
            // of the routed tuple reaches CreateData.
            return router
                .With<TProductDescription>(selector => selector.SelectProducts<TProductDescription>())
                .SelectLightweight(data => data.Item1);
        }
#endregion
    }
}
