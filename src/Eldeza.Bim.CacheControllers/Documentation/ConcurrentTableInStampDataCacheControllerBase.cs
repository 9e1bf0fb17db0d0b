/*
 * Builds cache data for tables placed in stamps. CreateData first looks up the table family's
 * owner in the repository to find its owner view. It then gathers cache entries for the table
 * itself, its stamp, the owner view's sheet sources and each stamp part of the table. It hands
 * them to a CreateTableInStampData supplied by the concrete subclass. When the table has no owner,
 * the sheet sources are null and the part list is empty. Two sealed subclasses follow: one for
 * table references, which adds a table view content entry, and one for working drawings registers,
 * built on a register base class.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Bim.CacheControllers.GraphicRepresentation;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal abstract partial class
	ConcurrentTableInStampDataCacheControllerBase<TTableInStamp, TData>
	: IConcurrentFamilyDataCacheController<TTableInStamp, TData>
	where TTableInStamp : class, ITableInStamp
	where TData : class, ITableInStampData<TTableInStamp>
{
	/// <summary>
	/// Cache of the table family itself, keyed by its family id.
	/// </summary>
	private readonly IConcurrentCacheAccess<TTableInStamp> _tableCacheAccess;
	/// <summary>
	/// Only read, to resolve a table's owner view.
	/// </summary>
	private readonly IConcurrentRepository _repository;
	/// <summary>
	/// Used both for the owning stamp's entry and for the entry of every stamp part of the table.
	/// </summary>
	private readonly IConcurrentCacheAccess<IStampData> _stampDataCacheAccess;
	/// <summary>
	/// Per-view sheet sources, keyed by the owner view id found in the repository.
	/// </summary>
	private readonly IConcurrentCacheAccess<DocumentationSheetStampSources> _sheetSourcesCacheAccess;

	#region Constructors

	protected ConcurrentTableInStampDataCacheControllerBase(IConcurrentCacheAccess<TTableInStamp> tableCacheAccess,
		IConcurrentRepository repository,
		IConcurrentCacheAccess<IStampData> stampDataCacheAccess,
		IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess)
	{
		ThrowIf.Argument.IsNull(tableCacheAccess);
		ThrowIf.Argument.IsNull(repository);
		ThrowIf.Argument.IsNull(stampDataCacheAccess);
		ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);

		_tableCacheAccess      = tableCacheAccess;
		_repository            = repository;
		_stampDataCacheAccess  = stampDataCacheAccess;
		_sheetSourcesCacheAccess = sheetSourcesCacheAccess;
	}

	#endregion

	#region IConcurrentCacheController<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TTableInStamp>, TData> Members

	public TData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<TTableInStamp> data)
	{
		var facade = data.Facade;

		// The owner lookup comes first because the sheet sources entry and the part entries are
		// both keyed by the owner view id. Without an owner, CreateTableInStampData receives null
		// and an empty list, so implementations must accept both.
		bool hasSource = TryGetOwnerViewId(facade.FamilyId, out var ownerViewId);
		return CreateTableInStampData(_tableCacheAccess.GetOrAddDataCacheEntry(facade.FamilyId.AsUntyped()),
			_stampDataCacheAccess.GetOrAddDataCacheEntry(facade.StampId.AsUntyped()),
			hasSource ? _sheetSourcesCacheAccess.GetOrAddDataCacheEntry(ownerViewId.AsUntyped()) : null,
			hasSource ? GetPartEntries(facade, ownerViewId) : ConstantList<IDataCacheEntry<IStampData>>.Empty,
			facade);
	}

	/// <summary>
	/// Registers a single router: tables of this type in views of any product. Facades for which
	/// HasSource returns false are skipped.
	/// </summary>
	public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TTableInStamp>>> ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);
		
		return ConstantList.Create(
		       	router.ForViewFamiliesFromAllProducts<TTableInStamp>()
		                 .WhereLightweight(data => HasSource(data.Facade)));
	}

	#endregion

	#region Private methods

	private bool TryGetOwnerViewId(FamilyId familyId, out ViewId ownerViewId)
	{
		// The connection is disposed when the method returns, so only the owner's view id is
		// carried out of it.
		using var readConnection = _repository.ReadConnection(true);

		if(!readConnection.TryGetFamilyOwner(familyId, out var owner))
		{
			ownerViewId = default;
			return false;
		}

		// The owner is treated as a product view, and only its id is kept.
		ownerViewId = owner.AsProductView().Id;
		return true;
	}

	private ConstantList<IDataCacheEntry<IStampData>> GetPartEntries(TTableInStamp table, ViewId ownerViewId)
	{
		var partIds = StampPartId.OfTable(table.StampId, table.FamilyId, table.PartCount, ownerViewId);
		// The builder is presized to the number of part ids. For example, if OfTable yields two
		// ids, the result holds two entries in that same order.
		var builder = ConstantList.CreateBuilder<IDataCacheEntry<IStampData>>(partIds.Count);

		foreach(var partId in partIds)
		{
			// Each part id is converted to a family id because the stamp data cache is keyed by
			// untyped family ids. This lets part entries sit in the same cache as the stamp's own
			// entry.
			builder.Add(_stampDataCacheAccess.GetOrAddDataCacheEntry(partId.ToFamilyId().AsUntyped()));
		}

		return builder.MoveToConstant();
	}

	#endregion
}

[FamilyDataCacheController]
internal sealed class ConcurrentTableReferenceInStampDataCacheController
	: ConcurrentTableInStampDataCacheControllerBase<ITableReferenceInStamp, ITableReferenceInStampData>
{
	/// <summary>
	/// Content cache of table views, keyed by the referenced table's source view id.
	/// </summary>
	private readonly IConcurrentCacheAccess<TableViewContent> _contentCacheAccess;

	#region Constructors

	public ConcurrentTableReferenceInStampDataCacheController(IConcurrentCacheAccess<ITableReferenceInStamp> tableCacheAccess,
		IConcurrentRepository repository,
		IConcurrentCacheAccess<IStampData> stampDataCacheAccess,
		IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess,
		IConcurrentCacheAccess<TableViewContent> contentCacheAccess)
		: base(tableCacheAccess, repository, stampDataCacheAccess, sheetSourcesCacheAccess)
	{
		ThrowIf.Argument.IsNull(tableCacheAccess);
		ThrowIf.Argument.IsNull(repository);
		ThrowIf.Argument.IsNull(stampDataCacheAccess);
		ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);
		ThrowIf.Argument.IsNull(contentCacheAccess);
		
		_contentCacheAccess = contentCacheAccess;
	}

	#endregion

	/// <summary>
	/// Unlike the other arguments, sheetSources may be null, matching the no-owner case in
	/// CreateData.
	/// </summary>
	protected override ITableReferenceInStampData CreateTableInStampData(IDataCacheEntry<ITableReferenceInStamp> familyCache,
		IDataCacheEntry<IStampData> stampData, IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
		ConstantList<IDataCacheEntry<IStampData>> parts, ITableReferenceInStamp table)
	{
		ThrowIf.Argument.IsNull(familyCache);
		ThrowIf.Argument.IsNull(stampData);
		// parts is a struct. A default, uninitialized list is rejected here, while an empty list
		// is accepted.
		ThrowIf.Argument.IsStructNotInitialized(parts.IsValid);
		ThrowIf.Argument.IsNull(table);
		
		// The content entry is looked up by SourceViewId, the view the table refers to, not by the
		// owner view.
		return new TableReferenceInStampData(familyCache, stampData, sheetSources, parts,
			_contentCacheAccess.GetOrAddDataCacheEntry(table.SourceViewId.AsUntyped()));
	}
}

[FamilyDataCacheController]
internal sealed class ConcurrentWorkingDrawingsRegisterInStampDataCacheController
	: ConcurrentDocumentationRegisterInStampDataCacheControllerBase<IWorkingDrawingsRegisterInStamp,
		WorkingDrawingsRegisterTemplateEntries, IWorkingDrawingsRegisterInStampData>
{
	#region Constructors

	/// <summary>
	/// Passes the register content cache and the template entries cache on to the register base
	/// class. This class keeps no state of its own.
	/// </summary>
	public ConcurrentWorkingDrawingsRegisterInStampDataCacheController(IConcurrentCacheAccess<IWorkingDrawingsRegisterInStamp> tableCacheAccess,
		IConcurrentRepository repository, IConcurrentCacheAccess<IStampData> stampDataCacheAccess,
		IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess,
		IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
		IConcurrentCacheAccess<WorkingDrawingsRegisterTemplateEntries> templatesCacheAccess)
		: base(tableCacheAccess, repository, stampDataCacheAccess, sheetSourcesCacheAccess,
			contentCacheAccess, templatesCacheAccess)
	{
		ThrowIf.Argument.IsNull(tableCacheAccess);
		ThrowIf.Argument.IsNull(repository);
		ThrowIf.Argument.IsNull(stampDataCacheAccess);
		ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);
		ThrowIf.Argument.IsNull(contentCacheAccess);
		ThrowIf.Argument.IsNull(templatesCacheAccess);
	}

	#endregion

	/// <summary>
	/// Only wraps the collected entries in the working-drawings register data type.
	/// </summary>
	protected override IWorkingDrawingsRegisterInStampData CreateRegisterInStampData(
		DocumentationRegisterInStampEntries<IWorkingDrawingsRegisterInStamp, WorkingDrawingsRegisterTemplateEntries> entries)
	{
		ThrowIf.Argument.IsNull(entries);

		return new WorkingDrawingsRegisterInStampData(entries);
	}
}
