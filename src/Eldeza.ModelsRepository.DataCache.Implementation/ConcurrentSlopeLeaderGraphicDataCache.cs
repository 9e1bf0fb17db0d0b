/*
 * Caches ILeaderGraphicData for ISlopeLeader through the inherited ConcurrentDataCache and adds
 * nothing. The event publisher goes straight to the base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSlopeLeaderGraphicDataCache : ConcurrentDataCache<ILeaderGraphicData<ISlopeLeader>>
    {
        public ConcurrentSlopeLeaderGraphicDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // By the time this check runs, the base constructor has the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
