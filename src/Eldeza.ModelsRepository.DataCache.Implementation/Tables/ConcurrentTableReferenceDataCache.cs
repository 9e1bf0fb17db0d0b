/*
 * Concrete concurrent cache for ITableReferenceData: all caching comes from ConcurrentDataCache,
 * the constructor hands it the event publisher and rejects null, and
 * InstancePerMatchingLifetimeScope ties it to IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Tables;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableReferenceDataCache : ConcurrentDataCache<ITableReferenceData>
{
    public ConcurrentTableReferenceDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
