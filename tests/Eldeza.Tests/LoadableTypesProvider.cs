using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Tests;

/// <summary>
/// The start's types provider over the same Eldeza assemblies, taking the types that load on this
/// machine: the WPF views of the plug-in assembly can't load where WPF does not run, and
/// EldezaTypesProvider refuses an assembly whose types don't all load. As Eldeza.CadLoader's assemblies loader, it
/// leaves out an assembly whose name holds "Tests": the program's assemblies only, never this one.
/// </summary>
internal sealed class LoadableTypesProvider : IEldezaTypesProvider
{
    /// <param name="testTypes">A test's own classes, taken with the program's types.</param>
    /// <param name="givenComponents">Components the start hands in itself, in place of Init's WPF ones (the test's UI
    /// dispatcher manager): a class whose constructor takes a service only they give is built here.</param>
    public LoadableTypesProvider(Type[] testTypes, params Type[] givenComponents)
    {
        Assemblies = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetName().Name is { } name && (name.StartsWith("Eldeza.", StringComparison.OrdinalIgnoreCase) || name.Equals("Eldeza", StringComparison.OrdinalIgnoreCase)) &&
                !name.Contains("Tests", StringComparison.OrdinalIgnoreCase))
            .ToConstantList();
        var types = Assemblies.AsEnumerable()
            .SelectMany(LoadableTypes)
            .Concat(testTypes)
            .Where(t => !t.IsDefined(typeof(InterceptorProxyClassAttribute), false))
            .ToList();
        Types = WithoutClassesNeedingWpfToConstruct(types, givenComponents).ToConstantList();
    }

    public ConstantList<Assembly> Assemblies { get; }

    public ConstantList<Type> Types { get; }

    public TypeEnumeration EnumerateTypes() => new(Types.AsEnumerable());

    public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute => EnumerateTypes().WithAttribute<TAttribute>();

    public TypeEnumeration TypesWithBase<TBase>() => EnumerateTypes().WhereAssignableTo<TBase>();

    public TypeEnumeration TypesWithBase(Type baseType) => EnumerateTypes().WhereAssignableTo(baseType);

    /// <summary>
    /// A class whose constructor takes a WPF type (a converter's interface, say) loads, but the start
    /// reads its constructors, which can't load here; a class whose constructor takes a service only
    /// such classes give can't be built here either (the project lifetime activates its singletons).
    /// </summary>
    private static List<Type> WithoutClassesNeedingWpfToConstruct(List<Type> types, Type[] givenComponents)
    {
        var parameters = new Dictionary<Type, Type[]>();
        foreach (var type in types)
        {
            try
            {
                parameters[type] = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .SelectMany(constructor => constructor.GetParameters()).Select(parameter => parameter.ParameterType).ToArray();
            }
            catch (FileNotFoundException)
            {
                // Left out of the map: its constructors don't load here.
            }
        }

        var dropped = types.Where(type => !parameters.ContainsKey(type)).ToList();
        var kept = types.Where(parameters.ContainsKey).ToList();
        while (true)
        {
            var unavailable = kept.Where(type => parameters[type].Any(parameter => parameter.IsInterface &&
                dropped.Any(parameter.IsAssignableFrom) && !kept.Concat(givenComponents).Any(other => !other.IsInterface && !other.IsAbstract && parameter.IsAssignableFrom(other)))).ToList();
            if (unavailable.Count == 0)
            {
                return kept;
            }

            dropped.AddRange(unavailable);
            kept = kept.Except(unavailable).ToList();
        }
    }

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
