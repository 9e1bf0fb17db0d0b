using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData.Documentation;

using Prisarix.Collections.WriteProtected.Constant.List;

using IDataCacheEntries = System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<object>>;
using IGripGroupEntries = System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Common cached data of every type of tables placed in a stamp.
/// </summary>
public abstract class TableInStampData<TTableInStamp>
		: ITableInStampData<TTableInStamp>
		where TTableInStamp : class, ITableInStamp
{

	/// <summary>
	/// Gets the cache entries of the data sources used exclusively by this representation.
	/// </summary>
	protected abstract IDataCacheEntries SourceEntries {get;}

	/// <summary/>
	protected TableInStampData(
		IDataCacheEntry<TTableInStamp> familyCache,
		IDataCacheEntry<IStampData> stampData,
		IDataCacheEntry<DocumentationSheetStampSources> sheetSources,
		ConstantList<IDataCacheEntry<IStampData>> parts)
	{
		// Only stampData and parts are required; familyCache and sheetSources may be null and are
		// handled in InnerCacheEntries.
		Guard.ThrowIf.Argument.IsNull(stampData, nameof(stampData));
		// A default ConstantList struct is not valid; checking IsValid here keeps the foreach over
		// Parts from running on an uninitialised list.
		Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid, nameof(parts));

		FamilyCache = familyCache;
		StampData = stampData;
		SheetSources = sheetSources;
		Parts = parts;
	}


	/// <summary>
	/// Gets the grip groups of the table, which is always empty, as the table placed in a stamp
	/// has no grip points of its own.
	/// </summary>
	public IGripGroupEntries Grips => System.Array.Empty<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>();


	/// <inheritdoc />
	public IDataCacheEntry<TTableInStamp> FamilyCache {get;}


	/// <inheritdoc />
	public IDataCacheEntry<IStampData> StampData {get;}


	/// <inheritdoc />
	public IDataCacheEntry<DocumentationSheetStampSources> SheetSources {get;}


	/// <inheritdoc />
	public ConstantList<IDataCacheEntry<IStampData>> Parts {get;}


	/// <inheritdoc />
	public IDataCacheEntries InnerCacheEntries
	{
		get
		{
			// FamilyCache is not checked in the constructor and may be null, so it is yielded only
			// when present.
			if(FamilyCache is not null)
			{
				yield return FamilyCache;
			}

			// StampData is checked non-null in the constructor and is therefore always yielded.
			yield return StampData;

			foreach(IDataCacheEntry<IStampData> entry in Parts)
			{
				yield return entry;
			}

			// SheetSources may be null like FamilyCache, so it is skipped rather than yielded as a
			// null entry.
			if(SheetSources is not null)
			{
				yield return SheetSources;
			}

			// Derived classes add their own sources last, after all shared entries, so the shared
			// order stays the same for every table type.
			foreach(IDataCacheEntry<object> entry in SourceEntries)
			{
				yield return entry;
			}
		}
	}
}
