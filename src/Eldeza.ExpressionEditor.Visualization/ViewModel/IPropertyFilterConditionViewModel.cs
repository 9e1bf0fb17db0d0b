using System.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// One condition of the edited expression, edited in its property grid.
/// </summary>
public interface IPropertyFilterConditionViewModel
{
    ExpressionConditionId ConditionId { get; }

    DataValueFieldId PropertyId { get; }

    IConcurrentFilterConditionPropertyGridViewModel PropertyGridViewModel { get; }

    ICommand SelectForAddingConditionCommand { get; }

    /// <summary>
    /// Raised when the user picks the condition to insert it into the expression.
    /// </summary>
    event EventHandler? ConditionSelectedForAdding;

    IFilterExpressionCondition GetCondition();

    string GetConditionStringRepresentation();
}
