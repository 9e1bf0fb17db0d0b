/*
 * Declares parametric graphic caching: get or add a drawable family data entry for a predefined
 * family, with a forceUpdate flag.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling;

internal interface IConcurrentParametricGraphicCacheController
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(IReadOnlyPredefinedFamily family, bool forceUpdate);
}
