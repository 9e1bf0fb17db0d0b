/*
 * Types the concurrent data cache for ProductInstanceUserDefinedLayersData, the per-instance layer
 * lists that the user-defined layers controller pushes, updates and clears; the constructor only
 * null-checks the publisher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceUserDefinedLayersDataCache :
    ConcurrentDataCache<ProductInstanceUserDefinedLayersData>
{
    public ConcurrentProductInstanceUserDefinedLayersDataCache(IConcurrentEventPublisher eventPublisher) : base(
        eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
