using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над последовательностями.
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// Пуста ли последовательность.
    /// </summary>
    public static bool IsEmpty<T>(this IEnumerable<T> source)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));

        return !source.Any();
    }

    /// <summary>
    /// Возвращает true и единственный элемент, если в последовательности ровно один элемент;
    /// иначе false.
    /// </summary>
    public static bool TryGetSingle<T>(this IEnumerable<T> source, [MaybeNullWhen(false)] out T single) =>
        source.TryGetSingle(_ => true, out single);

    /// <summary>
    /// Возвращает true и единственный подходящий элемент, если условию <paramref name="predicate"/>
    /// удовлетворяет ровно один элемент; иначе false.
    /// </summary>
    public static bool TryGetSingle<T>(
        this IEnumerable<T> source,
        Func<T, bool> predicate,
        [MaybeNullWhen(false)] out T single)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));
        ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        single = default;
        var found = false;
        foreach (var item in source)
        {
            if (!predicate(item))
                continue;

            if (found)
            {
                single = default;
                return false;
            }

            single = item;
            found = true;
        }

        return found;
    }

    /// <summary>
    /// Элементы последовательности, кроме равных null.
    /// </summary>
    public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> source)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));

        foreach (var item in source)
        {
            if (item is not null)
                yield return item;
        }
    }

    /// <summary>
    /// Результаты <paramref name="selector"/> для элементов последовательности, кроме равных null.
    /// </summary>
    public static IEnumerable<TResult> SelectNotNull<T, TResult>(this IEnumerable<T> source, Func<T, TResult?> selector)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));
        ThrowIf.Argument.IsNull(selector, nameof(selector));

        foreach (var item in source)
        {
            var result = selector(item);
            if (result is not null)
                yield return result;
        }
    }

    /// <summary>
    /// Выполняет <paramref name="action"/> для каждого элемента последовательности по порядку.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        ThrowIf.Argument.IsNull(source, nameof(source));
        ThrowIf.Argument.IsNull(action, nameof(action));

        foreach (var item in source)
            action(item);
    }

    /// <summary>
    /// Совпадает ли содержимое двух коллекций: те же элементы (по <see cref="object.Equals(object, object)"/>)
    /// в том же порядке.
    /// </summary>
    public static bool EqualsCollection(this IEnumerable left, IEnumerable right)
    {
        ThrowIf.Argument.IsNull(left, nameof(left));
        ThrowIf.Argument.IsNull(right, nameof(right));

        var leftEnumerator = left.GetEnumerator();
        var rightEnumerator = right.GetEnumerator();
        try
        {
            while (true)
            {
                var leftHasItem = leftEnumerator.MoveNext();
                var rightHasItem = rightEnumerator.MoveNext();
                if (leftHasItem != rightHasItem)
                    return false;

                if (!leftHasItem)
                    return true;

                if (!Equals(leftEnumerator.Current, rightEnumerator.Current))
                    return false;
            }
        }
        finally
        {
            (leftEnumerator as IDisposable)?.Dispose();
            (rightEnumerator as IDisposable)?.Dispose();
        }
    }
}
