using System;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

static class ViewClipReferenceCyclicDependenciesDataCacheEntryExtensions
{
    /// <summary>
    /// Used by <see cref="ConcurrentViewClipReferenceCyclicDependenciesCollector"/>
    /// to skip re-pushing a cycle snapshot whose data didn't actually
    /// change, in which case the existing cache entry is reused.
    /// </summary>
    public static bool ContainsSameDataAs(
        this IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> entry,
        IViewClipReferenceCyclicDependenciesData other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        Guard.ThrowIf.Argument.IsNull(entry);

        // An entry without data never matches, so the caller pushes fresh data.
        if (!entry.TryGetData(out var data))
        {
            return false;
        }

        // Names are compared ordinally, so a change in case alone counts as a change.
        if (!string.Equals(data.TargetViewName, other.TargetViewName, StringComparison.Ordinal))
        {
            return false;
        }

        // Comparison ignores order on both sets, so a different enumeration order from a recompute
        // still counts as the same data.
        return data.CyclicSourceViewIds.SetEquals(other.CyclicSourceViewIds)
               && data.CyclicSourceViewNames.SetEquals(other.CyclicSourceViewNames);
    }
}
