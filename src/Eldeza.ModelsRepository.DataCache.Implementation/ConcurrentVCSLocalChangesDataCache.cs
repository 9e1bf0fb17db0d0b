/*
 * A concurrent cache for local-changes data that adds nothing to ConcurrentDataCache beyond a null
 * check on the event publisher it hands to the base.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentVCSLocalChangesDataCache : ConcurrentDataCache<IVCSLocalChangesData>
{
    public ConcurrentVCSLocalChangesDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
