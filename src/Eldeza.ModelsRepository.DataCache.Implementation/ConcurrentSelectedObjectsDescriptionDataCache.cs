/*
 * A ConcurrentDataCache whose entries are SelectedObjectsDescriptionData, with no members of its
 * own. Everything it does is inherited, and the base receives the event publisher.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.PropertyPage;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSelectedObjectsDescriptionDataCache : ConcurrentDataCache<SelectedObjectsDescriptionData>
    {
        public ConcurrentSelectedObjectsDescriptionDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // The base constructor has received the publisher before this check executes.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
