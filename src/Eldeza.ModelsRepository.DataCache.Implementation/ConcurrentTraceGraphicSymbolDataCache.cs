/*
 * Holds ITraceGraphicSymbolData entries through the inherited ConcurrentDataCache with no
 * additions. The event publisher is forwarded to the base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTraceGraphicSymbolDataCache : ConcurrentDataCache<ITraceGraphicSymbolData>
    {
        public ConcurrentTraceGraphicSymbolDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // The base constructor has the publisher before this check runs.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
