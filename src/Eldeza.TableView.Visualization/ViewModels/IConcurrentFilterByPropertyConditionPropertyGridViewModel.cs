using Eldeza.PropertyPage.Gui.PropertyGrid;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The property grid a table view profile's filter by property condition is edited in.
/// </summary>
public interface IConcurrentFilterByPropertyConditionPropertyGridViewModel : IConcurrentPropertyGridViewModel
{
}
