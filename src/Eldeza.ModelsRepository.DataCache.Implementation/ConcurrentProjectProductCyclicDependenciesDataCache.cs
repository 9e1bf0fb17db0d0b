/*
 * A sealed ConcurrentDataCache specialised to IProjectProductCyclicDependenciesData that adds no
 * members. All storing and publishing comes from the base class, which receives the event
 * publisher.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectProductCyclicDependenciesDataCache : ConcurrentDataCache<IProjectProductCyclicDependenciesData>
    {
        public ConcurrentProjectProductCyclicDependenciesDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This check runs only after the base constructor has already been handed the
            // publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
