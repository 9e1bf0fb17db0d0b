/*
 * Finds types marked with CadReactorAttribute and turns them into container registrations grouped
 * by lifetime tag. BuildRegistrationMap gives each ICadReactor<T> interface that a type implements
 * a per-request registration under tag T. GetRegistrations then emits, for each tag, one singleton
 * registration of ReactorActivator for that tag, followed by that tag's reactor registrations.
 */
using Eldeza.CadPlatform.Reactors;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common;

namespace Eldeza.CadPlatform.Implementation.Reactors;

[CustomRegistrator]
internal sealed class ReactorRegistrator : ICustomRegistrator<INamedLifetimeTag>
{
    public IReadOnlyList<IRegistration<INamedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var registrationMap = BuildRegistrationMap(typesProvider);
        var registrationList = new List<IRegistration<INamedLifetimeTag>>();

        // Example: X implements ICadReactor<A>, and Y implements both ICadReactor<A> and
        // ICadReactor<B>. The map is then A:[X, Y] and B:[Y], and the list holds an activator for
        // A with X and Y, and an activator for B with Y.
        foreach (var kvp in registrationMap)
        {
            var reactorActivatorRegistration = NewReactorActivatorRegistration(kvp.Key);
            registrationList.Add(reactorActivatorRegistration);

            var tagReactorRegistrations = kvp.Value;
            registrationList.AddRange(tagReactorRegistrations);
        }
        return registrationList;
    }

    private static IRegistration<INamedLifetimeTag> NewReactorActivatorRegistration(Type lifetimeTag)
    {
        var typeOfActivator = typeof(ReactorActivator<>).MakeGenericType(lifetimeTag);

        var registratorType = typeof(SingletonRegistration<>).MakeGenericType(lifetimeTag);

        // The activator type and true are passed as constructor arguments to the
        // SingletonRegistration for the tag; a null result stops registration at the guard.
        var registrator = (IRegistration<INamedLifetimeTag>?)Activator.CreateInstance(registratorType, typeOfActivator, true);
        Guard.ThrowIf.Variable.IsNull(registrator);

        return registrator;
    }

    private static Dictionary<Type, List<IRegistration<INamedLifetimeTag>>> BuildRegistrationMap(IEldezaTypesProvider typesProvider)
    {
        var result = new Dictionary<Type, List<IRegistration<INamedLifetimeTag>>>();

        var reactorTypes = typesProvider.TypesWithAttribute<CadReactorAttribute>();
        foreach (var reactorType in reactorTypes)
        {
            var reactorGenericTypes = reactorType
                .GetInterfaces()
                .Where(i => i is { IsGenericType: true } &&
                            i.GetGenericTypeDefinition() == typeof(ICadReactor<>));

            foreach (var reactorGenericType in reactorGenericTypes)
            {
                var reactorGenericArgs = reactorGenericType.GetGenericArguments();
                // ICadReactor has one type parameter, so index 0 is the lifetime tag; a type
                // implementing it for two tags yields two registrations.
                var tagName = reactorGenericArgs[0];

                var tagReactorRegistration = (IRegistration<INamedLifetimeTag>)Activator.CreateInstance(typeof(PerRequestRegistration<>).MakeGenericType(tagName), reactorType)!;

                if (!result.TryGetValue(tagName, out var tagReactorList))
                {
                    tagReactorList = new List<IRegistration<INamedLifetimeTag>>();
                    result.Add(tagName, tagReactorList);
                }
                tagReactorList.Add(tagReactorRegistration);
            }
        }

        return result;
    }
}
