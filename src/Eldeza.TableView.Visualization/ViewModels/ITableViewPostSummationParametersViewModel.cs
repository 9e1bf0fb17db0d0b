using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of a column reflection's post-summation window: the mask applied to the column's sum, the counters
/// and functions it offers to insert, and its check.
/// </summary>
public interface ITableViewPostSummationParametersViewModel : IMaskEditorViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    ITableViewCountersViewModel CountersViewModel { get; }

    ICommand CheckMaskCommand { get; }

    ICommand ShowFunctionsListCommand { get; }

    /// <summary>
    /// The kind of the sum the mask takes.
    /// </summary>
    SummationKind SummationKind { get; }

    /// <summary>
    /// The mask as last saved.
    /// </summary>
    TableViewPostSummationMask PostSummationMask { get; }

    IEnumerable<IMaskSubstring> MaskSubstrings { get; }

    PostSummationMaskStatus MaskStatus { get; set; }

    event EventHandler<string>? FunctionAdded;

    /// <summary>
    /// Raised when a check begins, for the window to save the mask it shows.
    /// </summary>
    event EventHandler? MaskChanged;

    void MaskIsChanged();

    void SaveMask(ConstantList<IMaskSubstring> maskSubstrings, bool invalidSubstringIsMet);

    void CloseFunctionsWindow();
}
