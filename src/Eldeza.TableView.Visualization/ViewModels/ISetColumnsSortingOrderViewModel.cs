namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of the columns sorting order dialog.
/// </summary>
public interface ISetColumnsSortingOrderViewModel;
