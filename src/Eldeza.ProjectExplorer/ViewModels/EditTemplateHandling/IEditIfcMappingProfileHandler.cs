using Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

/// <summary>
/// Opens the editor of an IFC mapping profile from its product item.
/// </summary>
public interface IEditIfcMappingProfileHandler : IEditTemplateHandler
{
}
