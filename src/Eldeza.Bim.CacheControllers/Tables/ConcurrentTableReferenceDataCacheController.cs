using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.Tables;

/// <summary>
/// Builds table reference data by joining cached grip groups and the cached content of the source
/// view.
/// </summary>
[FamilyDataCacheController]
// ReSharper disable once SuggestBaseTypeForParameter - лучше объявить конкретный тип на тот случай, если интерфейс IConcurrentFamilyDataCacheController обнаружится в статическом конструкторе, инициализируемом во время конструирования фабрики замыкания.
internal sealed class ConcurrentTableReferenceDataCacheController
	: IConcurrentFamilyDataCacheController<ITableReference, ITableReferenceData>
{
	private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
	private readonly IConcurrentCacheAccess<TableViewContent> _contentCacheAccess;

	public ConcurrentTableReferenceDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
	                                                   IConcurrentCacheAccess<TableViewContent> contentCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
		Guard.ThrowIf.Argument.IsNull(contentCacheAccess, nameof(contentCacheAccess));

		_gripGroupDataCacheController = gripGroupDataCacheController;
		_contentCacheAccess = contentCacheAccess;
	}

	/// <summary>
	/// Both cache entries are fetched by id rather than built here, so grips and view content stay
	/// owned and shared by their own caches.
	/// </summary>
	public ITableReferenceData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<ITableReference> data)
	{
		ITableReference tableReference = data.Facade;
		IReadOnlyList<IDataCacheEntry<GripGroup>> gripGroupCacheEntries =
			_gripGroupDataCacheController.GetOrAddCacheEntries(tableReference.FamilyId);

		// The source view id is used untyped because the content cache is keyed by plain instance
		// ids.
		InstanceId tableViewInstanceId = tableReference.SourceViewId.AsUntyped();
		IDataCacheEntry<TableViewContent> tableViewContentCacheEntry =
			_contentCacheAccess.GetOrAddDataCacheEntry(tableViewInstanceId);

		return new TableReferenceData(gripGroupCacheEntries, tableViewContentCacheEntry, tableReference);
	}

	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<ITableReference>>> ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// Grips reach this data through the grip cache entries; the family router tracks no
		// dependency on the grip group facades, so grip changes do not rebuild the table reference.
		return ConstantList
			.Create(router.ForViewFamiliesFromAllProducts<ITableReference>());
	}
}
