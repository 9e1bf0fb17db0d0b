#nullable enable
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataProvider.Data;

internal readonly partial struct GroupingValues
{
    /// <summary>
    /// Equal when both hold the same columns' values in the same order.
    /// </summary>
    public bool Equals(GroupingValues other)
    {
        if (_hashCode != other._hashCode || _groupingValues.Count != other._groupingValues.Count)
        {
            return false;
        }

        for (var i = 0; i < _groupingValues.Count; i++)
        {
            if (_groupingValues[i] != other._groupingValues[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The value of the grouping column of that reflection id.
    /// </summary>
    public bool TryGetColumnValue(InstanceId columnReflectionId, [MaybeNullWhen(false)] out string value)
    {
        foreach (var groupingValue in _groupingValues)
        {
            if (groupingValue.ReflectionId == columnReflectionId)
            {
                value = groupingValue.Value;
                return true;
            }
        }

        value = null;
        return false;
    }
}
