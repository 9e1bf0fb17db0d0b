/*
 * An adapter that makes the drawing-representation cache hold an entry for each given view. It
 * calls GetOrAddDataCacheEntry on the cache access for every id in the list.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewDrawingRepresentationDataCacheSynchronizerWrapper
    : IConcurrentOnOpenDrawingViewCacheSynchronizer
{
    private readonly IConcurrentCacheAccess<IViewDrawingRepresentationData> _access;

    public ConcurrentViewDrawingRepresentationDataCacheSynchronizerWrapper(IConcurrentCacheAccess<IViewDrawingRepresentationData> access)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        _access = access;
    }

    public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
    {
        // ConstantList is a struct, so a default, uninitialized list fails here before it is
        // iterated.
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid);
        foreach (ViewId id in viewIds)
        {
            // The returned entry is not used; the call is made only for its get-or-add effect.
            _access.GetOrAddDataCacheEntry(id.AsUntyped());
        }
    }
}
