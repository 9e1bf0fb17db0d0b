/*
 * Builds a repository-wide cache value that lists every IFC-aggregating product. ConfigureRouter
 * selects all product descriptions of that kind as one collection. CreateData maps each
 * description to an IfcAggregatingProductData record holding its product id, its aggregated IFC
 * project id and its product name, and wraps the records in a single constant list.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentIfcModelAggregatingProductsCacheController : IConcurrentRepositoryCacheController<IReadOnlyCollection<IIfcAggregatingProductDescription>, IIfcModelAggregatingProductsData>
{
    public Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData CreateData(IReadOnlyCollection<IIfcAggregatingProductDescription> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // The output list keeps the enumeration order of the input, and an empty collection gives
        // an empty list; the raw description Id is wrapped in ProductId here.
        return new IfcModelAggregatingProductsData(data
            .Select(description => new IfcAggregatingProductData(new ProductId(description.Id), description.IfcModelAggregatingProduct.AggregatedIfcProjectId, description.ProductName.Name))
            .ToConstantList());
    }

    public IRepositoryDescriptionRouter<IReadOnlyCollection<IIfcAggregatingProductDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        
        // Item1 is the product collection that the With selector places in the routed tuple.
        return router.With(selector => selector.SelectProducts<IIfcAggregatingProductDescription>())
            .SelectLightweight(data => data.Item1);
    }
}
