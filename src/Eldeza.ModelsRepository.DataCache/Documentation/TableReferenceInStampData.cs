
/*
 * Caches a table inside a stamp that refers to table content shown elsewhere. The base constructor
 * stores the family, stamp data, sheet sources and parts, and this class adds the source content
 * entry, which must not be null.
 */
using IDataCacheEntries = System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<object>>;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

using Tables;

using Eldeza.ModelsRepository.BasicData.Documentation;

using Prisarix.Collections.WriteProtected.Constant.List;

using IGripGroupEntries = System.Collections.Generic.IReadOnlyList<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>;

/// <summary>
/// Cached data of a table inside a stamp, that is a reference to a table placed on another sheet.
/// </summary>
public sealed class TableReferenceInStampData
		: TableInStampData<ITableReferenceInStamp>
		, ITableReferenceInStampData
{

	/// <inheritdoc />
	public TableReferenceInStampData(
		IDataCacheEntry<ITableReferenceInStamp> familyCache,
		IDataCacheEntry<IStampData> stampData,
		IDataCacheEntry<DocumentationSheetStampSources> sheetSources,
		ConstantList<IDataCacheEntry<IStampData>> parts,
		IDataCacheEntry<TableViewContent> sourceContent)
		: base(familyCache, stampData, sheetSources, parts)
	{
		Guard.ThrowIf.Argument.IsNull(stampData, nameof(stampData));
		Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid, nameof(parts));
		// The base constructor has already run by this point, so only the source content is new
		// here.
		Guard.ThrowIf.Argument.IsNull(sourceContent, nameof(sourceContent));

		SourceContent = sourceContent;
	}


	/// <inheritdoc />
	public IDataCacheEntry<TableViewContent> SourceContent {get;}


	/// <inheritdoc />
	protected override IDataCacheEntries SourceEntries
	{
		// This is the only extra source entry, so the base InnerCacheEntries yields the source
		// content last, after the common entries.
		get
		{
			yield return SourceContent;
		}
	}
}
