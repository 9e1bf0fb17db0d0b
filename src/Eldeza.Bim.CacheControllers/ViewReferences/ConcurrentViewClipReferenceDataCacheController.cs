/*
 * Builds cached clip reference data for view families that name a source view. ConfigureRouters
 * returns a single router over view families from all products and drops families whose
 * SourceViewId is empty. For each routed family, CreateData gets the family's grip group cache
 * entries and the cyclic dependencies cache entry of the view that owns the family. It then wraps
 * both entries with the facade into a ViewClipReferenceData. The owner lookup opens its own read
 * connection on every call.
 */
#nullable enable

using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

[FamilyDataCacheController]
internal sealed class ConcurrentViewClipReferenceDataCacheController
  : IConcurrentFamilyDataCacheController<IViewClipReference, IViewClipReferenceData>
{
  public ConcurrentViewClipReferenceDataCacheController(
    IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
    IConcurrentRepository repository,
    IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData> cyclicDependenciesCacheAccess)
  {
    Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
    Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    Guard.ThrowIf.Argument.IsNull(cyclicDependenciesCacheAccess, nameof(cyclicDependenciesCacheAccess));

    _gripGroupDataCacheController = gripGroupDataCacheController;
    _repository = repository;
    _cyclicDependenciesCacheAccess = cyclicDependenciesCacheAccess;
  }

  public IViewClipReferenceData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<IViewClipReference> data)
  {
    var facade = data.Facade;
    var gripGroups = _gripGroupDataCacheController.GetOrAddCacheEntries(facade.FamilyId);
    // This entry belongs to the view that owns the family, not to SourceViewId, and it is null
    // when the family has no owner.
    var targetViewCyclicDependenciesEntry = GetTargetViewCyclicDependenciesEntry(facade.FamilyId);

    return new ViewClipReferenceData(gripGroups, targetViewCyclicDependenciesEntry, facade);
  }

  public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IViewClipReference>>>
    ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
  {
    Guard.ThrowIf.Argument.IsNull(router, nameof(router));

    // The type is qualified with its full name, so the call resolves to this particular
    // ForViewFamiliesFromAllProducts and not to a method of the same name elsewhere. The filter is
    // a lightweight check on the facade alone.
    return ConstantList.Create<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IViewClipReference>>>(
      Eldeza.Bim.CacheControllers.GraphicRepresentation.RepositoryDescriptionRouterWithNoneDataExtension.ForViewFamiliesFromAllProducts<IViewClipReference>(router)
        .WhereLightweight(data => data.Facade.SourceViewId != ViewId.Empty));
  }

  private IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>? GetTargetViewCyclicDependenciesEntry(FamilyId familyId)
  {
    // The connection is disposed when the method returns on either path, so the owner is looked up
    // against the repository as it stands when CreateData runs.
    using var connection = _repository.ReadConnection(true);

    // An unowned family gets no cache entry, and ViewClipReferenceData receives null in its place.
    if (!connection.TryGetFamilyOwner(familyId, out var familyOwner))
    {
      return null;
    }

    // The owner is taken as a product view, and its untyped view id is the cache key. Because of
    // GetOrAdd, every clip reference family in the same view shares one entry.
    return _cyclicDependenciesCacheAccess.GetOrAddDataCacheEntry(familyOwner.AsProductView().Id.AsUntyped());
  }

  private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
  private readonly IConcurrentRepository _repository;
  private readonly IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData> _cyclicDependenciesCacheAccess;
}
