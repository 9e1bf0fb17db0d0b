/*
 * A composite cache for view data built over a list of simple data caches. The base constructor
 * receives the list before this constructor null-checks it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewDataCache : ConcurrentCompositeDataCache<IViewData>
{
    public ConcurrentViewDataCache(IReadOnlyList<IConcurrentSimpleDataCache> dataCaches) : base(dataCaches)
    {
        Guard.ThrowIf.Argument.IsNull(dataCaches);
    }
}
