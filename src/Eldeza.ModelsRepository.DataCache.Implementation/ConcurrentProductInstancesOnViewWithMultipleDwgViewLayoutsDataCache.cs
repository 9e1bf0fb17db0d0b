/*
 * Concrete concurrent data cache for ProductInstancesOnViewWithMultipleDwgViewLayouts values,
 * registered for IProjectLifetimeTag scopes; its constructor forwards the event publisher to the
 * base and then rejects a null one.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache : ConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts>
{
    public ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
