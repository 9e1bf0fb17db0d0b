/*
 * Binds the custom family facade controller base to ISpecificationCatalog data and adds no
 * behaviour of its own. It hands the base the repository, the catalog data cache, the backward
 * reference provider and the facade schema, and all controller logic is inherited.
 */
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpecificationCatalogFamilyDataCacheController
        : ConcurrentCustomFamilyFacadeDataCacheControllerBase<ISpecificationCatalog>
    {
        public ConcurrentSpecificationCatalogFamilyDataCacheController(IConcurrentRepository concurrentRepository,
            IConcurrentDataCacheInternal<ISpecificationCatalog> familyDataCache,
            IConcurrentFamilyBackwardReferenceProvider familyBackwardReferenceProvider,
            IConcurrentFamilyFacadeSchema familyFacadeSchema)
            : base(concurrentRepository, familyDataCache, familyBackwardReferenceProvider, familyFacadeSchema)
        {
            // These checks run after the base constructor has already received the same four
            // arguments. They run in the reverse of parameter order, so with several nulls the
            // schema is reported first.
            Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
            Argument.IsNull(familyBackwardReferenceProvider, nameof(familyBackwardReferenceProvider));
            Argument.IsNull(familyDataCache, nameof(familyDataCache));
            Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        }
    }
}
