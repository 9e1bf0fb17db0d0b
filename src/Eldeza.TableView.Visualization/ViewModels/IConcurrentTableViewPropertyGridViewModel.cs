using Eldeza.PropertyPage.Gui.PropertyGrid;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The property grid of the table view profile editor, which shows the selected tree item's properties.
/// </summary>
public interface IConcurrentTableViewPropertyGridViewModel : IConcurrentPropertyGridViewModel
{
}
