/*
 * Exposes a product instance's global transformation and its visibility data's cache entry, plus
 * inner cache entries.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache;

public interface IBoundProductInstanceData : IDataWithInnerEntries
{
    TransformationMatrix GlobalTransformationMatrix { get; }

    IDataCacheEntry<IProductInstanceVisibilityData> ProductInstanceVisibilityData { get; }
}
