/*
 * Turns a calculated row tree into DataTables. It picks the displayed columns and maps each column
 * id to its position. It then walks the tree in pre-order, adding a string row per group to
 * whichever of the two tables the traverser hands over, and an empty row per separator, while
 * recording each row's instance ids. Last, it collects the names of columns shown only in the
 * table view.
 */
using System.Data;
using System.Linq;
using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Builds the table view's table: a text column for each profile column shown in the table view, a row for each group
/// of the row tree (an empty row for each separator), the missing-data rows in a table of their own, and the instances
/// behind each row.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDataTableForTableViewBuilder : IConcurrentDataTableForTableViewBuilder
{
    public DataTableBuildStructure Build(TableViewTreeStructure tableViewTreeStructure, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewTreeStructure, nameof(tableViewTreeStructure));
        cancellationToken.ThrowIfCancellationRequested();

        // Hidden columns are dropped before positions are given, so the array order is the column
        // order of both tables; with the second of three columns hidden, the third lands at
        // position 1.
        var columns = tableViewTreeStructure.TableViewProfile.Columns.Where(column => column.DisplayMode != ColumnDisplayMode.DoNotDisplay).ToArray();
        var positionsByColumnFamilyId = ConstantDictionary.CreateBuilder<InstanceId, int>(columns.Length);
        for (var position = 0; position < columns.Length; position++)
        {
            positionsByColumnFamilyId.Add(columns[position].ColumnFamilyId, position);
        }

        var positions = positionsByColumnFamilyId.MoveToConstant();
        var dataTable = NewTable(columns);
        var tableOfMissingData = NewTable(columns);
        // Keyed by the DataRow object itself; every row is newly created, so each group gets an
        // entry of its own.
        var instancesInRows = ConstantDictionary.CreateBuilder<DataRow, ConstantList<InstanceId>>(0);
        TableViewTreeTraverser.TraversePreOrdering(tableViewTreeStructure, dataTable, tableOfMissingData,
            (table, group) =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                var row = table.NewRow();
                foreach (var columnValue in group.ColumnsValues)
                {
                    // Values of hidden or unknown columns are skipped, and a cell that gets no
                    // value stays DBNull.
                    if (positions.TryGetValue(columnValue.ColumnId, out var position))
                    {
                        row[position] = columnValue.Value;
                    }
                }

                table.Rows.Add(row);
                instancesInRows.Add(row, group.Instances.Keys.ToConstantList());
            },
            table => table.Rows.Add(table.NewRow()));

        var columnNamesOnlyInTableView = ConstantSet.CreateBuilder<string>(0);
        foreach (var column in columns.Where(column => column.DisplayMode == ColumnDisplayMode.DisplayOnlyInTableView))
        {
            columnNamesOnlyInTableView.Add(column.Name);
        }

        return new DataTableBuildStructure(dataTable, tableOfMissingData, instancesInRows.MoveToConstant(), columnNamesOnlyInTableView.MoveToConstant(),
            tableViewTreeStructure.ContentControlStatus);
    }

    /// <summary>
    /// Both tables come from here, so they share the same string columns in the same order; a
    /// repeated column name makes DataTable throw DuplicateNameException.
    /// </summary>
    private static DataTable NewTable(ColumnInfo[] columns)
    {
        var table = new DataTable();
        foreach (var column in columns)
        {
            table.Columns.Add(column.Name, typeof(string));
        }

        return table;
    }
}
