/*
 * Caches ILeaderGraphicData for ISimpleLeader through the inherited ConcurrentDataCache and adds
 * nothing. The event publisher is passed directly to the base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSimpleLeaderGraphicDataCache : ConcurrentDataCache<ILeaderGraphicData<ISimpleLeader>>
    {
        public ConcurrentSimpleLeaderGraphicDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after the base constructor already took the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
