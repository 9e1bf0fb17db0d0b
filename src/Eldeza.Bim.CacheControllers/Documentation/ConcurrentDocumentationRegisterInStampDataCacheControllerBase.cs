/*
 * Serves as the shared base for controllers that cache the data of a documentation register placed
 * in a stamp. It builds on the table-in-stamp base, which receives the table, stamp and sheet
 * source caches, and adds the register content and templates of the documentation set. HasSource
 * reports whether the register names a set. CreateTableInStampData gathers all cache entries into
 * one DocumentationRegisterInStampEntries and passes it to CreateRegisterInStampData to produce
 * TData.
 */
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal abstract partial class ConcurrentDocumentationRegisterInStampDataCacheControllerBase<TRegisterInStamp, TTemplates, TData>
	: ConcurrentTableInStampDataCacheControllerBase<TRegisterInStamp, TData>
	where TRegisterInStamp : class, IDocumentationRegisterInStamp
	where TTemplates : class
	where TData : class, IDocumentationRegisterInStampData<TRegisterInStamp, TTemplates>
{
	/// <summary>
	/// Both caches are read with the same InstanceId made from the register's DocumentationSetId,
	/// so the content and templates in one result come from one set.
	/// </summary>
	private readonly IConcurrentCacheAccess<DocumentationRegisterContent> _contentCacheAccess;
	private readonly IConcurrentCacheAccess<TTemplates> _templatesCacheAccess;

	protected ConcurrentDocumentationRegisterInStampDataCacheControllerBase(
		IConcurrentCacheAccess<TRegisterInStamp> tableCacheAccess, IConcurrentRepository repository,
		IConcurrentCacheAccess<IStampData> stampDataCacheAccess,
		IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess,
		IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
		IConcurrentCacheAccess<TTemplates> templatesCacheAccess)
		: base(tableCacheAccess, repository, stampDataCacheAccess, sheetSourcesCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(tableCacheAccess);
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(stampDataCacheAccess);
		Guard.ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);
		Guard.ThrowIf.Argument.IsNull(contentCacheAccess);
		Guard.ThrowIf.Argument.IsNull(templatesCacheAccess);

		_contentCacheAccess = contentCacheAccess;
		_templatesCacheAccess = templatesCacheAccess;
	}

	protected sealed override bool HasSource(TRegisterInStamp table)
	{
		Guard.ThrowIf.Argument.IsNull(table);

		// True only when the register names a documentation set; an empty id means it has no
		// source.
		return table.DocumentationSetId != Eldeza.ModelsRepository.DataProvider.RepositoryObjectId.Empty;
	}

	protected sealed override TData CreateTableInStampData(IDataCacheEntry<TRegisterInStamp> familyCache,
		IDataCacheEntry<IStampData> stampData, IDataCacheEntry<DocumentationSheetStampSources> sheetSources,
		ConstantList<IDataCacheEntry<IStampData>> parts, TRegisterInStamp table)
	{
		Guard.ThrowIf.Argument.IsNull(familyCache);
		Guard.ThrowIf.Argument.IsNull(stampData);
		// parts is a struct, so instead of a null check its IsValid flag guards against a default,
		// uninitialized list.
		Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid);
		Guard.ThrowIf.Argument.IsNull(table);

		Eldeza.ModelsRepository.DataProvider.InstanceId setId = new Eldeza.ModelsRepository.DataProvider.InstanceId(table.DocumentationSetId);
		return CreateRegisterInStampData(new DocumentationRegisterInStampEntries<TRegisterInStamp, TTemplates>(
			familyCache, stampData, sheetSources, parts, _contentCacheAccess.GetOrAddDataCacheEntry(setId),
			_templatesCacheAccess.GetOrAddDataCacheEntry(setId)));
	}
}
