using System;
using System.Linq;
using System.Reflection;
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Tests;

/// <summary>
/// The start's types provider over the same Eldeza assemblies, taking the types that load on this
/// machine: the WPF views of the plug-in assembly can't load where WPF does not run, and
/// EldezaTypesProvider refuses an assembly whose types don't all load.
/// </summary>
internal sealed class LoadableTypesProvider : IEldezaTypesProvider
{
    public LoadableTypesProvider()
    {
        Assemblies = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetName().Name is { } name && (name.StartsWith("Eldeza.", StringComparison.OrdinalIgnoreCase) || name.Equals("Eldeza", StringComparison.OrdinalIgnoreCase)))
            .ToConstantList();
        Types = Assemblies.AsEnumerable()
            .SelectMany(LoadableTypes)
            .Where(t => !t.IsDefined(typeof(InterceptorProxyClassAttribute), false))
            .ToConstantList();
    }

    public ConstantList<Assembly> Assemblies { get; }

    public ConstantList<Type> Types { get; }

    public TypeEnumeration EnumerateTypes() => new(Types.AsEnumerable());

    public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute => EnumerateTypes().WithAttribute<TAttribute>();

    public TypeEnumeration TypesWithBase<TBase>() => EnumerateTypes().WhereAssignableTo<TBase>();

    public TypeEnumeration TypesWithBase(Type baseType) => EnumerateTypes().WhereAssignableTo(baseType);

    private static Type[] LoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            return ex.Types.OfType<Type>().ToArray();
        }
    }
}
