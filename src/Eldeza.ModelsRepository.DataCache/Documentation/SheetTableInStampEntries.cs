/*
 * Pairs a sheet id with the cache entries of the tables placed in that sheet's stamp.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record SheetTableInStampEntries(
    ViewId SheetId,
    ConstantList<IDataCacheEntry<ITableInStampData<ITableInStamp>>> Tables);
