using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// An implementation of the concurrent cache controller for producing <see cref="IProductsWithMultipleStaticGraphicFamiliesData"/> collections data.
    /// </summary>
    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCacheController : IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithStaticGraphicDescription>, IProductsWithMultipleStaticGraphicFamiliesData>
    {
        #region IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithStaticGraphicDescription>,IProductsWithMultipleStaticGraphicFamiliesData> methods
        /// <summary>
        /// Creates a data object using the given <paramref name="data"/> data object.
        /// </summary>
        /// <param name="data">The data object from that the cached data is created.</param>
        /// <returns>
        /// A data object created using the given <paramref name="data"/> object.
        /// </returns>
        public IProductsWithMultipleStaticGraphicFamiliesData CreateData(IReadOnlyCollection<IProductWithStaticGraphicDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            // The dictionary is keyed by product id, so two descriptions with the same id make
            // ToDictionary throw. An empty input yields an empty dictionary.
            return new ProductsWithMultipleStaticGraphicFamiliesData(data.ToDictionary(d => d.Id, d => new ProductWithMultipleStaticGraphicFamilies(d.Name.Name, new ProductId(d.Id))));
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
        /// the controller a read-only collection of <see cref="IProductWithStaticGraphicDescription"/> type descriptions.
        /// </returns>
        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithStaticGraphicDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Only products with two or more meshes are routed, so a product with one mesh or none
            // never appears in this data. The filter runs on the lightweight descriptions before
            // CreateData is called.
            return router
                .With<IProductWithStaticGraphicDescription>(selector => selector
                                                                               .SelectProducts<IProductWithStaticGraphicDescription>()
                                                                               .WhereLightWeight(p => p.Meshes.Count > 1))
                .SelectLightweight(data => data.Item1);
        }
#endregion
    }
}
