/*
 * Registers every type marked with ProjectCadCommandAttribute in the project scope. It pairs the
 * base class's self registration with a command provider registration built here.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using ProjectCadCommandAttribute = Eldeza.CadCommands.Attributes.ProjectCadCommandAttribute;
namespace Eldeza.CadCommands.Implementation.Project;

[CustomRegistrator]
internal sealed class ProjectCommandTypeRegistrator :
    ProjectCommandTypeRegistratorBase<ProjectCadCommandAttribute>
{
    protected override ProjectCadCommandDescription ToProjectCadCommandDescription(
        ProjectCadCommandAttribute commandAttribute)
    {
        Guard.ThrowIf.Argument.IsNull(commandAttribute);
        return commandAttribute.ToProjectCadCommandDescription();
    }

    protected override IRegistration<IProjectLifetimeTag> CreateRegistration(
        ProjectCadCommandDescription commandDescription, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(commandDescription);
        Guard.ThrowIf.Argument.IsNull(type);
        // The description built from the attribute travels as a custom dependency of the provider
        // registration.
        var descriptionDependency = new CustomDependency<ProjectCadCommandDescription>(
            commandDescription);
        // Closes the open provider type over the command type, so a command type Foo gives
        // ConcurrentProjectCadCommandProvider<Foo>; MakeGenericType throws ArgumentException if
        // Foo breaks its constraints.
        var commandProviderType = typeof(ConcurrentProjectCadCommandProvider<>).MakeGenericType(
            type);
        return new RegistrationWithCustomDependencies<IProjectLifetimeTag>(
            commandProviderType, [descriptionDependency]);
    }
}
