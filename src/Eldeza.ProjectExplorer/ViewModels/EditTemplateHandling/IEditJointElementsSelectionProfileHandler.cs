using Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

/// <summary>
/// Opens the editor of a joint elements selection profile from its product item.
/// </summary>
public interface IEditJointElementsSelectionProfileHandler : IEditTemplateHandler
{
}
