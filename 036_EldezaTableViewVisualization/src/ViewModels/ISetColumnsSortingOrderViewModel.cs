using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of the columns sorting order dialog: the columns in their order and the commands
/// that move one of them.
/// </summary>
public interface ISetColumnsSortingOrderViewModel
{
    ObservableCollection<ColumnValue> RangeValidValues { get; }

    ICommand MoveUpCurrentCustomEnumValue { get; }

    ICommand MoveDownCurrentCustomEnumValue { get; }
}
