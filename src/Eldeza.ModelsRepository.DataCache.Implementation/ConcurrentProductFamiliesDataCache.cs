/*
 * Closes the generic concurrent data cache over IProductFamiliesData, the data type the families
 * data controller reads and writes; the constructor adds only a publisher null check.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductFamiliesDataCache : ConcurrentDataCache<IProductFamiliesData>
{
    public ConcurrentProductFamiliesDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
