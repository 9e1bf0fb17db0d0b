/*
 * Drains an enumerator into a constant list, set or dictionary. Each method creates the matching
 * builder, adds every element the enumerator yields, then calls MoveToConstant to get the result.
 * The set and dictionary overloads without a comparer forward default, so they share one loop with
 * the comparer overloads. Enumerators are advanced here but not disposed; the public
 * StructEnumerable extensions own disposal.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Prisarix.Collections.WriteProtected.Extensions;

internal static class EnumeratorToCollectionExtensions
{
    internal static ConstantList<T>
        ToConstantList<T, TEnumerator>(this TEnumerator enumerator) where TEnumerator : IEnumerator<T>
    {
        // Starts with capacity 0 because the element count is not known in advance; the builder
        // grows as items are added.
        var builder = ConstantList.CreateBuilder<T>(0);

        while (enumerator.MoveNext())
        {
            builder.Add(enumerator.Current);
        }

        return builder.MoveToConstant();
    }

    internal static ConstantSet<T>
        ToConstantSet<T, TEnumerator>(this TEnumerator enumerator) where TEnumerator : IEnumerator<T> =>
        enumerator.ToConstantSet<T, TEnumerator>(default);

    internal static ConstantSet<T> ToConstantSet<T, TEnumerator>(this TEnumerator enumerator,
        IEqualityComparer<T>? comparer)
        where TEnumerator : IEnumerator<T>
    {
        var builder = ConstantSet.CreateBuilder<T>(comparer);

        while (enumerator.MoveNext())
        {
            builder.Add(enumerator.Current);
        }

        return builder.MoveToConstant();
    }

    internal static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue, TEnumerator>(this TEnumerator enumerator,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        return enumerator.ToConstantDictionary<T, TKey, TValue, TEnumerator>(keySelector, valueSelector, default);
    }

    internal static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue, TEnumerator>(this TEnumerator enumerator, Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer) where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(comparer);

        while (enumerator.MoveNext())
        {
            var current = enumerator.Current;
            // C# evaluates arguments left to right, so keySelector runs before valueSelector for
            // each element; a repeated key goes to builder.Add like any other.
            builder.Add(keySelector(current), valueSelector(current));
        }

        return builder.MoveToConstant();
    }
}
