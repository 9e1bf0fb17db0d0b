/*
 * Types the concurrent data cache for IProductOfProductInstance values, registered per
 * IProjectLifetimeTag lifetime scope; caching behaviour comes from ConcurrentDataCache and the
 * constructor adds just a publisher null check.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductOfProductInstanceCache : ConcurrentDataCache<IProductOfProductInstance>
{
    public ConcurrentProductOfProductInstanceCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
