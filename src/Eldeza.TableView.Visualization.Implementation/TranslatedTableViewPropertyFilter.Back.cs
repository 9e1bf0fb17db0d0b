using Eldeza.ExpressionEditor;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed partial class TranslatedTableViewPropertyFilter
{
    /// <summary>
    /// Gives each edited condition back the table condition id it was translated from; a
    /// condition added in the editor gets a new id.
    /// </summary>
    private ConstantList<TableViewPropertyFilterCondition> TranslateConditionsBack(ConstantList<EditorPropertyFilterCondition> conditions)
    {
        var tableConditions = ConstantList.CreateBuilder<TableViewPropertyFilterCondition>(conditions.Count);
        foreach (var condition in conditions)
        {
            var conditionId = _initialConditionIdsMap.TryGetValue(condition.ConditionId, out var initialId)
                ? initialId
                : CreateFamilyId();
            tableConditions.Add(new TableViewPropertyFilterCondition(conditionId, condition.PropertyId, condition.ReferenceValue, condition.Operator));
        }

        return tableConditions.MoveToConstant();
    }
}
