using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentSpecificationElementCacheController
{
    /// <summary>
    /// Записи кэша пропорций элементов.
    /// </summary>
    private readonly IConcurrentCacheAccess<ElementProportion> _elementProportionDataCacheAccess;
}
