/*
 * Wraps either a Dictionary or an ImmutableDictionary behind one IReadOnlyDictionary field and
 * exposes it read-only as a ref struct, so the wrapper lives only on the stack. The LINQ-style
 * queries run over the ReadOnlyDictionaryEnumerator that GetEnumerator returns. Most call
 * EnumeratorHelper directly, while Select and Where return lazy StructEnumerable wrappers. A
 * default instance holds a null field, so IsValid or IsValidAndNotEmpty must be checked before any
 * other member is used.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.Enumerators;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;

namespace Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

/// <summary>
/// The attribute names the two properties that tell an initialized wrapper from
/// default(ReadOnlyDictionary&lt;TKey, TValue&gt;).
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly ref struct ReadOnlyDictionary<TKey, TValue>
{
    public ReadOnlyDictionary(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        // Stores the reference, not a copy, so later changes made through the original Dictionary
        // show up in this wrapper.
        _dictionary = dictionary;
    }

    public ReadOnlyDictionary(ImmutableDictionary<TKey, TValue> immutableDictionary)
    {
        Guard.ThrowIf.Argument.IsNull(immutableDictionary);
        _dictionary = immutableDictionary;
    }

    public int Count => _dictionary.Count;

    /// <summary>
    /// Indexing forwards to the wrapped dictionary, so a missing key throws KeyNotFoundException
    /// just as that dictionary's indexer does.
    /// </summary>
    public TValue this[TKey key] => _dictionary[key];

    public IEnumerable<TKey> Keys => _dictionary.Keys;

    public IEnumerable<TValue> Values => _dictionary.Values;

    public bool IsValid => _dictionary is not null;

    public bool IsEmpty => _dictionary.Count == 0;

    /// <summary>
    /// The property pattern is false both for a null field and for a Count of 0, so it never
    /// dereferences a default instance.
    /// </summary>
    public bool IsValidAndNotEmpty => _dictionary is { Count: > 0 };

    //operators

    public static implicit operator ReadOnlyDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    public static implicit operator ReadOnlyDictionary<TKey, TValue>(
        ImmutableDictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        return new ReadOnlyDictionary<TKey, TValue>(dictionary);
    }

    //Linq

    public StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, ReadOnlyDictionaryEnumerator<TKey, TValue>>> Select<TResult>(
        Func<KeyValuePair<TKey, TValue>, TResult> selector)
    {
        // Nothing is enumerated yet: the StructEnumerable holds a SelectEnumerator wrapping a
        // fresh dictionary enumerator, and selector runs only as the result is iterated.
        Guard.ThrowIf.Argument.IsNull(selector);
        return new StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult,
            ReadOnlyDictionaryEnumerator<TKey, TValue>>>(new SelectEnumerator<KeyValuePair<TKey, TValue>, TResult,
            ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(), selector));
    }

    public
        StructEnumerable<KeyValuePair<TKey, TValue>,
            WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>> Where(
            Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        return
            new
                StructEnumerable<KeyValuePair<TKey, TValue>,
                    WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>>(
                    new WhereEnumerator<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
                        GetEnumerator(), predicate));
    }

    public bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        return _dictionary.ContainsKey(key);
    }

    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector) =>
        EnumeratorHelper.Max<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(),
            selector);


    public KeyValuePair<TKey, TValue> First()
    {
        // First means first in the wrapped dictionary's enumeration order, which is not sorted by
        // key.
        if (!EnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>,
                    ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(), out var value))
        {
            Helpers.ThrowHelper.ThrowNoElementsException();
        }

        return value;
    }

    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        // The bool is ignored; on an empty dictionary the method returns whatever TryGetFirst
        // leaves in value.
        EnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
            GetEnumerator(), out var value);
        return value;
    }

    public KeyValuePair<TKey, TValue> First(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        if (!EnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>,
                    ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(), predicate, out var value))
        {
            Helpers.ThrowHelper.ThrowNoMatchException();
        }

        return value;
    }

    public KeyValuePair<TKey, TValue> FirstOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        EnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
            GetEnumerator(), predicate, out var value);
        return value;
    }

    public KeyValuePair<TKey, TValue> Last()
    {
        // The last entry comes from EnumeratorHelper.TryGetLast over a fresh enumerator, in the
        // same enumeration order as First.
        if (!EnumeratorHelper.TryGetLast<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
                GetEnumerator(), out var value))
        {
            Helpers.ThrowHelper.ThrowNoElementsException();
        }

        return value;
    }

    public KeyValuePair<TKey, TValue>? LastOrDefault()
    {
        EnumeratorHelper.TryGetLast<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
            GetEnumerator(), out var value);
        return value;
    }

    public bool All(Predicate<KeyValuePair<TKey, TValue>> predicate) =>
        EnumeratorHelper.All<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(),
            predicate);

    public KeyValuePair<TKey, TValue> Single()
    {
        var count = _dictionary.Count;
        // Count decides the outcome before any enumeration: 0 reaches the no-elements helper, 2 or
        // more reach the more-than-one helper, and exactly 1 falls through to read that entry.
        switch (count)
        {
            case 0:
                Helpers.ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                Helpers.ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        var enumerator = GetEnumerator();
        using (enumerator)
        {
            // With a Count of 1, this single MoveNext positions Current on the only entry.
            enumerator.MoveNext();
            return enumerator.Current;
        }
    }

    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        var count = _dictionary.Count;
        switch (count)
        {
            case 0:
                // An empty dictionary yields default(KeyValuePair<TKey, TValue>), whose key and
                // value are both their types' defaults.
                return default;
            case > 1:
                Helpers.ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        var enumerator = GetEnumerator();
        using (enumerator)
        {
            enumerator.MoveNext();
            return enumerator.Current;
        }
    }

    public KeyValuePair<TKey, TValue> Single(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // The empty check runs first, so an empty dictionary reports no elements rather than no
        // match.
        if (_dictionary.Count == 0)
            Helpers.ThrowHelper.ThrowNoElementsException();

        if (!EnumeratorHelper.TryGetSingle<KeyValuePair<TKey, TValue>,
                    ReadOnlyDictionaryEnumerator<TKey, TValue>>(GetEnumerator(), predicate, out var value))
        {
            Helpers.ThrowHelper.ThrowNoMatchException();
        }

        return value;
    }

    public KeyValuePair<TKey, TValue> SingleOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        EnumeratorHelper.TryGetSingle<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
            GetEnumerator(), predicate, out var value);
        return value;
    }

    /// <summary>
    /// Uses Count directly rather than starting an enumerator.
    /// </summary>
    public bool Any() => _dictionary.Count > 0;

    /// <summary>
    /// Returns true as soon as TryGetFirst finds one matching entry; the found entry is discarded.
    /// </summary>
    public bool Any(Predicate<KeyValuePair<TKey, TValue>> predicate) =>
        EnumeratorHelper.TryGetFirst<KeyValuePair<TKey, TValue>, ReadOnlyDictionaryEnumerator<TKey, TValue>>(
            GetEnumerator(), predicate, out _);

    public bool TryGetValue(
        TKey key,
        [MaybeNullWhen(false)] out TValue value)
    {
        // Null keys are rejected here, before the lookup reaches the wrapped dictionary.
        Guard.ThrowIf.Argument.IsNull(key);
        return _dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Returns the wrapped instance itself, typed as IReadOnlyDictionary, with no copy.
    /// </summary>
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly() => _dictionary;

    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable() => _dictionary;

    /// <summary>
    /// LINQ's ToArray copies the entries, so the array does not change when the source changes
    /// later.
    /// </summary>
    public KeyValuePair<TKey, TValue>[] ToArray() => _dictionary.ToArray();

    /// <summary>
    /// Each call creates a new enumerator that starts before the first entry, and every query
    /// method above takes its own.
    /// </summary>
    public ReadOnlyDictionaryEnumerator<TKey, TValue> GetEnumerator() =>
        new ReadOnlyDictionaryEnumerator<TKey, TValue>(_dictionary);

    /// <summary>
    /// Typed as the interface so one field can hold either source kind; it is null only in a
    /// default instance.
    /// </summary>
    private readonly IReadOnlyDictionary<TKey, TValue> _dictionary;
}
