/*
 * Project-scoped concurrent data cache for ViewDesignTemplate values; storage and entry handling
 * come from the ConcurrentDataCache base, which receives the event publisher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentViewDesignTemplateDataCache : ConcurrentDataCache<ViewDesignTemplate>
    {
        public ConcurrentViewDesignTemplateDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
        }
    }
}
