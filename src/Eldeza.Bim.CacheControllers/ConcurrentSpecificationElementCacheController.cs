/*
 * Creates cached specification element content for each product instance. It carries over the
 * instance description's manufacturer, catalog, project and product information. It also attaches
 * the instance's entry from the element proportion cache, fetched or created under the same
 * instance id. ConfigureRouter routes instance descriptions of any product to CreateData, dropping
 * the product part of the routed tuple.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers
{
    [ProductInstanceDataCacheController]
    internal sealed partial class ConcurrentSpecificationElementCacheController :
        IConcurrentProductInstanceCacheController<ISpecificationElementContentInstanceDescription,
            ISpecificationElementContent>
    {
        /// <summary>
        /// The proportion cache access is injected once and used by every CreateData call.
        /// </summary>
        public ConcurrentSpecificationElementCacheController(
            IConcurrentCacheAccess<ElementProportion> elementProportionDataCacheAccess)
        {
            Argument.IsNull(elementProportionDataCacheAccess, nameof(elementProportionDataCacheAccess));

            _elementProportionDataCacheAccess = elementProportionDataCacheAccess;
        }

        #region ConcurrentCacheController

        public ISpecificationElementContent CreateData(ISpecificationElementContentInstanceDescription data)
        {
            Argument.IsNull(data, nameof(data));

            // The proportion entry is looked up by the instance's untyped id, so an instance's
            // content and proportion share one key.
            return new SpecificationElementContent(data.ProductManufacturer, data.SpecificationCatalog,
                data.SpecificationProject,
                data.ProductInformation,
                _elementProportionDataCacheAccess.GetOrAddDataCacheEntry(data.Id.AsUntyped()));
        }


        public IInstanceDescriptionRouter<ISpecificationElementContentInstanceDescription> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Argument.IsNull(router, nameof(router));

            return router.ForProducts<IAnyProductDescription>()
                .ForInstances<ISpecificationElementContentInstanceDescription>()
                .SelectLightweight(static data => data.Item2);
        }

        #endregion
    }
}
