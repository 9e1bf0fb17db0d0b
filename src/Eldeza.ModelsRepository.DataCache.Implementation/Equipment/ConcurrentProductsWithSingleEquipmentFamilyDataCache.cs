/*
 * Declares the concurrent cache of IProductsWithSingleEquipmentFamilyData, kept once per project
 * lifetime scope; its caching behaviour comes from the base ConcurrentDataCache, which receives
 * the event publisher.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Equipment;

using Prisarix.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Equipment;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductsWithSingleEquipmentFamilyDataCache : ConcurrentDataCache<IProductsWithSingleEquipmentFamilyData>
{
    public ConcurrentProductsWithSingleEquipmentFamilyDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
