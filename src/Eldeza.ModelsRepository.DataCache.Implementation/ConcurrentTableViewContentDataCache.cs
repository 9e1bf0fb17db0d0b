/*
 * Binds ConcurrentDataCache to TableViewContent and adds nothing. Storage and publishing are
 * inherited, and the base receives the publisher.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTableViewContentDataCache : ConcurrentDataCache<TableViewContent>
    {
        public ConcurrentTableViewContentDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // By the time this check runs, the base constructor holds the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
