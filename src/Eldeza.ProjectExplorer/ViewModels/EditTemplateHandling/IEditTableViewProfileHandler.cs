using Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

/// <summary>
/// Opens the editor of a table view profile from its product item.
/// </summary>
public interface IEditTableViewProfileHandler : IEditTemplateHandler
{
}
