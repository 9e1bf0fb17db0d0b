using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Defines concurrent cache controller which provides a union of all level instances.
/// </summary>
[ProductDataCacheController]
public sealed partial class ConcurrentProductInstancesWithLevelOptionDataCacheController :
	IConcurrentProductCacheController<IReadOnlyCollection<ILevelProductInstanceDescription>, ILevelsData>
{
	public ConcurrentProductInstancesWithLevelOptionDataCacheController(
		IConcurrentCacheAccess<ILevelData> levelDataCacheAccess)
	{
		// A null cache access is rejected here so CreateData never has to check it per
		// description.
		Guard.ThrowIf.Argument.IsNull(levelDataCacheAccess);

		_levelDataCacheAccess = levelDataCacheAccess;
	}

	/// <summary>
	/// Configures cache controller along with description routers.
	/// </summary>
	/// <param name="router">
	/// An initial description router, from which a cache controller will retrieve a descriptions set and convert
	/// it to unique data which will be inserted into cache.
	/// </param>
	/// <returns>Configured Product Description Router.</returns>
	public IProductDescriptionRouter<IReadOnlyCollection<ILevelProductInstanceDescription>> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		// Only level instances are selected, across products of any type; the lightweight
		// selection passes on just the first item of the selected tuple, the instance collection.
		return router
			.ForProducts<IAnyProductDescription>()
			.With(selector => selector.SelectInstances<ILevelProductInstanceDescription>())
			.SelectLightweight(data => data.Item1);
	}

	/// <summary>
	/// Creates levels data from the cache entries of the provided level instance descriptions.
	/// </summary>
	/// <param name="data">Level instance descriptions which data will be provided.</param>
	public ILevelsData CreateData(IReadOnlyCollection<ILevelProductInstanceDescription> data)
	{
		Guard.ThrowIf.Argument.IsNull(data);

		var list = new List<IDataCacheEntry<ILevelData>>();

		foreach (var description in data)
		{
			// Each description is mapped to a shared level cache entry by its untyped id, so two
			// descriptions with the same id share one entry and the list can hold it twice; input
			// order is kept.
			list.Add(_levelDataCacheAccess.GetOrAddDataCacheEntry(description.Id.AsUntyped()));
		}

		return new LevelsData(list);
	}
}
