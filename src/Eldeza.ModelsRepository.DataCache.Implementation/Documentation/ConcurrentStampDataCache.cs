/*
 * Holds stamp data in a concurrent cache, created once per project lifetime scope, which hands its
 * event publisher to the base cache and rejects a null one.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStampDataCache : ConcurrentDataCache<IStampData>
{
    public ConcurrentStampDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
