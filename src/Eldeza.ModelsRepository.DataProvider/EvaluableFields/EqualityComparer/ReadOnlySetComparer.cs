/*
 * Order-independent equality and hashing of read-only sets for ValueEqualityComparer, reached
 * through reflection. Enumerable item types other than string are rejected before either
 * operation.
 */
using Prisarix.Common.Guard;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;

internal static class ReadOnlySetComparer
{
    public static bool EqualsSets<T>(IReadOnlySet<T>? left, IReadOnlySet<T>? right)
    {
        ThrowIfUnsupportedItemType<T>();
        if (ReferenceEquals(left, right))
        return true;


        if (left is null || right is null)
        return false;


        if (left.Count != right.Count)
        return false;


        foreach (var item in left)
        {
            // Membership uses right's comparer, so {"a"} matches {"A"} when right's comparer
            // ignores case.
            if (!right.Contains(item))
            return false;
        }


        return true;
    }

    public static int GetHashCodeSet<T>(IReadOnlySet<T> set)
    {
        ThrowIf.Argument.IsNull(set);
        ThrowIfUnsupportedItemType<T>();
        var hashCode = 0;
        // A HashSet's non-default comparer is used so the hash agrees with that set's own
        // membership rule; otherwise ValueEqualityComparer hashes each item.
        var comparer = set is HashSet<T> hashSet && !ReferenceEquals(hashSet.Comparer, EqualityComparer<T>.Default) ? hashSet.Comparer : null;
        foreach (var item in set)
        hashCode += comparer is null ? ValueEqualityComparer.GetHashCode(item) : (item is null ? 0 : comparer.GetHashCode(item));


        return hashCode;
    }

    private static void ThrowIfUnsupportedItemType<T>()
    {
        var keyType = typeof(T);
        ThrowIf.Precondition.Failed(keyType == typeof(string) || !keyType.IsAssignableTo(typeof(IEnumerable)), "Can not handle IEnumerable");
    }
}
