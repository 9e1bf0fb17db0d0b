using System;
using System.Collections.Generic;

namespace Prisarix.StructLinq;

/// <summary>
/// Whether a struct enumerable holds an element, or one that matches a condition; enumeration stops
/// at the first such element.
/// </summary>
public static class StructEnumerableQuantifierExtensions
{
    public static bool Any<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable)
        where TEnumerator : IEnumerator<T>
    {
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.MoveNext();
    }

    public static bool Any<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable, Func<T, bool> predicate)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        using var enumerator = enumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (predicate(enumerator.Current))
            {
                return true;
            }
        }

        return false;
    }
}
