/*
 * Lists a type's ancestor classes, nearest first, leaving out object.
 */
namespace Eldeza.ConcurrentNameConventionValidation;

internal static class TypeExtensions
{
    internal static IReadOnlyList<Type> GetBaseTypes(this Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));

        var res = new List<Type>();

        var current = type.BaseType;
        // Interfaces and object itself have a null BaseType, so both give an empty list. For class
        // A : B, where B derives from object, the result is [B].
        while (current != typeof(object) && current != null)
        {
            res.Add(current);
            current = current.BaseType;
        }

        return res;
    }

}
