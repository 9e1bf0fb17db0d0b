/*
 * Turns a stamp template product description into a StampMarkerMap built from its roots, marker
 * cells and marker map entries, each passed as a read-only list. ConfigureRouter routes product
 * descriptions of that type and keeps the second element of each routed tuple as the input to
 * CreateData.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Prisarix.Common.Guard;


namespace Eldeza.Bim.CacheControllers.Documentation;


[ProductDataCacheController]
internal sealed class ConcurrentStampMarkerMapCacheController : IConcurrentProductCacheController<IStampTemplateProductDescription, StampMarkerMap>
{
	public StampMarkerMap CreateData(IStampTemplateProductDescription data)
	{
		ThrowIf.Argument.IsNull(data);
		return StampMarkerMap.Create(data.Roots.ToReadOnly(), data.MarkerCells.ToReadOnly(), data.MarkerMapEntries.ToReadOnly());
	}

	public IProductDescriptionRouter<IStampTemplateProductDescription> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		return router.ForProducts<IStampTemplateProductDescription>().SelectLightweight(static data => data.Item2);
	}
}
