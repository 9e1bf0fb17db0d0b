/*
 * Caches table-reference-in-stamp data concurrently, with one instance per project lifetime scope.
 * The constructor rejects a null event publisher before the base cache uses it.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableReferenceInStampDataCache : ConcurrentDataCache<ITableReferenceInStampData>
{
    public ConcurrentTableReferenceInStampDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
