/*
 * Concurrent data cache holding IViewClipReferenceStructureData per key, with all behaviour taken
 * from ConcurrentDataCache. The base constructor receives eventPublisher before the null check in
 * this body.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ViewReferences;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentViewClipReferenceStructureDataCache :
        ConcurrentDataCache<IViewClipReferenceStructureData>
    {
        public ConcurrentViewClipReferenceStructureDataCache(IConcurrentEventPublisher eventPublisher) :
            base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
