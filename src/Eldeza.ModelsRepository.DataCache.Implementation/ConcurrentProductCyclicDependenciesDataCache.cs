/*
 * Gives the shared concurrent data cache a concrete type for IProductCyclicDependenciesData
 * values, registered by the container attribute for IProjectLifetimeTag lifetime scopes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductCyclicDependenciesDataCache : ConcurrentDataCache<IProductCyclicDependenciesData>
{
    public ConcurrentProductCyclicDependenciesDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        // The null check runs only after the base constructor has already been handed the
        // publisher.
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
