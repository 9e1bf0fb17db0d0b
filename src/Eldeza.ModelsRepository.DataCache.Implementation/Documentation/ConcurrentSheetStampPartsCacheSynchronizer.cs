/*
 * Ensures that each drawing view being opened has a sheet-stamp-parts cache entry keyed by its
 * view id. One instance is kept per project lifetime scope, so every call within a project reaches
 * the same cache access.
 */
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSheetStampPartsCacheSynchronizer : IConcurrentOnOpenDrawingViewCacheSynchronizer
{
    private readonly IConcurrentCacheAccess<SheetStampParts> _access;

    public ConcurrentSheetStampPartsCacheSynchronizer(IConcurrentCacheAccess<SheetStampParts> access)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        _access = access;
    }

    public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
    {
        // A default, uninitialized list fails this guard before any view is touched.
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid, nameof(viewIds));
        foreach (var view in viewIds)
        {
            // Only the side effect matters: the entry is created if absent, and a repeated view id
            // finds the existing one.
            _ = _access.GetOrAddDataCacheEntry(view.AsUntyped());
        }
    }
}
