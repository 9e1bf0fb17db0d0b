/*
 * Extends the row node with child row nodes, a way to append one, a second set of column values,
 * and a step that updates the column values from a counter provider.
 */
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.DataProvider.Tree;

/// <summary>
/// Строка табличного вида с вложенными группами строк.
/// </summary>
internal interface IGroupOfInstancesNodeWithInnerGroups : IGroupOfInstancesNode
{
    ReadOnlyList<GroupedInstancesNode> InnerGroups { get; }

    ConstantList<ColumnValue> ColumnsValuesWithoutCountersEvaluation { get; }

    void AddInnerGroup(GroupedInstancesNode group);

    void UpdateColumnValues(ICounterValueProvider counterValueProvider);
}
