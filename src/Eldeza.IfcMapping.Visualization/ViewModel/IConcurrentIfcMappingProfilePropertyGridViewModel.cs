using Eldeza.PropertyPage.Gui.PropertyGrid;

namespace Eldeza.IfcMapping.Visualization.ViewModel;

/// <summary>
/// The property grid of the IFC mapping profile editor, which shows the selected tree item's properties.
/// </summary>
public interface IConcurrentIfcMappingProfilePropertyGridViewModel : IConcurrentPropertyGridViewModel
{
}
