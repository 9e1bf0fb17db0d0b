/*
 * Concrete concurrent cache for TableTemplate that adds nothing to ConcurrentDataCache beyond
 * passing on the event publisher, rejecting null, and the InstancePerMatchingLifetimeScope tie to
 * IProjectLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Tables;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableTemplateDataCache : ConcurrentDataCache<TableTemplate>
{
    public ConcurrentTableTemplateDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
    }
}
