/*
 * Wraps a HashSet<T> or ImmutableHashSet<T> as an IReadOnlySet<T> inside a stack-only struct,
 * forwarding Count, Contains and the subset, superset, overlap and equality tests after a null
 * check on the other sequence. A set has no indexer, so First and Single read from a fresh
 * ReadOnlySetEnumerator, and predicate queries hand such an enumerator to EnumeratorHelper. Select
 * and Where wrap the same enumerator in StructLinq types, and the ToReadOnly extensions build the
 * struct from either set type.
 */
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Helpers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Guard = Prisarix.Guard;
namespace Prisarix.Collections.WriteProtected.ReadOnly.Set;
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly ref struct ReadOnlySet<T>
{
    /// <summary>
    /// Set only through the two constructors, so it is null only in default(ReadOnlySet&lt;T&gt;);
    /// Count, IsEmpty and the queries use it without checking.
    /// </summary>
    private readonly IReadOnlySet<T> _set;

    /// <summary>
    /// Accepts only these two concrete set types and keeps the reference rather than a copy, so
    /// later changes to a HashSet&lt;T&gt; are visible here.
    /// </summary>
    public ReadOnlySet(HashSet<T> hashSet)
    {
        Guard.ThrowIf.Argument.IsNull(hashSet, nameof(hashSet));
        _set = hashSet;
    }

    public ReadOnlySet(ImmutableHashSet<T> immutableHashSet)
    {
        Guard.ThrowIf.Argument.IsNull(immutableHashSet, nameof(immutableHashSet));
        _set = immutableHashSet;
    }

    public static implicit operator ReadOnlySet<T>(HashSet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set, nameof(set));
        return new ReadOnlySet<T>(set);
    }

    public static implicit operator ReadOnlySet<T>(ImmutableHashSet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set, nameof(set));
        return new ReadOnlySet<T>(set);
    }

    public int Count => _set.Count;

    public bool IsValid => _set is not null;

    /// <summary>
    /// True if the ReadOnlySet is set but has no items
    /// </summary>
    public bool IsEmpty => _set.Count is 0;

    /// <summary>
    /// Returns <code>True</code> if structure is initialized and contains items
    /// </summary>
    public bool IsValidAndNotEmpty => _set is not null && _set.Count > 0;

    public StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>> Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>>(
            new SelectEnumerator<T, TResult, ReadOnlySetEnumerator<T>>(GetEnumerator(), selector));
    }

    public StructEnumerable<T, WhereEnumerator<T, ReadOnlySetEnumerator<T>>> Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        return new StructEnumerable<T, WhereEnumerator<T, ReadOnlySetEnumerator<T>>>(new WhereEnumerator<T, ReadOnlySetEnumerator<T>>(GetEnumerator(), predicate));
    }

    public IReadOnlySet<T> AsReadOnly() => _set;

    public bool Contains(T item) => _set.Contains(item);

    /// <summary>
    /// Each set comparison checks other for null and then delegates to the wrapped set.
    /// </summary>
    public bool IsProperSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.IsProperSubsetOf(other);
    }

    public bool IsProperSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.IsProperSupersetOf(other);
    }

    public bool IsSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.IsSubsetOf(other);
    }

    public bool IsSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.IsSupersetOf(other);
    }

    public bool Overlaps(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.Overlaps(other);
    }

    public bool SetEquals(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        return _set.SetEquals(other);
    }

    /// <summary>
    /// Without an index, the first element is the first one the set's enumerator yields, and that
    /// order is set by the underlying set type.
    /// </summary>
    public T First()
    {
        if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), out var item))
            ThrowHelper.ThrowNoElementsException();
        return item;
    }

    public T FirstOrDefault()
    {
        EnumeratorHelper.TryGetFirst(GetEnumerator(), out var item);
        return item;
    }

    public T First(Predicate<T> predicate)
    {
        if (!EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var item))
            ThrowHelper.ThrowNoMatchException();
        return item;
    }

    public T FirstOrDefault(Predicate<T> predicate)
    {
        EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out var item);
        return item;
    }

    public bool All(Predicate<T> predicate) => EnumeratorHelper.All(GetEnumerator(), predicate);

    /// <summary>
    /// Uses Count instead of starting an enumerator.
    /// </summary>
    public bool Any() => _set.Count > 0;

    public bool Any(Predicate<T> predicate) =>
        EnumeratorHelper.TryGetFirst(GetEnumerator(), predicate, out _);

    /// <summary>
    /// Count is checked first, so the enumerator is read only when exactly one element exists; for
    /// Count 1 the single MoveNext lands on it, making its return value unneeded.
    /// </summary>
    public T Single()
    {
        var count = _set.Count;
        switch (count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        // using disposes the enumerator after Current is read, through the pattern-based Dispose
        // that ref structs allow.
        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    /// <summary>
    /// Only an empty set gives default; two or more elements still take the more-than-one path.
    /// </summary>
    public T? SingleOrDefault()
    {
        var count = _set.Count;
        switch (count)
        {
            case 0:
                return default;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    /// <summary>
    /// Checking Count first reports an empty set as having no elements rather than no match.
    /// </summary>
    public T Single(Predicate<T> predicate)
    {
        if (_set.Count is 0)
            ThrowHelper.ThrowNoElementsException();

        if (!EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var item))
            ThrowHelper.ThrowNoMatchException();
        return item;
    }


    public T? SingleOrDefault(Predicate<T> predicate)
    {
        EnumeratorHelper.TryGetSingle(GetEnumerator(), predicate, out var item);
        return item;
    }

    public IEnumerable<T> AsEnumerable() => _set;

    /// <summary>
    /// Enumerable.ToArray copies the elements in enumeration order into a new array.
    /// </summary>
    public T[] ToArray() => _set.ToArray();

    public ReadOnlySetEnumerator<T> GetEnumerator() => new(_set);
}

/// <summary>
/// Neither extension checks for null itself; the constructor it calls does.
/// </summary>
public static class ReadOnlySetStatic
{
    public static ReadOnlySet<T> ToReadOnly<T>(this HashSet<T> set) => new(set);
    public static ReadOnlySet<T> ToReadOnly<T>(this ImmutableHashSet<T> set) => new(set);
}
