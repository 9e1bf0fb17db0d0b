/*
 * Specialises ConcurrentDataCache to IReferenceDocumentViewData without adding members. Storage
 * and event publishing are inherited, and the publisher is forwarded to the base constructor.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentReferenceDocumentViewDataCache : ConcurrentDataCache<IReferenceDocumentViewData>
    {
        public ConcurrentReferenceDocumentViewDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This guard runs after the base constructor already holds the publisher.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
