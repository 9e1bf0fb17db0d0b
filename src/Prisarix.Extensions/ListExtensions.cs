using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// A list used as a stack, its top at the end.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Returns the last item of the list without removing it.
    /// </summary>
    public static T Peek<T>(this List<T> list)
    {
        ThrowIf.Argument.IsNull(list, nameof(list));

        return list[list.Count - 1];
    }
}
