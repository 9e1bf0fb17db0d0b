/*
 * Orders two row nodes by their column values, column after column in sort priority. Each column's
 * value text goes through ColumnValueComparer, and a null value counts as an empty string.
 */
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

internal sealed partial class ColumnValuesComparer
{
    /// <summary>
    /// Сравнивает строки по столбцам в порядке сортировки; столбец с убыванием сравнивается наоборот.
    /// </summary>
    public int Compare(IGroupOfInstancesNodeWithInnerGroups? x, IGroupOfInstancesNodeWithInnerGroups? y)
    {
        Guard.ThrowIf.Argument.IsNull(x);
        Guard.ThrowIf.Argument.IsNull(y);

        var xValues = OrderByPriority(x.ColumnsValuesWithoutCountersEvaluation).ToArray();
        var yValues = OrderByPriority(y.ColumnsValuesWithoutCountersEvaluation).ToArray();

        // Columns are visited in ascending priority value, so the first column whose values differ
        // decides the order; if all columns tie, the result is 0.
        foreach (var (columnId, _) in _columnsOrder.AsReadOnly().OrderBy(static pair => pair.Value))
        {
            var xValue = xValues.FirstOrDefault(v => v.value.ColumnId == columnId).value;
            var yValue = yValues.FirstOrDefault(v => v.value.ColumnId == columnId).value;
            var result = ColumnValueComparer.Compare(xValue.Value ?? string.Empty, yValue.Value ?? string.Empty);
            // The sort direction is looked up per column among the reflections. Only a non-zero
            // result is negated, so ties stay ties under descending order.
            var descending = _columnReflections.AsEnumerable().Any(r => r.ColumnId == columnId && r.SortingType == SortingType.Descending);

            if (result != 0) return descending ? -result : result;
        }

        return 0;
    }
}
