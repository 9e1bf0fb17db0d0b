/*
 * Base class for stamp cache controllers, building an IStampData for each stamp family. CreateData
 * collects three things for the family: its grip group entries, its stamp entry and the sheet
 * stamp sources entry of the owning view. The sources entry is present only when the family has an
 * owner. ConfigureRouters registers one router that covers view families of the stamp type from
 * all products.
 */
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal abstract class ConcurrentStampDataCacheControllerBase<TStamp> : IConcurrentFamilyDataCacheController<TStamp, IStampData<TStamp>>
    where TStamp : class, IStampBase
{
    private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
    private readonly IConcurrentCacheAccess<TStamp> _stampCacheAccess;
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentCacheAccess<DocumentationSheetStampSources> _sheetSourcesCacheAccess;

    protected ConcurrentStampDataCacheControllerBase(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
                                                     IConcurrentCacheAccess<TStamp> stampCacheAccess,
                                                     IConcurrentRepository repository,
                                                     IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess)
    {
        Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
        Argument.IsNull(stampCacheAccess, nameof(stampCacheAccess));
        Argument.IsNull(repository, nameof(repository));
        Argument.IsNull(sheetSourcesCacheAccess, nameof(sheetSourcesCacheAccess));

        _gripGroupDataCacheController = gripGroupDataCacheController;
        _stampCacheAccess = stampCacheAccess;
        _repository = repository;
        _sheetSourcesCacheAccess = sheetSourcesCacheAccess;
    }

    /// <summary>
    /// Grip entries come from the grip group controller, and the stamp entry comes from the stamp
    /// cache keyed by the untyped family id. The sheet sources entry may be null, and StampData
    /// receives it as it is.
    /// </summary>
    public IStampData<TStamp> CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<TStamp> data)
    {
        var familyId = data.Facade.FamilyId;
        var grips = _gripGroupDataCacheController.GetOrAddCacheEntries(familyId);
        var stampEntry = _stampCacheAccess.GetOrAddDataCacheEntry(familyId.AsUntyped());
        var sheetSourcesEntry = GetSheetSourcesEntry(familyId);

        return new StampData<TStamp>(grips, stampEntry, sheetSourcesEntry);
    }

    public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TStamp>>> ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        // The interface expects a list of routers. Stamps need just this one, which covers view
        // families of TStamp in every product.
        return ConstantList.Create(router.ForViewFamiliesFromAllProducts<TStamp>());
    }

    private IDataCacheEntry<DocumentationSheetStampSources>? GetSheetSourcesEntry(FamilyId familyId)
    {
        // The read connection is disposed when the method returns, on both the owner-found and
        // no-owner paths.
        using var connection = _repository.ReadConnection(true);

        // A family with no owner gets no sheet sources entry, and StampData is built with null in
        // its place.
        if(!connection.TryGetFamilyOwner(familyId, out var familyOwner))
        {
            return null;
        }

        // The owner is taken as a product view, and its id keys the lookup. This matches the sheet
        // sources controller, which builds its entries per documentation sheet view.
        return _sheetSourcesCacheAccess.GetOrAddDataCacheEntry(familyOwner.AsProductView().Id.AsUntyped());
    }
}
