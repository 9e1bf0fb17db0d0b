/*
 * Turns the aggregating-product descriptions that the router selects from the repository into one
 * cache data object. For each description, the object holds its product id, the id of the
 * aggregated IFC project and the product name. ConfigureRouter decides what reaches CreateData: it
 * selects products of the aggregating-product description type and passes on only the first
 * element of the routed tuple.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Потокобезопасный контроллер кэша для привязанных ifc-моделей.
    /// </summary>
    [RepositoryDataCacheController]
    internal sealed class ConcurrentIfcModelAggregatingProductsCacheController : IConcurrentRepositoryCacheController<
        IReadOnlyCollection<IIfcAggregatingProductDescription>,
        IIfcModelAggregatingProductsData>
    {
        #region Реализация интерфейса IConcurrentCacheController<Description,Data>
        /// <inheritdoc />
        public IIfcModelAggregatingProductsData CreateData(IReadOnlyCollection<IIfcAggregatingProductDescription> data)
        {
            ThrowIf.Argument.IsNull(data, nameof(data));
            // Each description maps to one entry, in the order the input enumerates. An empty
            // collection yields a data object with an empty list, not an error.
            var ifcModels = data.Select(
                    description => new IfcAggregatingProductData(new ProductId(description.Id), description.IfcModelAggregatingProduct.AggregatedIfcProjectId, description.ProductName.Name))
                .ToConstantList();
            return new IfcModelAggregatingProductsData(ifcModels);
        }
        #endregion

        #region Реализация интерфейса IConcurrentRepositoryCacheController<Description,Data>
        /// <inheritdoc />
        public IRepositoryDescriptionRouter<IReadOnlyCollection<IIfcAggregatingProductDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));
            // Item1 is the collection produced by SelectProducts; the rest of the routed tuple is
            // not passed on to CreateData.
            return router.With(selector => selector.SelectProducts<IIfcAggregatingProductDescription>()).SelectLightweight(data => data.Item1);
        }
        #endregion
    }
}
