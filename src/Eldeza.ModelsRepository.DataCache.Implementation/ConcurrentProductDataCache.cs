/*
 * Supplies a concrete ConcurrentDataCache for IProductData, adding nothing beyond the base class
 * except a null check on the event publisher it forwards.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductDataCache : ConcurrentDataCache<IProductData>
{
    public ConcurrentProductDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
