/*
 * Extension helpers for reading attributes off types and members by reflection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Eldeza.ModelsRepository.Implementation.DataSchema;

/// <summary>
/// Reads attributes of facade interfaces and their members; a type's hierarchy is the type and
/// every interface it inherits.
/// </summary>
internal static class AttributeExtensions
{
    public static TAttribute GetCustomAttributeOrThrow<TAttribute>(this MemberInfo member)
        where TAttribute : Attribute
    {
        Guard.ThrowIf.Argument.IsNull(member, nameof(member));

        var attribute = member.GetCustomAttribute<TAttribute>();
        // A missing attribute throws with the attribute type and member named, for example
        // "FamilyPropertyAttribute of SerialNumber".
        Guard.ThrowIf.Variable.IsNull(attribute, typeof(TAttribute).Name + " of " + member.Name);
        return attribute;
    }

    public static bool ContainsAttributeInHierarchy<TAttribute>(this Type type)
        where TAttribute : Attribute
    {
        // A null type throws from the guard in TryGetFirstAttributeInHierarchy.
        return type.TryGetFirstAttributeInHierarchy<TAttribute>(out _);
    }

    public static bool TryGetFirstAttributeInHierarchy<TAttribute>(this Type type,
        [NotNullWhen(true)] out TAttribute? attribute)
        where TAttribute : Attribute
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));

        // The type itself is checked before its interfaces. Among the interfaces, the order
        // GetInterfaces returns, which is not fixed, decides which attribute wins when several
        // carry one.
        attribute = new[] { type }.Concat(type.GetInterfaces())
            .Select(x => x.GetCustomAttribute<TAttribute>())
            .FirstOrDefault(x => x != null);
        return attribute != null;
    }
}
