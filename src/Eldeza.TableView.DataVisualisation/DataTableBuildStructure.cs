/*
 * Value-compared result of building a table: the DataTable, a separate table of missing data, the
 * instance ids behind each row, the column names found only in the table view, and a content
 * control status. A default instance holds null tables.
 */
using System.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TableView.DataVisualisation;

internal readonly record struct DataTableBuildStructure(DataTable DataTable,
    DataTable TableOfMissingData,
    ConstantDictionary<DataRow, ConstantList<InstanceId>> InstancesInRows,
    ConstantSet<string> ColumnNamesOnlyInTableView,
    TableViewContentControlStatus ContentControlStatus);
