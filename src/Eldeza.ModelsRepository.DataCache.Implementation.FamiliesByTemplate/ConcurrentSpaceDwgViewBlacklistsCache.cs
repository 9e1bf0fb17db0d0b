/*
 * Project-scoped concurrent data cache for ISpaceDwgViewBlacklistsForViewTemplate values; all
 * storage and entry behaviour comes from the ConcurrentDataCache base, which receives the event
 * publisher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpaceDwgViewBlacklistsCache : ConcurrentDataCache<ISpaceDwgViewBlacklistsForViewTemplate>
    {
        public ConcurrentSpaceDwgViewBlacklistsCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
        }
    }
}
