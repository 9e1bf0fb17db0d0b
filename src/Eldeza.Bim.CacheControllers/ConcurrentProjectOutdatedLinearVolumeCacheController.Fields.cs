using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentProjectOutdatedLinearVolumeCacheController
{
    /// <summary>
    /// Записи кэша устаревших линейных объёмов изделий.
    /// </summary>
    private readonly IConcurrentCacheAccess<OutdatedLinearVolumeData> _outdatedLinearVolumeDataCacheAccess;
}
