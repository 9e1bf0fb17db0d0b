using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Наибольшее значение последовательности со значением по умолчанию для пустой.
/// </summary>
public static class EnumerableMaxExtensions
{
    /// <summary>
    /// Наибольшее из значений <paramref name="selector"/> по элементам или <paramref name="defaultValue"/>, если элементов нет.
    /// </summary>
    public static TResult MaxOrDefault<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector, TResult defaultValue)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));
        ThrowIf.Argument.IsNull(selector, nameof(selector));

        return source.Select(selector).DefaultIfEmpty(defaultValue).Max()!;
    }
}
