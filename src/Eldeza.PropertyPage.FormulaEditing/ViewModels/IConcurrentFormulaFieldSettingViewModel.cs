using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

/// <summary>
/// The dialog of a calculated property: its formula, the input properties the formula refers to
/// and the commands that edit and check them.
/// </summary>
public interface IConcurrentFormulaFieldSettingViewModel : IConcurrentDependencySettingViewModel
{
    int SelectionStart { get; set; }

    int SelectionLength { get; set; }

    bool IsExpressionFocused { get; set; }

    string? Expression { get; set; }

    bool IsFormulaValid { get; set; }

    ObservableCollection<PropertyDescriptionDataViewModel> Dependencies { get; }

    PropertyDescriptionDataViewModel? SelectedDependency { get; set; }

    ICommand AddDependencyCommand { get; }

    ICommand RemoveDependencyCommand { get; }

    ICommand ClearDependencyCommand { get; }

    ICommand ClearPropertyCommand { get; }

    ICommand CheckFormulaCommand { get; }

    ICommand ShowFunctionsListCommand { get; }

    void AddDependencyToExpression(bool expressionWasFocused);

    void CloseFunctionsWindow();
}
