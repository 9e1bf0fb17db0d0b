/*
 * Caches a SystemData per system product, holding the description's System value. ConfigureRouter
 * narrows routing to system product descriptions, so CreateData sees no other product kind.
 */
using Eldeza.DataCacheControllers;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Конкретная реализация кэширующего контроллера <see cref="IConcurrentCacheController{TDescription,TData}"/> для
    /// описаний продуктов типа <see cref="ISystemProductDescription"/> и данных <see cref="SystemData"/>, без
    /// конкретизации функционального параметра
    /// </summary>
    [ProductDataCacheController]
    public sealed class
        ConcurrentSystemDataCacheController :
        IConcurrentProductCacheController<ISystemProductDescription, SystemData>
    {
        #region ICacheController

        /// <summary>
        /// The result carries just the System value; any other member of the description is left
        /// out.
        /// </summary>
        public SystemData CreateData(ISystemProductDescription data)
        {
            // A null description fails here rather than when System is read.
            Argument.IsNull(data, nameof(data));

            return new SystemData(data.System);
        }

        #endregion

        #region IConcurrentProductCacheController

        public IProductDescriptionRouter<ISystemProductDescription> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Argument.IsNull(router, nameof(router));

            // SelectLightweight passes on only the product description, the second item of the
            // routed tuple.
            return router
                .ForProducts<ISystemProductDescription>()
                .SelectLightweight(static d => d.Item2);
        }

        #endregion
    }
}
