/*
 * Caches, per type, the resource manager for its texts, with one cache per application lifetime
 * scope. A property resolves through its declaring type; the base name is the type's own embedded
 * resources or else the nearest enclosing namespace's Resources.Strings.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ResourceHelpers;

/// <inheritdoc />
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentResourceManagerProvider : IConcurrentResourceManagerProvider
{
    private const string ResourcesSuffix = ".resources";

    private readonly ConcurrentDictionary<Type, ResourceManager> _resourceManagers = new();

    public ResourceManager Provide(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));

        // Under contention GetOrAdd may build a manager more than once, but only one per type is
        // kept and returned.
        return _resourceManagers.GetOrAdd(type,
            x => new ResourceManager(GetBaseName(x), x.Assembly));
    }

    public ResourceManager Provide(PropertyInfo property)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));

        var declaringType = property.DeclaringType;
        Guard.ThrowIf.Variable.IsNull(declaringType, nameof(declaringType));
        return Provide(declaringType);
    }

    private static string GetBaseName(Type type)
    {
        var resourceNames = type.Assembly.GetManifestResourceNames();
        if (resourceNames.Contains(type.FullName + ResourcesSuffix))
            return type.FullName!;

        // For namespace A.B.C it tries A.B.C, then A.B, then A; after that no dot is left, the
        // slice is empty and the loop stops.
        for (var ns = type.Namespace; !string.IsNullOrEmpty(ns); ns = ns[..Math.Max(ns.LastIndexOf('.'), 0)])
        {
            var baseName = ns + ".Resources.Strings";
            if (resourceNames.Contains(baseName + ResourcesSuffix))
                return baseName;
        }

        throw new MissingManifestResourceException($"No resources found for {type.FullName}");
    }
}
