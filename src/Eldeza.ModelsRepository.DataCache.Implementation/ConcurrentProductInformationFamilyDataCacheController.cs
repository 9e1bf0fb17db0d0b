/*
 * Specializes the custom family facade cache controller base for IProductInformation. It hands the
 * base the repository, the typed data cache, the family backward reference provider and the facade
 * schema, and all behaviour lives in the base class.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInformationFamilyDataCacheController : ConcurrentCustomFamilyFacadeDataCacheControllerBase<IProductInformation>
{
    public ConcurrentProductInformationFamilyDataCacheController(
        IConcurrentRepository concurrentRepository,
        IConcurrentDataCacheInternal<IProductInformation> familyDataCache,
        IConcurrentFamilyBackwardReferenceProvider familyBackwardReferenceProvider,
        IConcurrentFamilyFacadeSchema familyFacadeSchema)
        : base(concurrentRepository, familyDataCache, familyBackwardReferenceProvider, familyFacadeSchema)
    {
        // These guards run after the base constructor has already been given the same four
        // arguments.
        ThrowIf.Argument.IsNull(familyFacadeSchema);
        ThrowIf.Argument.IsNull(familyBackwardReferenceProvider);
        ThrowIf.Argument.IsNull(familyDataCache);
        ThrowIf.Argument.IsNull(concurrentRepository);
    }
}
