/*
 * Builds the stamp marker map of a stamp template product from its description alone, with no
 * other cache entries involved. The router selects the product description itself, so CreateData
 * works from it directly.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ProductDataCacheController]
internal sealed class ConcurrentStampMarkerMapCacheController : IConcurrentProductCacheController<IStampTemplateProductDescription, StampMarkerMap>
{
    public StampMarkerMap CreateData(IStampTemplateProductDescription data)
    {
        Argument.IsNull(data, nameof(data));

        // Roots, marker cells and marker map entries are each converted to read-only lists before
        // StampMarkerMap.Create combines them.
        return StampMarkerMap.Create(data.Roots.ToReadOnly(),
                                     data.MarkerCells.ToReadOnly(),
                                     data.MarkerMapEntries.ToReadOnly());
    }

    public IProductDescriptionRouter<IStampTemplateProductDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        return router.ForProducts<IStampTemplateProductDescription>()
            .SelectLightweight(data => data.Item2);
    }
}
