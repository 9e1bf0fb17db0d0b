/*
 * Holds DrawingDataByLeaderTemplate entries in a concurrent cache, with one instance per lifetime
 * scope matching IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDrawingDataByLeaderTemplateCache : ConcurrentDataCache<Eldeza.ModelsRepository.DataCache.DrawingDataByLeaderTemplate>
    {
        public ConcurrentDrawingDataByLeaderTemplateCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // The base constructor has already received eventPublisher before this check runs, so
            // a null argument fails here only after the base constructor has run.
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
