using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Asks the user for a tree item's reference value formula in the formula window.
/// </summary>
public interface IReferenceValueFormulaProvider
{
    bool TryProvide(Window? ownerWindow, ReferenceValueFormulaOfTreeItem initialFormula, [MaybeNullWhen(false)] out ReferenceValueFormulaOfTreeItem formula);
}
