/*
 * A ConcurrentDataCache fixed to ISpecificationViewData that adds nothing of its own. Its
 * behaviour is entirely inherited, and the base receives the event publisher.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpecificationViewDataCache : ConcurrentDataCache<ISpecificationViewData>
    {
        public ConcurrentSpecificationViewDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after base(eventPublisher) has already executed.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
