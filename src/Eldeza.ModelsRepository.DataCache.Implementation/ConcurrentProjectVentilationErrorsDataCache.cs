/*
 * A ConcurrentDataCache fixed to IProjectVentilationErrorsData with no extra members. Entry
 * storage and event publishing are inherited, and the publisher goes straight to the base.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectVentilationErrorsDataCache : ConcurrentDataCache<IProjectVentilationErrorsData>
    {
        public ConcurrentProjectVentilationErrorsDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after base(eventPublisher), so the base sees the argument first.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
