/*
 * Holds ISpecificationCatalog entries through the inherited ConcurrentDataCache.
 * ConcurrentSpecificationCatalogFamilyDataCacheController in this namespace takes a cache of the
 * same data type.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpecificationCatalogFamilyDataCache : ConcurrentDataCache<ISpecificationCatalog>
    {
        public ConcurrentSpecificationCatalogFamilyDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // The base constructor has already been given the publisher when this runs.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
