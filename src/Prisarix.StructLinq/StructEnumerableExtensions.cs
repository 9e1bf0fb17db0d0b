/*
 * Builds Select and Where chains over struct enumerables. Each call takes the source's enumerator,
 * wraps it in a SelectEnumerator or WhereEnumerator, and returns that as a new StructEnumerable.
 * Chained calls therefore nest enumerator types inside one another, and the selector or predicate
 * is only passed on here, never called.
 */
using System;
using System.Collections.Generic;
using Prisarix.StructLinq.Enumerators;

namespace Prisarix.StructLinq;

/// <summary>
/// Операции над последовательностями-структурами, не выделяющие память на перечислитель
/// </summary>
public static class StructEnumerableExtensions
{
    /// <summary>
    /// Отображает каждый элемент последовательности селектором
    /// </summary>
    public static StructEnumerable<TResult, SelectEnumerator<T, TResult, TEnumerator>> Select<T, TEnumerator, TResult>(
        this StructEnumerable<T, TEnumerator> enumerable,
        Func<T, TResult> selector)
        where TEnumerator : IEnumerator<T>
    {
        // The element type becomes TResult, and the enumerator type becomes a SelectEnumerator
        // around the source's TEnumerator.
        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, TEnumerator>>(
            new SelectEnumerator<T, TResult, TEnumerator>(enumerable.GetEnumerator(), selector));
    }

    /// <summary>
    /// Оставляет элементы последовательности, удовлетворяющие предикату
    /// </summary>
    public static StructEnumerable<T, WhereEnumerator<T, TEnumerator>> Where<T, TEnumerator>(
        this StructEnumerable<T, TEnumerator> enumerable,
        Predicate<T> predicate)
        where TEnumerator : IEnumerator<T>
    {
        // The element type stays T, and only the enumerator type gains a WhereEnumerator layer
        // around TEnumerator.
        return new StructEnumerable<T, WhereEnumerator<T, TEnumerator>>(
            new WhereEnumerator<T, TEnumerator>(enumerable.GetEnumerator(), predicate));
    }
}
