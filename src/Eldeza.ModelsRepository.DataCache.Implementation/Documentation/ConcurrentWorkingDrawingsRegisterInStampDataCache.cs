/*
 * Caches working-drawings-register-in-stamp data concurrently, one instance per project lifetime
 * scope. The constructor requires a non-null event publisher, which it passes to the base cache.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentWorkingDrawingsRegisterInStampDataCache : ConcurrentDataCache<IWorkingDrawingsRegisterInStampData>
{
    public ConcurrentWorkingDrawingsRegisterInStampDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
