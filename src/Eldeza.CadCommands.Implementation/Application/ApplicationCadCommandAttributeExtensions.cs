/*
 * Turns an application command attribute into an ApplicationCadCommandDescription by copying its
 * group, name, description provider type and command type, in that order.
 */
using ApplicationCadCommandAttribute = Eldeza.CadCommands.Attributes.ApplicationCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Application;

internal static class ApplicationCadCommandAttributeExtensions
{
    internal static ApplicationCadCommandDescription ToApplicationCadCommandDescription(
        this ApplicationCadCommandAttribute commandAttribute)
    {
        // Only the attribute itself is checked for null here; its four values are passed on
        // unchanged.
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        var group = commandAttribute.Group;
        var name = commandAttribute.Name;
        var descriptionProviderType = commandAttribute.DescriptionProviderType;
        var commandType = commandAttribute.Type;
        return new ApplicationCadCommandDescription(group, name, descriptionProviderType,
            commandType);
    }
}
