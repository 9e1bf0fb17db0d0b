using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Constructions;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Cache of the construction data of products, one per project lifetime, as the product construction
/// mappings cache beside it.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductConstructionDataCache : ConcurrentDataCache<ProductConstructionData> {
    public ConcurrentProductConstructionDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
