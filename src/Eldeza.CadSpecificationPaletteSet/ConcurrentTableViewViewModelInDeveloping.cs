using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.ViewModel;
using Eldeza.TableView.DataVisualisation;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using TableUpdatedEventArgs = Eldeza.Specification.Visualization.ViewModel.TableUpdatedEventArgs;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// The project's table view view model (Eldeza.TableView.DataVisualisation), which builds the shown table view's table, under the specification view
/// model's contract, for the table view manager's palette. A table view's rows follow its profile's sorting and no command
/// stores another order, so the row moving and order reset commands are never available.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewViewModelInDeveloping : IConcurrentTableViewViewModelInDeveloping
{
    private readonly IConcurrentTableViewViewModel _tableViewViewModel;
    private readonly ICommand _noRowReordering;

    public ConcurrentTableViewViewModelInDeveloping(IConcurrentTableViewViewModel tableViewViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewViewModel, nameof(tableViewViewModel));

        _tableViewViewModel = tableViewViewModel;
        // Raised as this view model's own, so the control reading this view model rebinds its tables.
        _tableViewViewModel.PropertyChanged += (_, args) => PropertyChanged?.Invoke(this, args);
        _tableViewViewModel.TableUpdated += (_, args) => TableUpdated?.Invoke(this, new TableUpdatedEventArgs(args.RowToSelect));
        _tableViewViewModel.MissingDataTableUpdated += (_, args) => MissingDataTableUpdated?.Invoke(this, new TableUpdatedEventArgs(args.RowToSelect));
        _noRowReordering = new RelayCommand(
            canExecute: _ => false,
            execute: _ => throw new InvalidOperationException("A table view's rows follow its profile's sorting."));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public event EventHandler<TableUpdatedEventArgs>? TableUpdated;

    public event EventHandler<TableUpdatedEventArgs>? MissingDataTableUpdated;

    /// <summary>
    /// The shown table view; setting it makes the table view view model build its table.
    /// </summary>
    public ViewId? SpecificationViewId
    {
        get => _tableViewViewModel.TableViewId;
        set => _tableViewViewModel.TableViewId = value;
    }

    public ConstantDictionary<string, double> ColumnsWidths => _tableViewViewModel.ColumnsWidths;

    public IReadOnlyList<TableViewContextMenuItem> ContextMenuItems => _tableViewViewModel.ContextMenuItems;

    public ICommand MoveUpCommand => _noRowReordering;

    public ICommand MoveDownCommand => _noRowReordering;

    public ICommand MoveUpOn10LinesCommand => _noRowReordering;

    public ICommand MoveDownOn10LinesCommand => _noRowReordering;

    public ICommand MoveToTheTopCommand => _noRowReordering;

    public ICommand MoveToTheBottomCommand => _noRowReordering;

    public ICommand ResetOrderCommand => _noRowReordering;

    public ICommand GenerateExcelReportCommand => _tableViewViewModel.GenerateExcelReportCommand;

    public ICommand GenerateWordReportCommand => _tableViewViewModel.GenerateWordReportCommand;

    public ICommand SelectItemsCommand => _tableViewViewModel.SelectItemsCommand;

    public ICommand ActivateViewCommand => _tableViewViewModel.ActivateViewCommand;

    public DataTable? DataTable => _tableViewViewModel.DataTable;

    public DataTable? TableOfMissingData => _tableViewViewModel.TableOfMissingData;

    public string? StatusMessage => _tableViewViewModel.StatusMessage;

    public bool ControlElementsFiltering => _tableViewViewModel.ControlElementsFiltering;

    public Predicate<string> IsColumnDisplayedInDocument => _tableViewViewModel.IsColumnDisplayedInDocument;
}
