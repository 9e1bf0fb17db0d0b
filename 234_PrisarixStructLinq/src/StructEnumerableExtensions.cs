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
        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, TEnumerator>>(
            new SelectEnumerator<T, TResult, TEnumerator>(enumerable.GetEnumerator(), selector));
    }
}
