using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentSpecificationCacheController
{
    /// <summary>
    /// Записи кэша содержимого элементов спецификации.
    /// </summary>
    private readonly IConcurrentCacheAccess<ISpecificationElementContent> _specificationElementContentAccess;
}
