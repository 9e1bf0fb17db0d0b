/*
 * Public entry points that turn a StructEnumerable, in its typed-enumerator or plain form, into a
 * ConstantList, ConstantSet or ConstantDictionary. Each method obtains an enumerator and hands it
 * to the internal enumerator extensions that fill a builder. A using declaration disposes the
 * enumerator once the result is returned. The dictionary overloads check both selectors before the
 * enumerator is created.
 */
using System;
using System.Collections.Generic;
using Prisarix.StructLinq;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.Collections.WriteProtected.Extensions;

public static class StructEnumerableToCollectionExtensions
{
    public static ConstantList<T>
        ToConstantList<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable) where
        TEnumerator : IEnumerator<T>
    {
        // The using declaration disposes the enumerator when the method exits, including when an
        // exception leaves the builder loop.
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.ToConstantList<T, TEnumerator>();
    }

    public static ConstantList<T> ToConstantList<T>(this StructEnumerable<T> enumerable)
    {
        using var enumerator = enumerable.GetEnumerator();
        // The plain StructEnumerable yields an IEnumerator<T>, so the interface itself is supplied
        // as TEnumerator and every call goes through it.
        return enumerator.ToConstantList<T, IEnumerator<T>>();
    }

    public static ConstantSet<T> ToConstantSet<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable)
        where TEnumerator : IEnumerator<T>
    {
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.ToConstantSet<T, TEnumerator>();
    }

    public static ConstantSet<T> ToConstantSet<T, TEnumerator>(this StructEnumerable<T, TEnumerator> enumerable,
        IEqualityComparer<T>? comparer)
        where TEnumerator : IEnumerator<T>
    {
        using var enumerator = enumerable.GetEnumerator();
        // T and TEnumerator are inferred from the enumerator and comparer arguments, which selects
        // the comparer overload of ToConstantSet.
        return enumerator.ToConstantSet(comparer);
    }

    public static ConstantSet<T> ToConstantSet<T>(this StructEnumerable<T> enumerable)
    {
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.ToConstantSet<T, IEnumerator<T>>();
    }

    public static ConstantSet<T> ToConstantSet<T>(this StructEnumerable<T> enumerable, IEqualityComparer<T>? comparer)
    {
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.ToConstantSet(comparer);
    }

    public static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue, TEnumerator>(
            this StructEnumerable<T, TEnumerator> enumerable,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector)
        where TEnumerator : IEnumerator<T>
    {
        // The selectors are checked before GetEnumerator runs, so a null selector fails without
        // creating an enumerator; the internal method repeats the same checks.
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        using var enumerator = enumerable.GetEnumerator();
        // Goes through the internal overload without a comparer, which forwards default as the
        // comparer.
        return enumerator.ToConstantDictionary<T, TKey, TValue, TEnumerator>(keySelector, valueSelector);
    }

    public static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue, TEnumerator>(
            this StructEnumerable<T, TEnumerator> enumerable,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer) where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        using var enumerator = enumerable.GetEnumerator();
        return enumerator.ToConstantDictionary(keySelector, valueSelector, comparer);
    }

    public static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue>(
            this StructEnumerable<T> enumerable,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        using var enumerator = enumerable.GetEnumerator();
        // Supplies IEnumerator<T> as TEnumerator, as the plain-form list and set conversions do.
        return enumerator.ToConstantDictionary<T, TKey, TValue, IEnumerator<T>>(keySelector, valueSelector);
    }

    public static ConstantDictionary<TKey, TValue>
        ToConstantDictionary<T, TKey, TValue>(
            this StructEnumerable<T> enumerable,
            Func<T, TKey> keySelector,
            Func<T, TValue> valueSelector,
            IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        using var enumerator = enumerable.GetEnumerator();
        // The type arguments are inferred, which selects the comparer overload with TEnumerator as
        // IEnumerator<T>.
        return enumerator.ToConstantDictionary(keySelector, valueSelector, comparer);
    }
}
