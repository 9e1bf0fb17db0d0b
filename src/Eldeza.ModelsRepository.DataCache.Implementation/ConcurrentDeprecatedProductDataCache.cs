/*
 * Cache type for DeprecatedProductData, one instance per project lifetime scope; the base
 * ConcurrentDataCache does the work, using the given event publisher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDeprecatedProductDataCache : ConcurrentDataCache<DeprecatedProductData>
{
    public ConcurrentDeprecatedProductDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
