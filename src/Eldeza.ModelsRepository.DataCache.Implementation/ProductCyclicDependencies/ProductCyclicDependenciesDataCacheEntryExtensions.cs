/*
 * Tells whether a cache entry currently holds data whose names match another data object.
 */
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

internal static class ProductCyclicDependenciesDataCacheEntryExtensions
{
    public static bool ContainsDataWithSameNamesAs(
        this IDataCacheEntry<IProductCyclicDependenciesData> entry, 
        IProductCyclicDependenciesData other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        Guard.ThrowIf.Argument.IsNull(entry);
        // An entry without data yields false, and the name comparison is never reached.
        return entry.TryGetData(out var data) && data.HasSameNamesAs(other);
    }
}
