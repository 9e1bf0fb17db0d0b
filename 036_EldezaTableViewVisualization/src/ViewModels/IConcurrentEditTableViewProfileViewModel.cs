namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of the table view profile editor window.
/// </summary>
public interface IConcurrentEditTableViewProfileViewModel;
