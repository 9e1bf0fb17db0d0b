using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Cuts a table in a stamp by drawing it in the measure database.
/// </summary>
internal interface ITableInStampMeasureCutting
{
    /// <summary>
    /// Cuts <paramref name="request"/>'s table of the sheet <paramref name="sheetId"/> with <paramref name="cutter"/>.
    /// </summary>
    TableInStampCutStatus Cut<TSource>(
        TableInStampCutter<TSource> cutter,
        ViewId sheetId,
        TableInStampCutRequest<TSource> request,
        ITableInStampData<ITableInStamp> tableData);
}
