/*
 * Turns a computed table view tree into the flat rows of the exported document: it first picks the
 * shown columns and gives each a position, then walks the tree in pre-order, turning each group
 * node into a data row whose cells follow those positions and each empty-row mark into a separator
 * row. Cancellation is checked before the work and at every node.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Resources;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Предоставляет функциональность создания строк документа таблицы документа.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewDocumentRowsBuilder : IConcurrentTableViewDocumentRowsBuilder {
    /// <inheritdoc />.
    public TableViewDocumentRows Build(TableViewTreeStructure tableViewTreeStructure, CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull(tableViewTreeStructure);

        cancellationToken.ThrowIfCancellationRequested();
            
        var profile = tableViewTreeStructure.TableViewProfile;
        var columnsInfo = profile.Columns;

        // Only columns shown in the document get a name and a position; other columns are left
        // out of every row.
        var columnNamesBuilder = ConstantList.CreateBuilder<string>(columnsInfo.Count);
        var positionsByColumnFamilyIdBuilder = ConstantDictionary.CreateBuilder<InstanceId, int>(columnsInfo.Count);
        // Counts shown columns; it is also the next free position, so positions run 0, 1, 2
        // without gaps even when hidden columns sit between shown ones.
        var columnCount = 0;
        foreach (var columnInfo in columnsInfo) {
            if (columnInfo.DisplayMode == ColumnDisplayMode.DisplayInTableViewAndDocument) {
                columnNamesBuilder.Add(columnInfo.Name);
                positionsByColumnFamilyIdBuilder.Add(columnInfo.ColumnFamilyId, columnCount++);
            }
        }

        var columnNames = columnNamesBuilder.MoveToConstant();
        var positionsByColumnFamilyId = positionsByColumnFamilyIdBuilder.MoveToConstant();
            
        // One separator row object is created and added for every empty-row mark.
        var separatorRow = TableViewDocumentRow.CreateSeparator();
        var rowsBuilder = ConstantList.CreateBuilder<TableViewDocumentRow>(0);
        TableViewTreeTraverser.TraverseRootPreOrdering(
            tableViewTreeStructure,
            nodeHandler: group => {
                cancellationToken.ThrowIfCancellationRequested();

                rowsBuilder.Add(TableViewDocumentRow.CreateDataRow(NewCells(group, positionsByColumnFamilyId, columnCount)));
            },
            emptyRowHandler: () => rowsBuilder.Add(separatorRow));

        return new TableViewDocumentRows(columnNames, rowsBuilder.MoveToConstant());
    }

    /// <summary>
    /// Builds a row of exactly columnCount cells, empty by default, and fills the cells whose
    /// column is shown; values of columns without a position are dropped, and if a column id
    /// appears twice the later value wins. Example: shown columns A→0 and C→1 with values C="x" and
    /// B="y" give the cells ["", "x"].
    /// </summary>
    private static ConstantList<string> NewCells(
            IGroupOfInstancesNode group,
            ConstantDictionary<InstanceId, int> positionsByColumnFamilyId,
            int columnCount) {
        // Pre-filling is needed because cells are then set by index, not appended in order.
        var cellsBuilder = ConstantList.CreateBuilder<string>(columnCount);
        for (var i = 0; i < columnCount; i++) {
            cellsBuilder.Add(string.Empty);
        }
                
        foreach (var columnValue in group.ColumnsValues) {
            if (positionsByColumnFamilyId.TryGetValue(columnValue.ColumnId, out var position)) {
                cellsBuilder[position] = columnValue.Value;
            }
        }

        return cellsBuilder.MoveToConstant();
    }
}
