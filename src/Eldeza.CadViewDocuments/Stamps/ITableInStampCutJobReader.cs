using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Reads the job that measures the cut layout of a table in a stamp on a sheet.
/// </summary>
internal interface ITableInStampCutJobReader
{
    /// <summary>
    /// Reads the cut job of the table of <paramref name="tableDataEntry"/> on the sheet <paramref name="sheetId"/>.
    /// </summary>
    /// <returns><see langword="false"/> when the table's data is not loaded or not complete.</returns>
    bool TryRead(ViewId sheetId, IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry,
        [NotNullWhen(true)] out TableInStampCutJob? job);
}
