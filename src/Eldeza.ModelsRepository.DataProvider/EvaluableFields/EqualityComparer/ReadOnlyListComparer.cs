/*
 * Order-sensitive equality and hashing of read-only lists, reached by ValueEqualityComparer
 * through reflection. Items pair up by index and compare through ValueEqualityComparer.
 */
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;

internal static class ReadOnlyListComparer
{
    public static bool EqualsLists<T>(IReadOnlyList<T>? left, IReadOnlyList<T>? right)
    {
        if (ReferenceEquals(left, right))
        return true;


        if (left is null || right is null)
        return false;


        // Different counts end the check early; for example, [1,2] against [1,2,3] is false
        // without comparing any item.
        if (left.Count != right.Count)
        return false;


        for (var i = 0; i < left.Count; i++)
        {
            var         leftItem  = left[i];
            var         rightItem = right[i];
            if (!ValueEqualityComparer.Equals(leftItem, rightItem))
            return false;
        }


        return true;
    }


    public static int GetHashCodeList<T>(IReadOnlyList<T> list)
    {
        ThrowIf.Argument.IsNull(list);
        var hashCode = 0;
        foreach (var item in list.ToReadOnly())
        {
            var itemHashCode = ValueEqualityComparer.GetHashCode(item);
            // Chaining HashCode.Combine makes the hash order-dependent, matching the
            // index-by-index equality; an empty list hashes to 0.
            hashCode = HashCode.Combine(hashCode, itemHashCode);
        }


        return hashCode;
    }
}
