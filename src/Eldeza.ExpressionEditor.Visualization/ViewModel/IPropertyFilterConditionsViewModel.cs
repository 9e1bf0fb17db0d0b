using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// The conditions an expression is typed out of: added, removed and picked for insertion.
/// </summary>
public interface IPropertyFilterConditionsViewModel
{
    IReadOnlyDictionary<ExpressionConditionId, string> ConditionsNames { get; }

    ObservableCollection<IPropertyFilterConditionViewModel> Conditions { get; }

    IPropertyFilterConditionViewModel? SelectedCondition { get; set; }

    ICommand AddConditionCommand { get; }

    ICommand RemoveConditionCommand { get; }

    event EventHandler<NamedEditorPropertyFilterCondition>? ConditionChanged;

    event EventHandler<NamedEditorPropertyFilterCondition>? ConditionSelected;

    event EventHandler<ExpressionConditionId>? ConditionRemoved;
}
