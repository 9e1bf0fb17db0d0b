using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

public sealed partial class ConcurrentProductInstancesWithLevelOptionDataCacheController
{
	/// <summary>
	/// Access to the level data cache, whose entries the product's levels data lists.
	/// </summary>
	private readonly IConcurrentCacheAccess<ILevelData> _levelDataCacheAccess;
}
