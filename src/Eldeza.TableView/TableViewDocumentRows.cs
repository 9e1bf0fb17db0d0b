/*
 * Pairs column headers with document rows; HasColumns is false when ColumnNames is empty.
 */
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.TableView;


public sealed record TableViewDocumentRows(ConstantList<string> ColumnNames,
                                           ConstantList<TableViewDocumentRow> Rows)
{
    public bool HasColumns => ColumnNames.Count > 0;
}
