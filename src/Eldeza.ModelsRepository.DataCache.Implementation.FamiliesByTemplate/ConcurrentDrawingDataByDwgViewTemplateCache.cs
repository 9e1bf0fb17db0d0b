/*
 * Provides a concurrent cache of DrawingDataByDwgViewTemplate entries; all cache behaviour comes
 * from ConcurrentDataCache, which receives the event publisher.
 */
#region Using Directives

using Eldeza.ModelsRepository.DataCache;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

#endregion

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDrawingDataByDwgViewTemplateCache : ConcurrentDataCache<DrawingDataByDwgViewTemplate> {
    public ConcurrentDrawingDataByDwgViewTemplateCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // This check runs only after the base constructor has already received the publisher, so a
        // null argument reaches the base first.
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
