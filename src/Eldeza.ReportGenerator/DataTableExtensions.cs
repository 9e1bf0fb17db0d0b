/*
 * Lists the names of the table's columns that the predicate accepts, in column order. An empty
 * table, or a predicate that accepts nothing, gives an empty list. The Word session pairs these
 * names with cells by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ReportGenerator;

internal static class DataTableExtensions
{
    internal static ReadOnlyList<string> GetDisplayableColumns(this System.Data.DataTable dataTable,
                                                               Predicate<string> isColumnDisplayed)
    {
        Guard.ThrowIf.Argument.IsNull(isColumnDisplayed);
        Guard.ThrowIf.Argument.IsNull(dataTable);

        List<string> columns = new List<string>(dataTable.Columns.Count);

        for (int i = 0; i < dataTable.Columns.Count; i++)
        {
            if (isColumnDisplayed(dataTable.Columns[i].ColumnName))
                columns.Add(dataTable.Columns[i].ColumnName);
        }

        return columns;
    }
}
