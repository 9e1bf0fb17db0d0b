/*
 * Holds the state for ordering column values and groups of instances by column: the constructor
 * turns the column sorting order into a map from column id to its position and keeps the column
 * reflections beside it.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Компаратор, учитывающий последовательность, в которой должны быть отсортированы значения колонки документа.
/// </summary>
internal sealed partial class ColumnValuesComparer : IColumnValuesComparer, IComparer<IGroupOfInstancesNodeWithInnerGroups> {
    /// <summary>
    /// One stateless single-value comparer is shared by all instances of this class.
    /// </summary>
    private static readonly ColumnValueComparer ColumnValueComparer = new();
    private readonly ConstantDictionary<InstanceId, int> _columnsOrder;
    private readonly ConstantList<TableViewColumnReflection> _columnReflections;

    public ColumnValuesComparer(
        ConstantList<InstanceId> columnsSortingOrder, ConstantList<TableViewColumnReflection> columnReflections) {
        // Both lists are structs, so IsValid guards against a default, never-built list being
        // passed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(columnsSortingOrder.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(columnReflections.IsValid);

        _columnReflections = columnReflections;
        // Each column id maps to its index in the sorting order; for the order [A, B, C] the map
        // is A→0, B→1, C→2.
        _columnsOrder = columnsSortingOrder.AsEnumerable()
            .Select(
                (InstanceId columnId, int index) =>
                    new KeyValuePair<InstanceId, int>(columnId, index))
            .ToConstantDictionary(
                pair => pair.Key,
                pair => pair.Value);
    }

    private IEnumerable<(ColumnValue value, int index)> OrderByPriority(ConstantList<ColumnValue> values) {
        return values.AsEnumerable()
            .Select((value, index) => (value, index))
            .OrderBy(x => x.index);
    }
}
