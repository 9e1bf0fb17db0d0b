using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Api.Repository.Components;

/// <summary>
/// Creates one instance of every type marked with an attribute, the way the plug-in's container
/// registers them: each constructor argument is resolved from the scope (and its base scopes).
/// Written from <see cref="ApplicationScope" />'s calls.
/// </summary>
internal sealed class ScopeInstanceFactory : IAttributedInstanceFactory
{
    /// <summary>The list forms a constructor takes all of a service's implementations in (an array is each of them).</summary>
    private static readonly Type[] ListTypes = { typeof(IEnumerable<>), typeof(IReadOnlyList<>), typeof(IReadOnlyCollection<>) };

    private readonly IEldezaTypesProvider _typesProvider;
    private readonly ComponentsScope _scope;
    private readonly Dictionary<Type, object> _built = new();

    public ScopeInstanceFactory(IEldezaTypesProvider typesProvider, ComponentsScope scope)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        Guard.ThrowIf.Argument.IsNull(scope);

        _typesProvider = typesProvider;
        _scope = scope;
    }

    /// <inheritdoc />
    /// <exception cref="InvalidOperationException">A marked type does not implement the service, or
    /// no public constructor of it has all its arguments in the scope.</exception>
    public IReadOnlyList<TService> GetInstances<TService, TAttribute>()
        where TService : class
        where TAttribute : Attribute =>
        _typesProvider.TypesWithAttribute<TAttribute>()
                      .ThrowIfNotAssignableTo<TService>()
                      .Where(static type => !type.IsAbstract && !type.ContainsGenericParameters)
                      .Select(type => (TService)CreateInstance(type))
                      .ToList();

    /// <summary>
    /// Builds <typeparamref name="T" /> as the plug-in's container builds its registered classes: each constructor
    /// argument the scope lacks is made from the classes registered by attribute that implement it (all of them for a
    /// list, the only one otherwise), each class built once.
    /// </summary>
    /// <exception cref="InvalidOperationException">An argument has no registered implementation, or the classes depend
    /// on each other in a cycle.</exception>
    public T Create<T>() where T : class => (T)Build(typeof(T), new HashSet<Type>());

    private object Build(Type type, HashSet<Type> path)
    {
        if (_built.TryGetValue(type, out object? built))
            return built;
        if (!path.Add(type))
            throw new InvalidOperationException("Cyclic dependency detected while building " + type.FullName);

        try
        {
            foreach (ConstructorInfo constructor in type.GetConstructors().OrderByDescending(static constructor => constructor.GetParameters().Length))
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                object[] arguments = new object[parameters.Length];
                bool resolved = true;

                for (int i = 0; i < parameters.Length && resolved; i++)
                    resolved = TryGetArgument(parameters[i].ParameterType, path, out arguments[i]!);

                if (resolved)
                    return _built[type] = constructor.Invoke(arguments);
            }
        }
        finally
        {
            path.Remove(type);
        }

        throw new InvalidOperationException("No constructor of " + type.FullName + " has all its arguments registered");
    }

    private bool TryGetArgument(Type type, HashSet<Type> path, [MaybeNullWhen(false)] out object argument)
    {
        if (_scope.TryResolve(type, out argument))
            return true;

        if (type.IsGenericType && ListTypes.Contains(type.GetGenericTypeDefinition()))
        {
            Type item = type.GetGenericArguments()[0];
            List<Type> implementations = Implementations(item);
            Array items = Array.CreateInstance(item, implementations.Count);
            for (int i = 0; i < implementations.Count; i++)
                items.SetValue(Build(implementations[i], path), i);
            argument = items;
            return true;
        }

        List<Type> candidates = Implementations(type);
        if (candidates.Count != 1)
            return false;

        argument = Build(candidates[0], path);
        return true;
    }

    /// <summary>The classes the plug-in's container registers by attribute that implement the service.</summary>
    private List<Type> Implementations(Type service) =>
        _typesProvider.TypesWithBase(service)
                      .Where(static type => !type.IsAbstract && !type.ContainsGenericParameters &&
                                            (type.IsDefined(typeof(InstancePerRequestAttribute)) ||
                                             type.IsDefined(typeof(InstancePerMatchingLifetimeScopeAttribute))))
                      .ToList();

    /// <summary>
    /// Uses the public constructor with the most parameters whose arguments all resolve.
    /// </summary>
    private object CreateInstance(Type type)
    {
        foreach (ConstructorInfo constructor in type.GetConstructors().OrderByDescending(static constructor => constructor.GetParameters().Length))
        {
            ParameterInfo[] parameters = constructor.GetParameters();
            object[] arguments = new object[parameters.Length];
            bool resolved = true;

            for (int i = 0; i < parameters.Length && resolved; i++)
                resolved = _scope.TryResolve(parameters[i].ParameterType, out arguments[i]!);

            if (resolved)
                return constructor.Invoke(arguments);
        }

        throw new InvalidOperationException("No constructor of " + type.FullName + " has all its arguments registered in the scope");
    }
}
