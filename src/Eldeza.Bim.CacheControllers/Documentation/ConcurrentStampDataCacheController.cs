/*
 * Builds the cached data for one stamp family from four cache entries: its grip groups, the stamp
 * itself, its source texts, and the sheet-level stamp sources. CreateData gets or adds each entry.
 * GetSheetSourcesEntry opens a repository read connection to find the family's owner view, which
 * keys the sheet sources. ConfigureRouters limits the families passed to CreateData to view
 * families of IStamp from all products.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Bim.CacheControllers.GraphicRepresentation;

using Prisarix.Common.Guard;


namespace Eldeza.Bim.CacheControllers.Documentation;


[FamilyDataCacheController]
internal sealed class ConcurrentStampDataCacheController : IConcurrentFamilyDataCacheController<IStamp, IStampData>
{
	private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
	private readonly IConcurrentCacheAccess<IStamp> _stampCacheAccess;
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentCacheAccess<DocumentationSheetStampSources> _sheetSourcesCacheAccess;
	private readonly IConcurrentCacheAccess<StampSourceTexts> _textsCacheAccess;


	public ConcurrentStampDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
		IConcurrentCacheAccess<IStamp> stampCacheAccess,
		IConcurrentRepository repository,
		IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess,
		IConcurrentCacheAccess<StampSourceTexts> textsCacheAccess)
	{
		ThrowIf.Argument.IsNull(gripGroupDataCacheController);
		ThrowIf.Argument.IsNull(stampCacheAccess);
		ThrowIf.Argument.IsNull(repository);
		ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);
		ThrowIf.Argument.IsNull(textsCacheAccess);
		_gripGroupDataCacheController = gripGroupDataCacheController;
		_stampCacheAccess = stampCacheAccess;
		_repository = repository;
		_sheetSourcesCacheAccess = sheetSourcesCacheAccess;
		_textsCacheAccess = textsCacheAccess;
	}


	public IStampData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<IStamp> data)
	{
		var familyId = data.Facade.FamilyId;
		var gripGroups = _gripGroupDataCacheController.GetOrAddCacheEntries(familyId);
		// The stamp and text entries are both keyed by the untyped form of the same family id.
		var stamp = _stampCacheAccess.GetOrAddDataCacheEntry(familyId.AsUntyped());
		var texts = _textsCacheAccess.GetOrAddDataCacheEntry(familyId.AsUntyped());
		var sheetSources = GetSheetSourcesEntry(familyId);
		// Data built here always has no owner stamp and no overridden placement. The sheet sources
		// may be null when the family has no owner.
		return new StampData(gripGroups, stamp, texts, sheetSources, ownerStamp: null, isPlacementOverridden: false);
	}

	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IStamp>>> ConfigureRouters(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		return ConstantList.Create(router.ForViewFamiliesFromAllProducts<IStamp>());
	}


	/// <summary>
	/// Returns null when the repository reports no owner for the family. Otherwise the entry is
	/// keyed by the owner's product-view id, so all stamps owned by the same view share one
	/// sheet-sources entry.
	/// </summary>
	private IDataCacheEntry<DocumentationSheetStampSources>? GetSheetSourcesEntry(FamilyId familyId)
	{
		// The using declaration disposes the connection only when the method returns, so it stays
		// open across the cache lookup.
		using var readConnection = _repository.ReadConnection(true);
		if (!readConnection.TryGetFamilyOwner(familyId, out OneOfReadOnlyFamilyOwners owner)) return null;
		return _sheetSourcesCacheAccess.GetOrAddDataCacheEntry(owner.AsProductView().Id.AsUntyped());
	}
}
