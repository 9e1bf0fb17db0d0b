/*
 * Adds the query, conversion, set-comparison and enumeration members of ConstantSet, each reading
 * the wrapped HashSet without changing it. Select and Where return lazy struct enumerables over a
 * HashSet enumerator taken at call time. First, Single, All and Any walk the struct Enumerator
 * through EnumeratorHelper, and the To methods copy elements into new collections. Equality is by
 * identity of the wrapped HashSet, while SetEquals compares contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Helpers;

using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;

namespace Prisarix.Collections.WriteProtected.Constant.Set;

public readonly partial struct ConstantSet<T> : IEquatable<ConstantSet<T>>
{
    /// <summary>
    /// The enumerator is obtained now, but elements are produced only when the result is
    /// enumerated, with selector called once per element at that time.
    /// </summary>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, HashSet<T>.Enumerator>> Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);
        return new StructEnumerable<TResult, SelectEnumerator<T, TResult, HashSet<T>.Enumerator>>(new SelectEnumerator<T, TResult, HashSet<T>.Enumerator>(_set.GetEnumerator(), selector));
    }

    public StructEnumerable<T, WhereEnumerator<T, HashSet<T>.Enumerator>> Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        return new StructEnumerable<T, WhereEnumerator<T, HashSet<T>.Enumerator>>(new WhereEnumerator<T, HashSet<T>.Enumerator>(_set.GetEnumerator(), predicate));
    }

    /// <summary>
    /// Returns the wrapped HashSet itself, not a copy; AsEnumerable below does the same.
    /// </summary>
    public IReadOnlySet<T> AsReadOnly() => _set;

    public IEnumerable<T> AsEnumerable() => _set;

    /// <summary>
    /// Returns the struct Enumerator so that foreach over a ConstantSet avoids boxing; on a default
    /// instance this throws NullReferenceException.
    /// </summary>
    public Enumerator GetEnumerator() => new(_set.GetEnumerator());

    public bool Contains(T item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        return _set.Contains(item);
    }
    public bool IsProperSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.IsProperSubsetOf(other);
    }
    public bool IsProperSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.IsProperSupersetOf(other);
    }
    public bool IsSubsetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.IsSubsetOf(other);
    }
    public bool IsSupersetOf(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.IsSupersetOf(other);
    }
    public bool Overlaps(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.Overlaps(other);
    }
    public bool SetEquals(IEnumerable<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return _set.SetEquals(other);
    }

    /// <summary>
    /// Rejects a default argument first, then compares the two wrapped sets by content as judged by
    /// this set's comparer.
    /// </summary>
    public bool SetEquals(ConstantSet<T> other)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(other.IsValid, nameof(other));
        return _set.SetEquals(other._set);
    }

    /// <summary>
    /// Yields the first element in HashSet enumeration order, an order HashSet does not specify; an
    /// empty set takes the throw path.
    /// </summary>
    public T First()
    {
        if (!EnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), out var item))
            ThrowHelper.ThrowNoElementsException();

        return item;
    }

    /// <summary>
    /// Same lookup as First, but a failed TryGetFirst does not lead to a throw; item is returned as
    /// TryGetFirst left it.
    /// </summary>
    public T? FirstOrDefault()
    {
        EnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), out var item);
        return item;
    }

    public T First(Predicate<T> predicate)
    {
        if (!EnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out var item))
            ThrowHelper.ThrowNoMatchException();

        return item;
    }

    public T? FirstOrDefault(Predicate<T> predicate)
    {
        EnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out var item);
        return item;
    }

    public bool All(Predicate<T> predicate) => EnumeratorHelper.All<T, Enumerator>(GetEnumerator(), predicate);

    public T Single()
    {
        // Count selects the case without enumerating: 0 and more than 1 take the throw paths, and
        // for exactly 1 a single MoveNext lands on the only element.
        var count = _set.Count;
        switch (count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case 1:
                break;
            default:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    public T? SingleOrDefault()
    {
        // Like Single, except that an empty set returns default(T); two or more elements still
        // take the throw path.
        var count = _set.Count;
        switch (count)
        {
            case 0:
                return default;
            case 1:
                break;
            default:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }

    public T Single(Predicate<T> predicate)
    {
        // An empty set is reported as having no elements before the predicate is consulted; a
        // non-empty set without an accepted match takes the no-match path.
        if (_set.Count == 0) ThrowHelper.ThrowNoElementsException();

        if (!EnumeratorHelper.TryGetSingle<T, Enumerator>(GetEnumerator(), predicate, out var item))
            ThrowHelper.ThrowNoMatchException();

        return item;
    }

    public T? SingleOrDefault(Predicate<T> predicate)
    {
        EnumeratorHelper.TryGetSingle<T, Enumerator>(GetEnumerator(), predicate, out var item);
        return item;
    }

    /// <summary>
    /// Reads Count directly, so no enumerator is created.
    /// </summary>
    public bool Any() => _set.Count > 0;

    public bool Any(Predicate<T> predicate) => EnumeratorHelper.TryGetFirst<T, Enumerator>(GetEnumerator(), predicate, out _);

    /// <summary>
    /// Identity comparison: two ConstantSets with equal contents but different HashSets are not
    /// equal, and two default instances are equal because both sets are null.
    /// </summary>
    public bool Equals(ConstantSet<T> other) => ReferenceEquals(_set, other._set);

    public override bool Equals(object? obj) => obj is ConstantSet<T> other && ReferenceEquals(other._set, _set);

    /// <summary>
    /// HashSet does not override GetHashCode, so this is the reference-based hash, consistent with
    /// Equals; a default instance throws NullReferenceException here.
    /// </summary>
    public override int GetHashCode() => _set.GetHashCode();

    public T[] ToArray() => _set.ToArray();

    public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);
        // The array is sized from Count up front and filled by index, so its length equals the
        // set's count.
        var result = new TElement[_set.Count];

        var index = 0;
        foreach (var item in _set)
        {
            result[index++] = elementSelector(item);
        }

        return result;
    }
    public List<T> ToList() => _set.ToList();

    public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);
        var result = new List<TElement>(_set.Count);
        foreach (var item in _set)
        {
            result.Add(elementSelector(item));
        }

        return result;
    }
    /// <summary>
    /// The copy uses the default equality comparer, not this set's Comparer.
    /// </summary>
    public HashSet<T> ToHashSet() => new(_set);

    public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);
        // Capacity is preset to the source count. If the selector maps two elements to equal
        // values, Add keeps only one, so the result can be smaller than this set.
        var result = new HashSet<TElement>(_set.Count);
        foreach (var item in _set)
        {
            result.Add(elementSelector(item));
        }

        return result;
    }
    /// <summary>
    /// Each element becomes its own value, keyed by keySelector.
    /// </summary>
    public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector) => ToDictionary(keySelector, value => value);

    public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        var result = new Dictionary<TKey, TValue>(_set.Count);
        foreach (var item in _set)
        {
            // Dictionary.Add throws ArgumentException when two elements produce the same key, so
            // keySelector must give distinct keys.
            result.Add(keySelector(item), valueSelector(item));
        }

        return result;
    }
    
    /// <summary>
    /// Holds the HashSet enumerator by value, so copying an Enumerator also copies its position.
    /// </summary>
    public struct Enumerator : IEnumerator<T>
    {
        private HashSet<T>.Enumerator _enumerator;
        internal Enumerator(HashSet<T>.Enumerator enumerator) => _enumerator = enumerator;

        /// <summary>
        /// The non-generic Current boxes T when T is a value type.
        /// </summary>
        object IEnumerator.Current => Current;

        public T Current => _enumerator.Current;

        /// <summary>
        /// Passed by ref so that the helper replaces the enumerator stored in this struct rather
        /// than in a copy.
        /// </summary>
        public void Reset() => EnumeratorHelper.Reset(ref _enumerator);

        public bool MoveNext() => _enumerator.MoveNext();

        public void Dispose() => _enumerator.Dispose();
    }
}
