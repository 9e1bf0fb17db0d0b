using System.Windows.Input;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// The property filter expression window's view model: the expression the user types out of its
/// conditions, and its check.
/// </summary>
public interface IPropertyFilterExpressionViewModel
{
    IPropertyFilterConditionsViewModel ConditionsViewModel { get; }

    EditorPropertyFilterExpression Expression { get; }

    IEnumerable<IExpressionSubstring> ExpressionSubstrings { get; }

    bool IsExpressionValid { get; set; }

    string HelpText { get; }

    ICommand CheckExpressionCommand { get; }

    /// <summary>
    /// Raised when the expression is to be checked, for the window to save the typed text first.
    /// </summary>
    event EventHandler? ExpressionChanged;

    void ExpressionIsChanged();

    void SaveExpression(ConstantList<IEditorPropertyFilterExpressionSubstring> substrings, bool invalidSubstringsAreMet);
}
