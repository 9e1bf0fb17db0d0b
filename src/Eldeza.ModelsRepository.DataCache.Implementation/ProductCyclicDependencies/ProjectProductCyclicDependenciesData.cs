/*
 * Wraps a list of per-product cyclic-dependency cache entries and exposes them as inner cache
 * entries.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

internal sealed class ProjectProductCyclicDependenciesData: IProjectProductCyclicDependenciesData, IDataWithInnerEntries
{
    public ProjectProductCyclicDependenciesData(
        IReadOnlyList<IDataCacheEntry<IProductCyclicDependenciesData>> cyclicDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(cyclicDependencies);
        CyclicDependencies = cyclicDependencies;
    }

    public IReadOnlyList<IDataCacheEntry<IProductCyclicDependenciesData>> CyclicDependencies { get; }

    /// <summary>
    /// Returns the same list typed as IDataCacheEntry&lt;object&gt;, which relies on
    /// IDataCacheEntry being covariant in its type parameter.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => CyclicDependencies;
}
