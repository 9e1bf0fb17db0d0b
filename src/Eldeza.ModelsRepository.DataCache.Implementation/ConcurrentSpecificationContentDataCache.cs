/*
 * A ConcurrentDataCache holding SpecificationContent entries with no added members. The event
 * publisher is passed through to the base, which provides storage and publishing.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentSpecificationContentDataCache : ConcurrentDataCache<SpecificationContent>
    {
        public ConcurrentSpecificationContentDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after the base constructor already received the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
