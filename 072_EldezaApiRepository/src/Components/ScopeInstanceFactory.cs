using System.Reflection;

using Eldeza.Core.Container;

namespace Eldeza.Api.Repository.Components;

/// <summary>
/// Creates one instance of every type marked with an attribute, the way the plug-in's container
/// registers them: each constructor argument is resolved from the scope (and its base scopes).
/// Written from <see cref="ApplicationScope" />'s calls.
/// </summary>
internal sealed class ScopeInstanceFactory : IAttributedInstanceFactory
{
    private readonly IEldezaTypesProvider _typesProvider;
    private readonly ComponentsScope _scope;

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
