using System;
using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Поиск в неизменяемых массивах.
/// </summary>
public static class ImmutableArrayExtensions
{
    /// <summary>
    /// Индекс первого элемента, удовлетворяющего <paramref name="predicate"/>, или null, если такого нет.
    /// </summary>
    public static int? FirstIndexOfOrNull<T>(this ImmutableArray<T> array, Func<T, bool> predicate)
    {
        ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        for (var index = 0; index < array.Length; index++)
        {
            if (predicate(array[index]))
                return index;
        }

        return null;
    }
}
