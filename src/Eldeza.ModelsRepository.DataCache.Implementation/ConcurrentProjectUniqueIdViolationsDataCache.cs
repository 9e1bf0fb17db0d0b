/*
 * Binds ConcurrentDataCache to IProjectUniqueIdViolationsData and adds no members of its own. The
 * base class does all the work with the event publisher passed through.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectUniqueIdViolationsDataCache : ConcurrentDataCache<IProjectUniqueIdViolationsData>
    {
        public ConcurrentProjectUniqueIdViolationsDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // The base constructor has already received the publisher by the time this guard runs.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
