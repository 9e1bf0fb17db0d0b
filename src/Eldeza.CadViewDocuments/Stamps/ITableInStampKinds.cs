using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// The kinds of tables placed in stamps, by the types of their table data.
/// </summary>
internal interface ITableInStampKinds
{
    /// <summary>
    /// The kind of the table of <paramref name="tableDataEntry"/>, by the entry's data type.
    /// </summary>
    ITableInStampKind Of(IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry);
}
