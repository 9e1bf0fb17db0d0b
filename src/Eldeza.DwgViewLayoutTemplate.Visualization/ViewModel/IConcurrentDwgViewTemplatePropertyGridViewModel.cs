using Eldeza.PropertyPage.Gui.PropertyGrid;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;

/// <summary>
/// The property grid of the drawing view template editor, which shows the selected tree item's properties.
/// </summary>
public interface IConcurrentDwgViewTemplatePropertyGridViewModel : IConcurrentPropertyGridViewModel
{
}
