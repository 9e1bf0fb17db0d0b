/*
 * Stamp-placed table data for a table reference, plus the cached content of its source table.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public interface ITableReferenceInStampData
    : ITableInStampData<ITableReferenceInStamp>
{
    IDataCacheEntry<TableViewContent> SourceContent { get; }
}
