/*
 * Decides recursively whether a type avoids the default value-type equality, and caches the answer
 * for the whole process. Reference types pass. Value types pass only if they implement IEquatable
 * of themselves. Tuples, Optional and Nullable pass only when every generic argument passes.
 * VerifyNoDefaultStructEquality throws when the check fails.
 */
using System.Collections.Concurrent;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline;

/// <summary>
///     Проверяет типы на наличие сравнения по способу <see href="">Default Struct Value Equality</see>.
/// </summary>
/// <remarks>
///     Для структурных типов со свойствами с типами, не реализующими IEquatable, производительность
///     сравнения может существенно падать.
/// </remarks>
public static class EqualityChecker
{
    /// <summary>
    /// Results per type, shared by all threads. Concurrent callers may compute the same type twice,
    /// but TryAdd keeps only the first result.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, bool> CheckedTypes = new();

    private static readonly IReadOnlySet<string> WellKnownCompositeTypes = new HashSet<string>
    {
        nameof(ValueTuple),
        nameof(Tuple),
        nameof(Functional.Optional),
        nameof(Nullable)
    };

    public static void VerifyNoDefaultStructEquality(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        if (!CheckRecursive(type))
        {
            throw new InvalidOperationException(
                $"Type {type} uses default struct comparer");
        }
    }

    private static bool CheckRecursive(Type type)
    {
        if (CheckedTypes.TryGetValue(type, out var result))
        {
            return result;
        }

        var name = type.Name;

        // A generic type's Name carries an arity suffix, so ValueTuple`2 is cut to ValueTuple
        // before the lookup. Matching uses the simple name only.
        if (type.IsGenericType && name.Contains('`', StringComparison.Ordinal))
        {
            name = name[..name.IndexOf('`', StringComparison.Ordinal)];
        }

        if (WellKnownCompositeTypes.Contains(name))
        {
            result = true;

            // The loop keeps going after a failure, so every argument is checked and cached.
            foreach (var t in type.GetGenericArguments())
            {
                if (!CheckRecursive(t))
                {
                    result = false;
                }
            }
        }
        else
        {
            // For example, int passes through IEquatable<int>, while a struct without IEquatable
            // of itself fails.
            result = !type.IsValueType || typeof(IEquatable<>).MakeGenericType(type).IsAssignableFrom(type);
        }

        CheckedTypes.TryAdd(type, result);

        return result;
    }
}
