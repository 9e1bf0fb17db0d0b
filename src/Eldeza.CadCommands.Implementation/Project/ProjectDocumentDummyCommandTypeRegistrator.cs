/*
 * Supplies DummyCommandTypeRegistratorBase with descriptions for
 * ProjectDocumentCadCommandAttribute types. It builds them with the same extension that
 * ProjectDocumentCommandTypeRegistrator calls, so both get the same group, name and modal type.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using ProjectDocumentCadCommandAttribute =
    Eldeza.CadCommands.Attributes.ProjectDocumentCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Project;

[CustomRegistrator]
internal sealed class ProjectDocumentDummyCommandTypeRegistrator :
    DummyCommandTypeRegistratorBase<ProjectDocumentCadCommandAttribute>
{
    protected override ProjectCadCommandDescription ToProjectCadCommandDescription(
        ProjectDocumentCadCommandAttribute commandAttribute)
    {
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        return commandAttribute.ToProjectCadCommandDescription();
    }
}
