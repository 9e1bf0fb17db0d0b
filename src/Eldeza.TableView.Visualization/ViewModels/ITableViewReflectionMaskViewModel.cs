using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of a column reflection's mask window: the mask being edited, the families, properties, counters and
/// functions it offers to insert, and its check.
/// </summary>
public interface ITableViewReflectionMaskViewModel : IMaskEditorViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    ITableViewCountersViewModel CountersViewModel { get; }

    ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }

    ICommand CheckMaskCommand { get; }

    ICommand ShowFunctionsListCommand { get; }

    /// <summary>
    /// The mask as last saved.
    /// </summary>
    TableViewReflectionMask TableViewMask { get; }

    IEnumerable<IMaskSubstring> MaskSubstrings { get; }

    /// <summary>
    /// Whether the last check found the mask valid.
    /// </summary>
    bool IsMaskValid { get; set; }

    event EventHandler<NamedPropertyIdentifier>? PropertyAdded;

    event EventHandler<NamedNestedPropertyIdentifier>? NestedPropertyAdded;

    event EventHandler<string>? FunctionAdded;

    /// <summary>
    /// Raised when a check begins, for the window to save the mask it shows.
    /// </summary>
    event EventHandler? MaskChanged;

    void MaskIsChanged();

    void SaveMask(ConstantList<IMaskSubstring> maskSubstrings, bool invalidSubstringsAreMet);

    void EditProperty(TableViewMaskInline inline, Window? parent);

    void CloseFunctionsWindow();
}
