using System.ComponentModel;
using System.Data;
using System.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.ViewModel;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// The table view's view model: the table built for the shown table view, its table of missing data, report export and
/// selection commands (written from its class and call logger).
/// </summary>
public interface IConcurrentTableViewViewModel : INotifyPropertyChanged
{
    ConstantDictionary<string, double> ColumnsWidths { get; }

    /// <summary>
    /// The table view shown; setting it enqueues the table's rebuild.
    /// </summary>
    ViewId? TableViewId { get; set; }

    IReadOnlyList<TableViewContextMenuItem> ContextMenuItems { get; }

    ICommand GenerateExcelReportCommand { get; }

    ICommand GenerateWordReportCommand { get; }

    ICommand SelectItemsCommand { get; }

    ICommand ActivateViewCommand { get; }

    DataTable? DataTable { get; }

    DataTable? TableOfMissingData { get; }

    string? StatusMessage { get; }

    bool ControlElementsFiltering { get; }

    event EventHandler<TableUpdatedEventArgs>? TableUpdated;

    event EventHandler<TableUpdatedEventArgs>? MissingDataTableUpdated;

    Predicate<string> IsColumnDisplayedInDocument { get; }
}
