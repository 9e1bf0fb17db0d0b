/*
 * Concurrent data cache for ISourceViewClipReferencesData, with all behaviour taken from
 * ConcurrentDataCache. The base constructor receives eventPublisher before the null check in this
 * body runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ViewReferences;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSourceViewClipReferencesDataCache : ConcurrentDataCache<ISourceViewClipReferencesData>
    {
        public ConcurrentSourceViewClipReferencesDataCache(IConcurrentEventPublisher eventPublisher) :
            base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
