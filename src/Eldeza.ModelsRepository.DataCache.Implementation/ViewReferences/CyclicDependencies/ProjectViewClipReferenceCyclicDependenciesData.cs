/*
 * Project-wide record holding the per-view cycle entries from the collector's last recompute,
 * where an empty list means no cycles.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

internal sealed class ProjectViewClipReferenceCyclicDependenciesData :
    IProjectViewClipReferenceCyclicDependenciesData, IDataWithInnerEntries
{
    public ProjectViewClipReferenceCyclicDependenciesData(
        IReadOnlyList<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>>
            cyclicDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(cyclicDependencies);
        CyclicDependencies = cyclicDependencies;
    }

    public IReadOnlyList<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>>
        CyclicDependencies { get; }

    /// <summary>
    /// This assignment compiles only because both IReadOnlyList and IDataCacheEntry are covariant.
    /// As a result, the same list doubles as the object-typed inner entries.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        => CyclicDependencies;
}
