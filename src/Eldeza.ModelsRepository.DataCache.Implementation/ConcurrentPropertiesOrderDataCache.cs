/*
 * Holds IPropertiesOrderData entries through the inherited ConcurrentDataCache.
 * ConcurrentPropertiesOrderDataController in this namespace reads and writes those entries.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertiesOrderDataCache : ConcurrentDataCache<IPropertiesOrderData>
    {
        public ConcurrentPropertiesOrderDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This runs after the base constructor has taken the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
