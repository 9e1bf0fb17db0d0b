/*
 * Caches stamp marker maps concurrently, one instance per project lifetime scope. The event
 * publisher it receives must not be null and is passed on to the base cache class.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStampMarkerMapCache : ConcurrentDataCache<StampMarkerMap>
{
    public ConcurrentStampMarkerMapCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
