/*
 * A ConcurrentDataCache holding SystemData with no members of its own. The publisher is passed to
 * the inherited base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSystemDataCache : ConcurrentDataCache<SystemData>
    {
        public ConcurrentSystemDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after the base constructor already took the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
