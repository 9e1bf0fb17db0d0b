/*
 * Wraps an IReadOnlyList<T> in a stack-only struct that forwards reads to it and adds LINQ-style
 * queries such as First, Last, Single, Any, All, SequenceEqual, Select and Where. Instances come
 * from the constructor, from implicit conversions of List<T>, arrays, ImmutableList<T> and
 * ImmutableArray<T>, or from ToReadOnly, and each of these rejects a null or default source, so a
 * null _list means the value is default(ReadOnlyList<T>). Queries without a predicate use Count
 * and the indexer directly, predicate queries go through ListHelper, and Select and Where wrap
 * this struct's own enumerator.
 */
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Helpers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Guard = Prisarix.Guard;
using ListHelper = Prisarix.Collections.WriteProtected.Helpers.ListHelper;

namespace Prisarix.Collections.WriteProtected.ReadOnly.List;

/// <summary>
/// As a readonly ref struct it cannot be boxed, stored in a class field, captured by a lambda or
/// kept across an await. Its default value holds a null _list, which only IsValid and
/// IsValidAndNotEmpty test; most other members use _list unchecked and fail on a default instance.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly ref struct ReadOnlyList<T>
{
    #region Fields and Init

    /// <summary>
    /// Holds the caller's collection by reference, not a copy, so changes made later through the
    /// original List&lt;T&gt; show through this wrapper.
    /// </summary>
    private readonly IReadOnlyList<T> _list;

    public ReadOnlyList(IReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));
        _list = list;
    }

    #endregion

    #region Static creators

    public static implicit operator ReadOnlyList<T>(List<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));
        return new ReadOnlyList<T>(list);
    }

    public static implicit operator ReadOnlyList<T>(T[] list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));
        return new ReadOnlyList<T>(list);
    }

    public static implicit operator ReadOnlyList<T>(ImmutableList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));
        return new ReadOnlyList<T>(list);
    }

    /// <summary>
    /// Unlike the other conversions, this one has no null guard, because ImmutableArray is a
    /// struct. A default ImmutableArray is rejected here, because once boxed it would pass the
    /// constructor's null check.
    /// </summary>
    public static implicit operator ReadOnlyList<T>(ImmutableArray<T> list)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!list.IsDefault, nameof(list));
        return new ReadOnlyList<T>(list);
    }

    #endregion

    public bool IsValid => _list is not null;

    /// <summary>
    /// True if the ReadOnlyList is set but has no items
    /// </summary>
    public bool IsEmpty => _list.Count is 0;

    /// <summary>
    /// Returns <code>True</code> if structure is initialized and contains items
    /// </summary>
    public bool IsValidAndNotEmpty => _list is not null && _list.Count > 0;

    public int Count => _list.Count;

    public T this[int index] => _list[index];

    /// <summary>
    /// Select and Where check the delegate, then pass it with a fresh enumerator from GetEnumerator
    /// to StructLinq enumerator types wrapped in a StructEnumerable.
    /// </summary>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>> Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>>(
            new SelectEnumerator<T, TResult, ReadOnlyListEnumerator<T>>(GetEnumerator(), selector));
    }

    public StructEnumerable<T, WhereEnumerator<T, ReadOnlyListEnumerator<T>>> Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        return new StructEnumerable<T, WhereEnumerator<T, ReadOnlyListEnumerator<T>>>(new WhereEnumerator<T, ReadOnlyListEnumerator<T>>(
            GetEnumerator(), predicate));
    }

    /// <summary>
    /// Count is checked before indexing, so an empty list goes to ThrowHelper's no-elements path
    /// instead of reaching _list[0].
    /// </summary>
    public T First()
    {
        if (_list.Count is 0)
            ThrowHelper.ThrowNoElementsException();

        return _list[0];
    }

    public T First(Predicate<T> predicate)
    {
        if (!ListHelper.TryGetFirst(_list, predicate, out var item))
            ThrowHelper.ThrowNoMatchException();
        return item;
    }

    /// <summary>
    /// For an empty list this returns default(T), which cannot be told apart from a stored default
    /// element.
    /// </summary>
    public T? FirstOrDefault()
    {
        return _list.Count is 0 ? default : _list[0];
    }

    public T? FirstOrDefault(Predicate<T> predicate)
    {
        ListHelper.TryGetFirst(_list, predicate, out var item);
        return item;
    }

    /// <summary>
    /// The hat index ^1 becomes _list[_list.Count - 1], so a three-item list returns the item at
    /// index 2; the Count check keeps it off an empty list.
    /// </summary>
    public T Last()
    {
        if (_list.Count is 0)
            ThrowHelper.ThrowNoElementsException();

        return _list[^1];
    }

    public T Last(Predicate<T> predicate)
    {
        if (!ListHelper.TryGetLast(_list, predicate, out var item))
            ThrowHelper.ThrowNoMatchException();
        return item;
    }

    public T? LastOrDefault()
    {
        return _list.Count is 0 ? default : _list[^1];
    }

    public T? LastOrDefault(Predicate<T> predicate)
    {
        ListHelper.TryGetLast(_list, predicate, out var item);
        return item;
    }


    public bool All(Predicate<T> predicate) => ListHelper.All(_list, predicate);

    /// <summary>
    /// Enumerable.Contains uses the default equality comparer, and when the wrapped list also
    /// implements ICollection&lt;T&gt;, as List&lt;T&gt; and arrays do, that list's own Contains is
    /// called.
    /// </summary>
    public bool Contains(T item) => _list.Contains(item);

    /// <summary>
    /// Decides from Count alone without scanning: Count 0 takes the no-elements path, Count 3
    /// matches case &gt; 1, and Count 1 matches neither case and falls through to return _list[0].
    /// </summary>
    public T Single()
    {
        var count = _list.Count;
        switch (count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        return _list[0];
    }

    /// <summary>
    /// Only an empty list yields default; two or more items still take the more-than-one path, as
    /// in Single.
    /// </summary>
    public T? SingleOrDefault()
    {
        var count = _list.Count;
        switch (count)
        {
            case 0:
                return default;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        return _list[0];
    }

    /// <summary>
    /// The empty check comes first, so an empty list is reported as having no elements rather than
    /// no match.
    /// </summary>
    public T Single(Predicate<T> predicate)
    {
        if (_list.Count is 0)
            ThrowHelper.ThrowNoElementsException();

        if (!ListHelper.TryGetSingle(_list, predicate, out var item))
            ThrowHelper.ThrowNoMatchException();
        return item;
    }


    /// <summary>
    /// Has no empty check and no ThrowHelper call; the result is whatever TryGetSingle leaves in
    /// its out value.
    /// </summary>
    public T? SingleOrDefault(Predicate<T> predicate)
    {
        ListHelper.TryGetSingle(_list, predicate, out var item);
        return item;
    }

    public bool Any() => _list.Count > 0;

    public bool Any(Predicate<T> predicate) =>
        ListHelper.TryGetFirst(_list, predicate, out _);

    /// <summary>
    /// The other list is checked with IsValid because a default one would hand null to ListHelper;
    /// this instance is not checked here.
    /// </summary>
    public bool SequenceEqual(ReadOnlyList<T> listToCompare,
        IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));
        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <summary>
    /// Enumerable.SequenceEqual compares in order and uses EqualityComparer&lt;T&gt;.Default when
    /// comparer is null.
    /// </summary>
    public bool SequenceEqual(IEnumerable<T> sequenceToCompare, IEqualityComparer<T>? comparer = null) =>
        _list.SequenceEqual(sequenceToCompare, comparer);


    /// <summary>
    /// AsReadOnly and AsEnumerable return the wrapped reference itself, so the result is null on a
    /// default instance and stays live with the source.
    /// </summary>
    public IReadOnlyList<T> AsReadOnly() => _list;

    public IEnumerable<T> AsEnumerable() => _list;

    public ReadOnlyListEnumerator<T> GetEnumerator() => new(_list);

    public T[] ToArray() => _list.ToArray();
}

/// <summary>
/// Both struct overloads check each side with IsValid and pass the other side's underlying
/// collection to the IEnumerable overload, which checks the first list again.
/// </summary>
public static class ReadOnlyListExtensions
{
    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> list, ReadOnlyList<T> listToCompare,
        IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));
        return SequenceContainsSameElements(list, listToCompare.AsReadOnly(), comparer);
    }

    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> readOnlyList,
        ConstantList<T> constantListToCompare, IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(readOnlyList.IsValid, nameof(readOnlyList));
        Guard.ThrowIf.Argument.IsStructNotInitialized(constantListToCompare.IsValid, nameof(constantListToCompare));
        return SequenceContainsSameElements(readOnlyList, constantListToCompare.AsReadOnly(), comparer);
    }

    /// <summary>
    /// sequenceToCompare is checked before list, so that fault is reported first when both
    /// arguments are bad.
    /// </summary>
    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> list,
        IEnumerable<T> sequenceToCompare, IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsNull(sequenceToCompare, nameof(sequenceToCompare));
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));
        return list.AsReadOnly().SequenceContainsSameElements(sequenceToCompare, comparer);
    }
}

public static class ReadOnlyListStatic
{
    public static ReadOnlyList<T> ToReadOnly<T>(this IReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));
        return new ReadOnlyList<T>(list);
    }
}
