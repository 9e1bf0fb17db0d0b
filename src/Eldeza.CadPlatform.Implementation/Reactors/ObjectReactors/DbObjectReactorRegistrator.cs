/*
 * Builds container registrations for every type marked with DbObjectReactorAttribute. Reactor
 * types are grouped by four values: observed object type, observable-objects provider type,
 * lifetime tag from the attribute, and the manager type chosen by scope. Each group yields one
 * per-request registration per reactor plus one manager registration. The manager is closed over
 * the observed and provider types, and one provider instance, created for the group, is injected
 * into it. The type arguments and lifetime are known only at runtime, so a generic helper is
 * invoked through reflection.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

[CustomRegistrator]
internal sealed class DbObjectReactorRegistrator : ICustomRegistrator<INamedLifetimeTag>
{
    /// <summary>
    /// Resolved once per type load. The lookup needs NonPublic|Static because the helper is private
    /// static; if it cannot be found, type initialization fails.
    /// </summary>
    private static readonly MethodInfo GetRegistrationsMethod =
        typeof(DbObjectReactorRegistrator)
            .GetMethod(nameof(GetRegistrationsInternal),
                BindingFlags.NonPublic | BindingFlags.Static) ?? throw new NullReferenceException(
            nameof(GetRegistrationsMethod));

    public IReadOnlyList<IRegistration<INamedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // RegistrationParameters is a record struct, so keys compare by value. Reactors with
        // identical four types share one list and one manager.
        var registrationGroups = new Dictionary<RegistrationParameters, List<Type>>();
        // Counts reactor types. With the group count, it sizes the result list.
        var totalCount = 0;

        foreach (var type in typesProvider.TypesWithAttribute<DbObjectReactorAttribute>())
        {
            var attribute = type.GetAttributeOrThrow<DbObjectReactorAttribute>();

            var reactorGenericInterface = type.GetGenericInterface(typeof(IRegisterableDbObjectReactor<,>));
            var reactorManagerTypeDefinition = GetReactorManagerTypeDefinition(type);

            // The first generic argument of IRegisterableDbObjectReactor<,> is the observed object
            // type; the second is the provider type.
            var observedObjectType = reactorGenericInterface.GetGenericArguments()[0];
            var observableObjectsProviderType = reactorGenericInterface.GetGenericArguments()[1];

            var registrationParameters = new RegistrationParameters(
                ObservedObjectType: observedObjectType,
                ObservableObjectsProviderType: observableObjectsProviderType,
                LifetimeTagType: attribute.LifetimeTag,
                ReactorManagerTypeDefinition: reactorManagerTypeDefinition);

            // The list is created the first time a parameter combination appears.
            registrationGroups.GetOrAdd(registrationParameters, static () => new List<Type>()).Add(type);
            totalCount++;
        }

        // One registration per reactor plus one manager per group. For example, three reactors in
        // two groups give a capacity of 5.
        var result = new List<IRegistration<INamedLifetimeTag>>(totalCount + registrationGroups.Count);

        foreach (var (registrationParameters, dbObjectReactorsTypes) in registrationGroups)
        {
            // The helper is an iterator, so Invoke only returns the sequence. The body, including
            // provider creation, runs during AddRange. Its exceptions therefore surface here
            // unwrapped, not as TargetInvocationException.
            var registrations = GetRegistrations(registrationParameters, dbObjectReactorsTypes);

            result.AddRange(registrations);
        }

        return result;
    }

    /// <summary>
    /// A reactor must implement exactly one of the two scoped interfaces. Implementing both or
    /// neither throws.
    /// </summary>
    private static Type GetReactorManagerTypeDefinition(Type reactorType)
    {
        var isDatabaseScoped =
            ImplementsGenericInterface(reactorType, typeof(IRegisterableDatabaseScopedDbObjectReactor<,>));
        var isDocumentScoped =
            ImplementsGenericInterface(reactorType, typeof(IRegisterableDocumentScopedDbObjectReactor<,>));

        if (isDatabaseScoped && isDocumentScoped)
        {
            throw new InvalidOperationException(
                $"Db object reactor '{reactorType.Name}' must declare exactly one scope, but implements both " +
                $"'{typeof(IRegisterableDatabaseScopedDbObjectReactor<,>).Name}' and " +
                $"'{typeof(IRegisterableDocumentScopedDbObjectReactor<,>).Name}'");
        }

        if (isDatabaseScoped)
        {
            return typeof(ConcurrentDatabaseScopedCadDbObjectReactorManager<,>);
        }

        if (isDocumentScoped)
        {
            return typeof(ConcurrentDocumentScopedCadDbObjectReactorManager<,>);
        }

        throw new InvalidOperationException(
            $"Db object reactor '{reactorType.Name}' must declare its scope by implementing " +
            $"'{typeof(IRegisterableDatabaseScopedDbObjectReactor<,>).Name}' or " +
            $"'{typeof(IRegisterableDocumentScopedDbObjectReactor<,>).Name}'");
    }

    /// <summary>
    /// Matches any closed form of the open generic definition, whatever its type arguments are.
    /// </summary>
    private static bool ImplementsGenericInterface(Type type, Type genericInterfaceDefinition)
    {
        return type.GetInterfaces()
            .Any(iface => iface.IsGenericType && iface.GetGenericTypeDefinition() == genericInterfaceDefinition);
    }

    private static IEnumerable<IRegistration<INamedLifetimeTag>> GetRegistrations(
        RegistrationParameters registrationParameters, IReadOnlyList<Type> dbObjectReactorsTypes)
    {
        // The method is closed over three runtime types. If they break the helper's constraints,
        // MakeGenericMethod throws ArgumentException. Invoke gets a null target because the helper
        // is static.
        return (IEnumerable<IRegistration<INamedLifetimeTag>>)GetRegistrationsMethod
            .MakeGenericMethod(registrationParameters.ObservedObjectType,
                registrationParameters.ObservableObjectsProviderType, registrationParameters.LifetimeTagType)
            .Invoke(null,
                [dbObjectReactorsTypes, registrationParameters.ReactorManagerTypeDefinition])!;
    }

    private static IEnumerable<
        IRegistration<INamedLifetimeTag>>
        GetRegistrationsInternal<
            TObservedObject,
            [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)]
            TObservableObjectsProvider,
            TLifetime>(
            IReadOnlyList<Type> dbObjectReactorsTypes,
            Type reactorManagerTypeDefinition)
        where TObservedObject : class, ICadDbObjectReadOnly
        where TObservableObjectsProvider : class, IDbObjectReactorObservableObjectsProvider<TObservedObject>
        where TLifetime : class, INamedLifetimeTag
    {
        // Each reactor in the group is registered per request under the group's lifetime tag.
        foreach (var dbObjectReactorType in dbObjectReactorsTypes.ToReadOnly())
        {
            yield return new PerRequestRegistration<TLifetime>(dbObjectReactorType);
        }

        // Requires a public parameterless constructor. A single provider instance is created per
        // group and shared only by that group's manager.
        var observableObjectsProvider = Activator.CreateInstance<TObservableObjectsProvider>();

        Guard.ThrowIf.Variable.IsNull(observableObjectsProvider);

        var dependency = new CustomDependency<TObservableObjectsProvider>(observableObjectsProvider);

        // Registered under its interfaces, so it is resolved through the manager interfaces.
        yield return new RegistrationWithCustomDependencies<TLifetime>(
            componentType: reactorManagerTypeDefinition.MakeGenericType(typeof(TObservedObject),
                typeof(TObservableObjectsProvider)),
            dependencies: [dependency]);
    }

    /// <summary>
    /// Grouping key for reactors that share one manager registration.
    /// </summary>
    private readonly record struct RegistrationParameters(
        Type ObservedObjectType,
        Type ObservableObjectsProviderType,
        Type LifetimeTagType,
        Type ReactorManagerTypeDefinition);
}
