/*
 * Describes the view model behind the indirect formula dialog: the formula is exposed as a
 * sequence of pieces, and the editor is told through events when a property or function is added
 * or when the formula changes. The edited pieces come back through SaveFormula, together with a
 * flag for whether any invalid piece was met.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Eldeza.Editor.Basic.Events;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

/// <summary>
/// The indirect formula dialog: the formula's pieces, the family picker that adds properties, and
/// the check of the formula.
/// </summary>
public interface IIndirectFormulaFieldSettingViewModel : IIndirectFormulaEditorViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }

    IndirectFormulaEvaluationDependencies CurrentFormulaEvaluationDependencies { get; }

    IEnumerable<IIndirectFormulaSubstring> FormulaSubstrings { get; }

    bool IsFormulaValid { get; set; }

    ICommand CheckFormulaCommand { get; }

    ICommand ShowFunctionsListCommand { get; }

    event EventHandler<NamedIndirectPropertyIdentifier>? PropertyAdded;

    event EventHandler<string>? FunctionAdded;

    event EventHandler? FormulaChanged;

    void FormulaIsChanged();

    void EditProperty(IndirectFormulaInline inline, Window parent);

    /// <summary>
    /// Takes back the pieces the editor built, with the flag telling whether any of them were
    /// invalid.
    /// </summary>
    void SaveFormula(ConstantList<IIndirectFormulaSubstring> formulaSubstrings, bool invalidSubstringsAreMet);

    void CloseFunctionsWindow();
}
