/*
 * Converts a project document command attribute into a ProjectCadCommandDescription, copying
 * group, name, description provider type and the attribute's Type as the modal command type.
 */
using ProjectDocumentCadCommandAttribute =
    Eldeza.CadCommands.Attributes.ProjectDocumentCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Project;

internal static class ProjectDocumentCadCommandAttributeExtensions
{
    internal static ProjectCadCommandDescription ToProjectCadCommandDescription(
        this ProjectDocumentCadCommandAttribute commandAttribute)
    {
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        var group = commandAttribute.Group;
        var name = commandAttribute.Name;
        var descriptionProviderType = commandAttribute.DescriptionProviderType;
        var commandType = commandAttribute.Type;
        // A null group, name or description provider type is rejected by the description's
        // constructor.
        return new ProjectCadCommandDescription(group, name, descriptionProviderType, commandType);
    }
}
