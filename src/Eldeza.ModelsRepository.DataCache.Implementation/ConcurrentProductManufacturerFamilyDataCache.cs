/*
 * Types the concurrent data cache for IProductManufacturer, the data type the manufacturer family
 * cache controller is built against; only a publisher null check is added after the base call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Specification;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductManufacturerFamilyDataCache : ConcurrentDataCache<IProductManufacturer>
{
    public ConcurrentProductManufacturerFamilyDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
