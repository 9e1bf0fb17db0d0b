/*
 * Keeps one repository-wide cache of template product data. Because the key type is None there is
 * a single entry, built by wrapping whatever the injected provider returns.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ServerUtils.ProgramRepository.Products;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Functional;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Bim.CacheControllers
{
    [RepositoryDataCacheController]
    public sealed class ConcurrentTemplateProductsDataCacheController :
        IConcurrentRepositoryCacheController<None, ITemplateProductsData>
    {
        private readonly IConcurrentTemplateProductDataProvider _templateProductDataProvider;

        public ConcurrentTemplateProductsDataCacheController(
            IConcurrentTemplateProductDataProvider templateProductDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(templateProductDataProvider, nameof(templateProductDataProvider));
            _templateProductDataProvider = templateProductDataProvider;
        }

        /// <summary>
        /// The None argument carries nothing and is ignored; each call asks the provider for the
        /// current product list.
        /// </summary>
        public ITemplateProductsData CreateData(None data)
        {
            return new TemplateProductsData(_templateProductDataProvider.GetProducts());
        }

        /// <summary>
        /// Returns the router unchanged, so no product or view selection is applied and the data
        /// stays None.
        /// </summary>
        public IRepositoryDescriptionRouter<None> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
            return router;
        }
    }
}
