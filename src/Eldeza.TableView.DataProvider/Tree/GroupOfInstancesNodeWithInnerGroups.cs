/*
 * A tree node for one group of instances, holding its column values in two forms and an ordered
 * list of inner groups. Values carrying the mask text as written are built in the constructor.
 * ColumnsValues stays empty until UpdateColumnValues converts the stored column values with a
 * counter value provider. Inner groups are appended by AddInnerGroup in call order.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.TableView.DataProvider.Tree;

internal sealed class GroupOfInstancesNodeWithInnerGroups : IGroupOfInstancesNodeWithInnerGroups
{
    private readonly List<GroupedInstancesNode> _children = new List<GroupedInstancesNode>();
    private readonly ConstantList<ColumnValueWithoutCounterValues> _columnValuesWithoutCounterValues;

    public GroupOfInstancesNodeWithInnerGroups(
        InstancesCollection instances,
        ConstantList<ColumnValueWithoutCounterValues> columnValuesWithoutCounterValues)
        : this(instances, columnValuesWithoutCounterValues, RowFieldValidationStatus.Valid)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(columnValuesWithoutCounterValues.IsValid, nameof(columnValuesWithoutCounterValues));
        Guard.ThrowIf.Argument.IsNull(instances, nameof(instances));
    }

    public GroupOfInstancesNodeWithInnerGroups(
        InstancesCollection instances,
        ConstantList<ColumnValueWithoutCounterValues> columnValuesWithoutCounterValues,
        RowFieldValidationStatus status)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(columnValuesWithoutCounterValues.IsValid, nameof(columnValuesWithoutCounterValues));
        Guard.ThrowIf.Argument.IsNull(instances, nameof(instances));

        Instances = instances;
        // Empty until UpdateColumnValues runs, so anything read before that call sees no column
        // values.
        ColumnsValues = ConstantList<ColumnValue>.Empty;
        // Computed once here from the masks only; unlike ColumnsValues, this property never
        // changes after construction.
        ColumnsValuesWithoutCountersEvaluation = columnValuesWithoutCounterValues.Select(value => value
            .GetColumnValueOmittingCountersEvaluation())
            .ToConstantList();
        _columnValuesWithoutCounterValues = columnValuesWithoutCounterValues;
        ValidationStatus = status;
    }
    public ConstantList<ColumnValue> ColumnsValues { get; private set; }

    public InstancesCollection Instances { get; }

    public RowFieldValidationStatus ValidationStatus { get; set; }

    public ReadOnlyList<GroupedInstancesNode> InnerGroups
    {
        get => _children;
    }

    public ConstantList<ColumnValue> ColumnsValuesWithoutCountersEvaluation { get; }


    public void UpdateColumnValues(ICounterValueProvider counterValueProvider)
    {
        Guard.ThrowIf.Argument.IsNull(counterValueProvider, nameof(counterValueProvider));

        // Replaces ColumnsValues on each call, so calling again with another provider recomputes
        // all of them.
        ColumnsValues = _columnValuesWithoutCounterValues.ToConstantList(v => v.ConvertToColumnValue(counterValueProvider));
    }

    public void AddInnerGroup(GroupedInstancesNode group)
    {
        Guard.ThrowIf.Argument.IsNull(group, nameof(group));

        // There is no duplicate check, so the same group can be added twice.
        _children.Add(group);
    }
}
