#nullable enable
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider.Data;

/// <summary>
/// Gives an instance's values of a group's grouping columns (those that output their value), the
/// key by which the tree builder puts instances into one row (written from Eldeza.TableView.DataProvider's tree builder).
/// </summary>
internal sealed class GroupingValuesBuilder
{
    private readonly ConstantList<TableViewColumnReflection> _groupingColumns;
    private readonly IConcurrentColumnValueEvaluator _columnValueEvaluator;
    private readonly IPropertyValueInfoProvider _valueInfoProvider;

    public GroupingValuesBuilder(TableViewGroup group, IConcurrentColumnValueEvaluator columnValueEvaluator,
        IPropertyValueInfoProvider valueInfoProvider)
    {
        Guard.ThrowIf.Argument.IsNull(group);
        Guard.ThrowIf.Argument.IsNull(columnValueEvaluator);
        Guard.ThrowIf.Argument.IsNull(valueInfoProvider);

        var builder = ConstantList.CreateBuilder<TableViewColumnReflection>(group.Reflections.Count);
        foreach (var reflection in group.Reflections)
        {
            if (reflection.JoinType == JoinType.OutputTheValue)
            {
                builder.Add(reflection);
            }
        }

        _groupingColumns = builder.MoveToConstant();
        _columnValueEvaluator = columnValueEvaluator;
        _valueInfoProvider = valueInfoProvider;
    }

    /// <summary>
    /// How many of the group's columns group.
    /// </summary>
    public int GroupingColumnsCount => _groupingColumns.Count;

    /// <summary>
    /// The instance's value (or error text) of each grouping column, keyed by the reflection's id.
    /// </summary>
    public GroupingValues Build(IInstanceWithEveryFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        var builder = ConstantList.CreateBuilder<GroupingValue>(_groupingColumns.Count);
        foreach (var reflection in _groupingColumns)
        {
            builder.Add(new GroupingValue(reflection.FamilyIdOfReflection,
                _columnValueEvaluator.EvaluateOrGetError(reflection, instance, _valueInfoProvider)));
        }

        return new GroupingValues(builder.MoveToConstant());
    }
}
