/*
 * Static searches and comparisons over IReadOnlyList<T> that walk the list by index. TryGetFirst,
 * TryGetLast and TryGetSingle report a hit through a bool plus an out value, and the out value is
 * default on a miss. SequenceEqual compares the two lists element by element, and All tests every
 * element against the predicate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Collections.WriteProtected.Helpers;

public sealed class ListHelper
{
    public static bool TryGetFirst<T>(
        IReadOnlyList<T> list,
        Predicate<T> predicate,
        [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        for (var i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (predicate(item))
            {
                result = item;
                return true;
            }
        }

        result = default;
        return false;
    }

    public static bool TryGetLast<T>(
        IReadOnlyList<T> list,
        Predicate<T> predicate,
        [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        // Scanning from the end makes the first hit the last match: for [1, 2, 4] and an even
        // predicate the result is 4.
        for (var i = list.Count - 1; i >= 0; i--)
        {
            var item = list[i];
            if (!predicate(item))
                continue;

            result = item;
            return true;
        }

        result = default;
        return false;
    }

    public static bool TryGetSingle<T>(
        IReadOnlyList<T> list,
        Predicate<T> predicate,
        [MaybeNullWhen(false)] out T result)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        for (var i = 0; i < list.Count; i++)
        {
            result = list[i];

            if (!predicate(result))
                continue;

            // After the first match, the rest of the list is scanned for a second one. For [1, 2,
            // 4] with an even predicate, the hit at index 2 sets result back to default and
            // reaches the more-than-one-match helper.
            var index = i + 1;

            while (index < list.Count)
            {
                if (predicate(list[index]))
                {
                    result = default;
                    Helpers.ThrowHelper.ThrowMoreThanOneMatchException();
                }

                ++index;
            }

            return true;
        }

        result = default;
        return false;
    }

    public static bool SequenceEqual<T>(
        IReadOnlyList<T> list1,
        IReadOnlyList<T> list2,
        IEqualityComparer<T>? comparer = default)
    {
        Guard.ThrowIf.Argument.IsNull(list2);
        Guard.ThrowIf.Argument.IsNull(list1);
        comparer ??= EqualityComparer<T>.Default;

        var count = list1.Count;
        // Lists of different length are unequal without calling the comparer.
        if (count != list2.Count)
            return false;

        for (var i = 0; i < count; i++)
        {
            if (!comparer.Equals(list1[i], list2[i]))
                return false;
        }

        return true;
    }

    public static bool All<T>(IReadOnlyList<T> list, Predicate<T> predicate)
    {
        // An empty list returns true, since no element can fail the predicate.
        for (var i = 0; i < list.Count; i++)
        {
            if (!predicate(list[i]))
                return false;
        }

        return true;
    }
}
