/*
 * Concrete concurrent data cache for IProductInstanceGuiDescriptor values; beyond forwarding the
 * event publisher to the base, its constructor only rejects a null publisher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceGuiDescriptorDataCache : ConcurrentDataCache<IProductInstanceGuiDescriptor>
{
    public ConcurrentProductInstanceGuiDescriptorDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
