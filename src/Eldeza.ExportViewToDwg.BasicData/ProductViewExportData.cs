/*
 * Holds everything one product view export needs. On construction it reindexes the placed tables
 * and documentation registers from lists of tables into dictionaries keyed by placing id. Each
 * guard rejects a default, uninitialized collection struct. The target view and clip-reference
 * data are stored as given.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// All that the export of a product view draws: the view itself, the source views of its clip
/// references, and its placed tables and documentation registers keyed by the id of each placing.
/// </summary>
public sealed class ProductViewExportData
{
    public ProductViewExportData(
        SingleViewExportData targetViewData,
        ConstantDictionary<ViewId, SingleViewExportData> clipReferencesSourceViewData,
        ConstantList<PlacedTableExportData<TableViewExportContent>> tableViewsData,
        ConstantList<PlacedTableExportData<DocumentationRegisterFillInput>> documentationRegistersData)
    {
        Guard.ThrowIf.Argument.IsNull(targetViewData);
        Guard.ThrowIf.Argument.IsStructNotInitialized(clipReferencesSourceViewData.IsValid, nameof(clipReferencesSourceViewData));
        Guard.ThrowIf.Argument.IsStructNotInitialized(tableViewsData.IsValid, nameof(tableViewsData));
        Guard.ThrowIf.Argument.IsStructNotInitialized(documentationRegistersData.IsValid, nameof(documentationRegistersData));

        TargetViewData = targetViewData;
        ClipReferencesSourceViewData = clipReferencesSourceViewData;
        TableViewsData = ByPlacing(tableViewsData);
        DocumentationRegistersData = ByPlacing(documentationRegistersData);
    }

    public SingleViewExportData TargetViewData { get; }

    public ConstantDictionary<ViewId, SingleViewExportData> ClipReferencesSourceViewData { get; }

    public ConstantDictionary<FamilyId, TableExportData<TableViewExportContent>> TableViewsData { get; }

    public ConstantDictionary<FamilyId, TableExportData<DocumentationRegisterFillInput>> DocumentationRegistersData { get; }

    /// <summary>
    /// Flattens the placings. A table with placing ids [7, 9] and another with [4] give entries 7
    /// and 9 pointing to the same TableExportData object, and entry 4 pointing to the other. A
    /// table with no placing ids adds nothing.
    /// </summary>
    private static ConstantDictionary<FamilyId, TableExportData<TInput>> ByPlacing<TInput>(ConstantList<PlacedTableExportData<TInput>> placedTables)
        where TInput : class
    {
        var builder = ConstantDictionary.CreateBuilder<FamilyId, TableExportData<TInput>>();
        foreach (var placedTable in placedTables)
        {
            foreach (var placingId in placedTable.PlacingIds)
            {
                builder.Add(placingId, placedTable.Data);
            }
        }

        // MoveToConstant turns the builder into the read-only dictionary the properties expose.
        return builder.MoveToConstant();
    }
}
