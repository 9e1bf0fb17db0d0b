/*
 * Tells whether a blanket object hides a product instance on a given view, using cached
 * per-instance blanket data.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBlanketObjectsChecker : IConcurrentBlanketObjectsChecker
{
    private readonly IConcurrentDataCache<BlanketObjectsOfInstanceData> _hiddenObjectsDataCache;

    public ConcurrentBlanketObjectsChecker(IConcurrentDataCache<BlanketObjectsOfInstanceData> hiddenObjectsDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(hiddenObjectsDataCache);
        _hiddenObjectsDataCache = hiddenObjectsDataCache;
    }
    public bool IsInstanceHiddenOnViewByBlanketObject(ProductInstanceId productInstanceId, ViewId viewId)
    {
        // Only the cache is consulted; an instance without a cached entry counts as not hidden, so
        // this returns false.
        if (!_hiddenObjectsDataCache.TryGetCachedData(productInstanceId.AsUntyped(), out var hiddenObjectsData))
        {
            return false;
        }

        return hiddenObjectsData.HasBlanketObjectOnView(viewId);
    }
}
