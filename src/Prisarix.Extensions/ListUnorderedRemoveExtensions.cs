using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Removal from a list that does not keep the order of the items left: a removed item's place is
/// taken by the list's last item, so nothing after it is shifted.
/// </summary>
public static class ListUnorderedRemoveExtensions
{
    /// <summary>
    /// Removes every item that matches <paramref name="match"/>; the order of the items left is not kept.
    /// </summary>
    public static void UnorderedRemove<T>(this List<T> list, Predicate<T> match)
    {
        ThrowIf.Argument.IsNull(list, nameof(list));
        ThrowIf.Argument.IsNull(match, nameof(match));

        var index = 0;
        while (index < list.Count)
        {
            if (match(list[index]))
            {
                var last = list.Count - 1;
                list[index] = list[last];
                list.RemoveAt(last);
            }
            else
            {
                index++;
            }
        }
    }

    /// <summary>
    /// Removes the item at <paramref name="index"/>: the list's last item takes its place. The index is
    /// moved back by one, so a loop that goes on with the next index reads the item moved in.
    /// </summary>
    public static void UnorderedRemove<T>(this List<T> list, ref int index)
    {
        ThrowIf.Argument.IsNull(list, nameof(list));

        var last = list.Count - 1;
        list[index] = list[last];
        list.RemoveAt(last);
        index--;
    }
}
