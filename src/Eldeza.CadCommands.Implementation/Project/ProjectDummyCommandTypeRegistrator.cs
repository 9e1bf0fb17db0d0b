/*
 * Supplies DummyCommandTypeRegistratorBase with descriptions for ProjectCadCommandAttribute types
 * through the attribute's ToProjectCadCommandDescription extension, as
 * ProjectCommandTypeRegistrator does, after rejecting a null attribute.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using ProjectCadCommandAttribute = Eldeza.CadCommands.Attributes.ProjectCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Project;

[CustomRegistrator]
internal sealed class ProjectDummyCommandTypeRegistrator :
    DummyCommandTypeRegistratorBase<ProjectCadCommandAttribute>
{
    protected override ProjectCadCommandDescription ToProjectCadCommandDescription(
        ProjectCadCommandAttribute commandAttribute)
    {
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        return commandAttribute.ToProjectCadCommandDescription();
    }
}
