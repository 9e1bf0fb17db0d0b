/*
 * A concurrent cache for product-instance visibility data whose change check looks only at
 * FilteredOnViews, compared element by element in order.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentVisibilityByFamiliesDataCache : ConcurrentDataCache<IProductInstanceVisibilityData>
{
    public ConcurrentVisibilityByFamiliesDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    protected override bool IsDataSame(IProductInstanceVisibilityData oldData, IProductInstanceVisibilityData newData)
    {
        Guard.ThrowIf.Argument.IsNull(newData);
        Guard.ThrowIf.Argument.IsNull(oldData);
        // Other members of the data are ignored, so snapshots that differ only there count as the
        // same. The same views in a different order count as a change.
        return oldData.FilteredOnViews.SequenceEqual(newData.FilteredOnViews);
    }
}
