/*
 * A ConcurrentDataCache holding TracesGraph entries with no added members. All behaviour is
 * inherited, and the base receives the publisher.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.AssociativityObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTracesGraphDataCache : ConcurrentDataCache<TracesGraph>
    {
        public ConcurrentTracesGraphDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after the base constructor already received the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
