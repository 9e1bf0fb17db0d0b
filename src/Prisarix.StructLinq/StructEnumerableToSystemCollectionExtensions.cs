/*
 * Copies a struct enumerable into a new List or HashSet. It enumerates once with the enumerator
 * the enumerable hands out and disposes that enumerator when the method returns.
 */
using System.Collections.Generic;

namespace Prisarix.StructLinq;

/// <summary>
/// Struct enumerables copied into System.Collections collections.
/// </summary>
public static class StructEnumerableToSystemCollectionExtensions
{
    public static List<T> ToList<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable)
        where TEnumerator : IEnumerator<T>
    {
        var result = new List<T>();
        // StructEnumerable.GetEnumerator returns its stored enumerator, so each call starts from
        // that stored state.
        using var enumerator = enumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            result.Add(enumerator.Current);
        }

        return result;
    }

    public static HashSet<T> ToHashSet<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable)
        where TEnumerator : IEnumerator<T>
    {
        var result = new HashSet<T>();
        using var enumerator = enumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // HashSet.Add ignores duplicates, so the sequence 1, 2, 1 yields a set of two
            // elements.
            result.Add(enumerator.Current);
        }

        return result;
    }
}
