using System.Windows;
using System.Windows.Input;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// The reference value formula window's view model: the formula the user types out of properties
/// and functions, and its check.
/// </summary>
public interface IReferenceValueFormulaViewModel
{
    ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }

    ReferenceValueFormula CurrentFormula { get; }

    IEnumerable<IReferenceValueFormulaSubstring> FormulaSubstrings { get; }

    bool IsFormulaValid { get; set; }

    ICommand CheckFormulaCommand { get; }

    ICommand ShowFunctionsListCommand { get; }

    event EventHandler<NamedNestedFamilyFieldIdentifier>? PropertyAdded;

    event EventHandler<string>? FunctionAdded;

    /// <summary>
    /// Raised when the formula is to be checked, for the window to save the typed text first.
    /// </summary>
    event EventHandler? FormulaChanged;

    void FormulaIsChanged();

    void EditProperty(ReferenceValueFormulaInline inline, Window parent);

    void SaveFormula(ConstantList<IReferenceValueFormulaSubstring> formulaSubstrings, bool invalidSubstringsAreMet);

    void CloseFunctionsWindow();
}
