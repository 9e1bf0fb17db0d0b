/*
 * Registers every type marked with ProjectDocumentCadCommandAttribute in the project scope. It
 * adds a document command provider registration carrying the type's description to the base
 * class's self registration.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using ProjectDocumentCadCommandAttribute =
    Eldeza.CadCommands.Attributes.ProjectDocumentCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Project;

[CustomRegistrator]
internal sealed class ProjectDocumentCommandTypeRegistrator :
    ProjectCommandTypeRegistratorBase<ProjectDocumentCadCommandAttribute>
{
    protected override ProjectCadCommandDescription ToProjectCadCommandDescription(
        ProjectDocumentCadCommandAttribute commandAttribute)
    {
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        // Resolves to ProjectDocumentCadCommandAttributeExtensions, the same conversion the dummy
        // registrator for this attribute uses.
        return commandAttribute.ToProjectCadCommandDescription();
    }

    protected override IRegistration<IProjectLifetimeTag> CreateRegistration(
        ProjectCadCommandDescription commandDescription, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(commandDescription);
        Guard.ThrowIf.Argument.IsNull(type);
        var descriptionDependency = new CustomDependency<ProjectCadCommandDescription>(
            commandDescription);
        // For a command type Foo this yields ConcurrentProjectDocumentCadCommandProvider<Foo>,
        // registered with the description as its custom dependency.
        var commandProviderType = typeof(ConcurrentProjectDocumentCadCommandProvider<>)
            .MakeGenericType(type);
        return new RegistrationWithCustomDependencies<IProjectLifetimeTag>(
            commandProviderType, [descriptionDependency]);
    }
}
