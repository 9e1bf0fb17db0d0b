/*
 * Specializes the custom family facade cache controller base for IProductManufacturer. The
 * repository, typed data cache, backward reference provider and facade schema all go to the base,
 * which holds the behaviour.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductManufacturerFamilyDataCacheController : ConcurrentCustomFamilyFacadeDataCacheControllerBase<IProductManufacturer>
{
    public ConcurrentProductManufacturerFamilyDataCacheController(
        IConcurrentRepository concurrentRepository,
        IConcurrentDataCacheInternal<IProductManufacturer> familyDataCache, 
        IConcurrentFamilyBackwardReferenceProvider familyBackwardReferenceProvider,
        IConcurrentFamilyFacadeSchema familyFacadeSchema)
        : base(concurrentRepository, familyDataCache, familyBackwardReferenceProvider, familyFacadeSchema)
    {
        // The guards follow the base call, so the base constructor has already received these
        // arguments when they run.
        ThrowIf.Argument.IsNull(concurrentRepository);
        ThrowIf.Argument.IsNull(familyDataCache);
        ThrowIf.Argument.IsNull(familyBackwardReferenceProvider);
        ThrowIf.Argument.IsNull(familyFacadeSchema);
    }
}
