/*
 * Scans the supplied types for TAttribute. For each match it yields a self registration of the
 * type, followed by whatever registration the derived class creates from the attribute's
 * description. Derived classes choose both the attribute-to-description conversion and the
 * provider registration.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.LifetimeScopes;
using System.Reflection;
namespace Eldeza.CadCommands.Implementation.Project;

internal abstract class ProjectCommandTypeRegistratorBase<TAttribute> :
    ICustomRegistrator<IProjectLifetimeTag>
     where TAttribute : Attribute
{
    protected abstract IRegistration<IProjectLifetimeTag> CreateRegistration(
        ProjectCadCommandDescription commandDescription, Type type);

    protected abstract ProjectCadCommandDescription ToProjectCadCommandDescription(
        TAttribute commandAttribute);

    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(
         IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var result = new List<IRegistration<IProjectLifetimeTag>>();
        foreach (var type in typesProvider.Types)
        {
            // Types without the attribute are skipped; with five types and two attributed ones,
            // the list holds four registrations, self then provider for each.
            if (type.GetCustomAttribute<TAttribute>() is { } commandAttribute)
            {
                var selfRegistration = new AsSelfPerRequestRegistration<
                    IProjectLifetimeTag>(type);
                result.Add(selfRegistration);
                var commandDescription = ToProjectCadCommandDescription(commandAttribute);
                var commandProviderRegistration = CreateRegistration(
                    commandDescription, type);
                result.Add(commandProviderRegistration);
            }
        }
        return result;
    }
}
