/*
 * Contract for a specification view model that exposes the specification rows and a table of
 * missing data as DataTables, along with column widths and context menu items. It offers commands
 * for moving rows, resetting the order, exporting to Excel or Word, and selecting or activating
 * items. It also carries a status message and raises an event when either table is updated, with
 * property change notification coming from INotifyPropertyChanged.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Specification.Visualization.ViewModel;

public interface IConcurrentSpecificationViewModel : INotifyPropertyChanged
{
    ConstantDictionary<string, double> ColumnsWidths { get; }
    ViewId? SpecificationViewId { get; set; }
    IReadOnlyList<TableViewContextMenuItem> ContextMenuItems { get; }
    ICommand MoveUpCommand { get; }
    ICommand MoveDownCommand { get; }
    ICommand MoveUpOn10LinesCommand { get; }
    ICommand MoveDownOn10LinesCommand { get; }
    ICommand MoveToTheTopCommand { get; }
    ICommand MoveToTheBottomCommand { get; }
    ICommand GenerateExcelReportCommand { get; }
    ICommand GenerateWordReportCommand { get; }
    ICommand SelectItemsCommand { get; }
    ICommand ActivateViewCommand { get; }
    ICommand ResetOrderCommand { get; }
    DataTable DataTable { get; }
    DataTable TableOfMissingData { get; }
    string? StatusMessage { get; }
    bool ControlElementsFiltering { get; }
    event EventHandler<TableUpdatedEventArgs> TableUpdated;
    event EventHandler<TableUpdatedEventArgs> MissingDataTableUpdated;
    Predicate<string> IsColumnDisplayedInDocument { get; }
}
