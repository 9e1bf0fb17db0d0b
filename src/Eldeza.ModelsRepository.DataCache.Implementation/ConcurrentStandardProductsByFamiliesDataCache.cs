/*
 * Caches IStandardProductsByFamiliesTypeData through the inherited ConcurrentDataCache with no
 * added members. The event publisher is forwarded to the base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentStandardProductsByFamiliesDataCache : ConcurrentDataCache<IStandardProductsByFamiliesTypeData>
    {
        public ConcurrentStandardProductsByFamiliesDataCache(IConcurrentEventPublisher eventPublisher) :
            base(eventPublisher)
        {
            // This check runs after the base constructor already received the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
