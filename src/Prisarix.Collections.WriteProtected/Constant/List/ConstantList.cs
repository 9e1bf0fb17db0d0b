using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Helpers;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;
using ThrowHelper = Prisarix.Collections.WriteProtected.Helpers.ThrowHelper;

namespace Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// Immutable readonly list.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly struct ConstantList<T> : IEquatable<ConstantList<T>>
{
    /// <summary> Empty list </summary>
    public static readonly ConstantList<T> Empty = new(new());

    /// <summary> List cannot grow more than x1.5 current capacity, This const equals to maximum shrinking point </summary>
    private const int ShrinkThreshold = 3;

    /// <summary>
    /// Backing store shared with the builder that filled it; once MoveToConstant hands it over, no
    /// builder can reach it, so the contents never change afterwards. It is null only in a default
    /// struct.
    /// </summary>
    private readonly List<T> _list;

    /// <summary>
    /// Private so the only ways in are Empty and Builder.MoveToConstant, which both give a list no
    /// builder can still reach.
    /// </summary>
    private ConstantList(List<T> list) => _list = list;

    /// <summary> Number of elements in this readonly list. </summary>
    public int Count => _list.Count;

    /// <param name="index"> Index </param>
    /// <value> Element at the specified index </value>
    public T this[int index] => _list[index];

    /// <summary> True if this struct 's not a default but actually created </summary>
    public bool IsValid => _list != null!;

    /// <summary> True if this list is empty </summary>
    public bool IsEmpty => _list.Count == 0;

    /// <summary> True if this struct 's not a default but actually created and not empty </summary>
    public bool IsValidAndNotEmpty => _list is { Count: > 0 };


    /// <summary>Implicit conversion of constant list to readonly list.</summary>
    public static implicit operator ReadOnlyList<T>(ConstantList<T> list)
    {
        // A default struct has a null list, and the wrapper built from it would fail only later,
        // far from here; this check fails at the conversion instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid);

        // Wraps the same list without copying, so the conversion costs nothing and the readonly
        // view shows exactly these elements.
        return new(list._list);
    }

    /// <summary>Create a builder class or the constant list</summary>
    /// <param name="capacity">Capacity of the list</param>
    internal static Builder CreateBuilder(int capacity = 0) => new(capacity);

    /// <inheritdoc cref="ConstantList.CreateBuilder{T}(IEnumerable{T})"/>
    internal static Builder CreateBuilder(IEnumerable<T> list) => new(list);

    #region Linq

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public StructEnumerable<TResult, SelectEnumerator<T, TResult, List<T>.Enumerator>>
        Select<TResult>(Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);

        // The enumerator runs lazily over the list each time it is enumerated; the selector is not
        // called here.
        return new(new SelectEnumerator<T, TResult, List<T>.Enumerator>(_list.GetEnumerator(), selector));
    }

    /// <inheritdoc cref="Enumerable.Where{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public StructEnumerable<T, WhereEnumerator<T, List<T>.Enumerator>> Where(Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        return new(new WhereEnumerator<T, List<T>.Enumerator>(_list.GetEnumerator(), predicate));
    }

    /// <inheritdoc cref="Enumerable.First{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T First()
    {
        // Checked explicitly so an empty list throws the same no-elements exception as LINQ rather
        // than an index-out-of-range one.
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        return _list[0];
    }

    /// <inheritdoc cref="Enumerable.First{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T First(Predicate<T> predicate)
    {
        // A false result covers both an empty list and no match, so both throw the no-match
        // exception.
        if (!ListHelper.TryGetFirst(_list, predicate, out var first))
            ThrowHelper.ThrowNoMatchException();

        // TryGetFirst returned true, so first holds a found element even if that element is itself
        // null.
        return first!;
    }

    /// <inheritdoc cref="Enumerable.FirstOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T? FirstOrDefault() => _list.Count == 0 ? default : _list[0];

    /// <inheritdoc cref="Enumerable.FirstOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T? FirstOrDefault(Predicate<T> predicate) => ListHelper.TryGetFirst(_list, predicate, out var result) ? result : default;

    /// <inheritdoc cref="Enumerable.Last{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T Last()
    {
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        // The count check above guarantees at least one element, so the last index is safe.
        return _list[^1];
    }

    /// <inheritdoc cref="Enumerable.Last{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T Last(Predicate<T> predicate)
    {
        if (!ListHelper.TryGetLast(_list, predicate, out var last))
            ThrowHelper.ThrowNoMatchException();

        return last!;
    }

    /// <inheritdoc cref="Enumerable.LastOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T? LastOrDefault() => _list.Count == 0 ? default : _list[^1];

    /// <inheritdoc cref="Enumerable.LastOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T? LastOrDefault(Predicate<T> predicate) => ListHelper.TryGetLast(_list, predicate, out var result) ? result : default;

    /// <inheritdoc cref="Enumerable.All{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public bool All(Predicate<T> predicate) => ListHelper.All(_list, predicate);

    /// <inheritdoc cref="Enumerable.Contains{TSource}(System.Collections.Generic.IEnumerable{TSource},TSource)"/>
    public bool Contains(T item) => _list.Contains(item);

    /// <inheritdoc cref="Enumerable.Single{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T Single()
    {
        // Zero and more than one each throw; the break lines are only for the compiler, as the
        // throw helpers do not return.
        switch (_list.Count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        // Only reached with exactly one element.
        return _list[0];
    }

    /// <inheritdoc cref="Enumerable.SingleOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public T? SingleOrDefault()
    {
        switch (_list.Count)
        {
            // Unlike Single, an empty list gives default instead of throwing; more than one
            // element still throws.
            case 0:
                return default;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }

        return _list[0];
    }

    /// <inheritdoc cref="Enumerable.Single{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T Single(Predicate<T> predicate)
    {
        // Checked first so an empty list gets the no-elements exception rather than no-match.
        if (_list.Count == 0)
            ThrowHelper.ThrowNoElementsException();

        if (!ListHelper.TryGetSingle(_list, predicate, out var result))
            ThrowHelper.ThrowNoMatchException();

        return result!;
    }

    /// <inheritdoc cref="Enumerable.SingleOrDefault{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public T? SingleOrDefault(Predicate<T> predicate)
    {
        // The result of TryGetSingle is ignored; result is whatever the helper left in it when it
        // returned false.
        ListHelper.TryGetSingle(_list, predicate, out var result);

        return result;
    }

    /// <inheritdoc cref="Enumerable.Any{TSource}(System.Collections.Generic.IEnumerable{TSource})"/>
    public bool Any() => _list.Count > 0;

    /// <inheritdoc cref="Enumerable.Any{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,bool})"/>
    public bool Any(Predicate<T> predicate) => ListHelper.TryGetFirst(_list, predicate, out _);

    /// <inheritdoc cref="Enumerable.SequenceEqual{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEqualityComparer{TSource}?)"/>
    public bool SequenceEqual(ReadOnlyList<T> listToCompare, IEqualityComparer<T>? comparer = default)
    {
        // A default ReadOnlyList has no list to compare, so it is rejected before AsReadOnly is
        // called.
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid);

        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <inheritdoc cref="Enumerable.SequenceEqual{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEqualityComparer{TSource}?)"/>
    public bool SequenceEqual(ConstantList<T> listToCompare, IEqualityComparer<T>? comparer = default)
    {
        // The same check for a default ConstantList argument; the receiver itself is not checked
        // here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid);

        return ListHelper.SequenceEqual(_list, listToCompare.AsReadOnly(), comparer);
    }

    /// <inheritdoc cref="Enumerable.SequenceEqual{TSource}(System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEnumerable{TSource},System.Collections.Generic.IEqualityComparer{TSource}?)"/>
    public bool SequenceEqual(IEnumerable<T> sequenceToCompare, IEqualityComparer<T>? comparer = default) => _list.SequenceEqual(sequenceToCompare, comparer);

    #endregion

    #region Create

    /// <summary>Quickly create a new IReadOnlyList"/> from current list.</summary>
    /// <returns>IReadOnlyList</returns>
    public IReadOnlyList<T> AsReadOnly()
        => _list;

    /// <summary>Quickly create a new IEnumerable"/> from current list.</summary>
    /// <returns>IEnumerable</returns>
    public IEnumerable<T> AsEnumerable()
        => _list;

    /// <summary> Creates an enumerator for this readonly list. </summary>
    /// <remarks>
    /// Method and return type are so named to allow foreach
    /// pattern to work over a Constant.List.List{T}. This method
    /// is not intended to be used directly. To get a valid enumerator, you should get an enumerator from <see cref="AsReadOnly"/> or <see cref="AsEnumerable"/>.
    /// </remarks>
    public Enumerator GetEnumerator() => new(_list.GetEnumerator());

    #endregion

    #region Equality

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if the specified object is a <see cref="ConstantList{T}" /> wrapping the same list; otherwise, <see langword="false" />.
    /// </returns>
    public override bool Equals(object? obj) => obj is ConstantList<T> other && ReferenceEquals(_list, other._list);

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="ConstantList{T}" />.
    /// </returns>
    public override int GetHashCode() => _list.GetHashCode();


    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// <see langword="true" /> if the current object is equal to the <paramref name="other" /> parameter; otherwise, <see langword="false" />.
    /// </returns>
    public bool Equals(ConstantList<T> other) => ReferenceEquals(_list, other._list);

    #endregion

    #region ToArray

    /// <summary>Construct a new array of the elements in the current list.</summary>
    public T[] ToArray()
        => _list.ToArray();

    /// <inheritdoc cref="To.Array"/>
    public TElement[] ToArray<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // The array is sized exactly to Count up front, so no resizing happens while filling it.
        var result = new TElement[_list.Count];

        for (var i = 0; i < _list.Count; i++)
            result[i] = elementSelector(_list[i]);

        return result;
    }

    #endregion

    #region To

    /// <summary>Construct a new list of the elements in the current readonly list.</summary>
    public List<T> ToList() => _list.ToList();

    /// <inheritdoc cref="To.List"/>
    public List<TElement> ToList<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // Capacity equals Count, so the list never regrows during the loop.
        var result = new List<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            result.Add(elementSelector(_list[i]));
        }

        return result;
    }

    /// <inheritdoc cref="To.HashSet"/>
    public HashSet<T> ToHashSet()
        => new(_list);

    /// <inheritdoc cref="To.HashSet"/>
    public HashSet<TElement> ToHashSet<TElement>(Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // The set is sized for Count, but duplicates from the selector leave fewer entries than
        // slots, which the trim check below deals with.
        var result = new HashSet<TElement>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
            result.Add(elementSelector(_list[i]));

        // because the original HashSet will trim excess of elements, but this one is not. 
        // TrimExcess allows free up to 33% of memory, so if the original HashSet allowed us to free more than 33%,
        // then call TrimExcess
        if (result.Count > 0 && result.EnsureCapacity(default) / result.Count > ShrinkThreshold)
            result.TrimExcess();

        return result;
    }

    /// <inheritdoc cref="To.Dictionary"/>
    public Dictionary<TKey, T> ToDictionary<TKey>(Func<T, TKey> keySelector) => ToDictionary(keySelector, static value => value);

    /// <inheritdoc cref="To.Dictionary"/>
    public Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        // Capacity equals Count; a duplicate key makes Add throw, as with LINQ ToDictionary.
        var result = new Dictionary<TKey, TValue>(_list.Count);

        for (var i = 0; i < _list.Count; i++)
        {
            var item = _list[i];
            result.Add(keySelector(item), valueSelector(item));
        }

        return result;
    }

    #endregion

    #region Nested types

    /// <inheritdoc cref="ConstantListBuilder{T}"/>
    public struct Builder
    {
        private List<T>? _list;


        /// <summary>
        /// A builder made through this constructor (or the IEnumerable one) has a list; a default
        /// Builder struct has none and throws on first use as if already moved.
        /// </summary>
        internal Builder(int capacity) => _list = new(capacity);

        internal Builder(IEnumerable<T> list)
        {
            Guard.ThrowIf.Argument.IsNull(list);

            // Copies the items, so later changes to the source do not reach the builder.
            _list = new(list);
        }


        /// <summary> Number of elements in this list. </summary>
        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _list.Count;
            }
        }

        /// <param name="index"> Index </param>
        /// <value> Element at the specified index </value>
        public T this[int index]
        {
            get
            {
                ThrowIfAlreadyMoved();

                return _list[index];
            }

            set
            {
                ThrowIfAlreadyMoved();

                _list[index] = value;
            }
        }


        /// <inheritdoc cref="List{T}.Add"/>
        public void Add(T item)
        {
            ThrowIfAlreadyMoved();

            _list.Add(item);
        }

        /// <inheritdoc cref="List{T}.AddRange"/>
        public void AddRange(IEnumerable<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items);

            ThrowIfAlreadyMoved();

            _list.AddRange(items);
        }

        /// <inheritdoc cref="List{T}.Sort(System.Collections.Generic.IComparer{T})"/>
        public void Sort(IComparer<T> comparer)
        {
            ThrowIfAlreadyMoved();

            _list.Sort(comparer);
        }

        /// <inheritdoc cref="List{T}.Clear"/>
        public void Clear()
        {
            ThrowIfAlreadyMoved();

            _list.Clear();
        }

        /// <inheritdoc cref="List{T}.Contains"/>
        public bool Contains(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.Contains(item);
        }

        /// <inheritdoc cref="List{T}.Remove"/>
        public bool Remove(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.Remove(item);
        }

        /// <inheritdoc cref="List{T}.IndexOf(T)"/>
        public int IndexOf(T item)
        {
            ThrowIfAlreadyMoved();

            return _list.IndexOf(item);
        }

        /// <inheritdoc cref="List{T}.Insert"/>
        public void Insert(int index, T item)
        {
            ThrowIfAlreadyMoved();

            _list.Insert(index, item);
        }

        /// <inheritdoc cref="List{T}.RemoveAt"/>
        public void RemoveAt(int index)
        {
            ThrowIfAlreadyMoved();

            _list.RemoveAt(index);
        }

        /// <summary>
        /// Move items to a constant list
        /// </summary>
        public ConstantList<T> MoveToConstant()
        {
            ThrowIfAlreadyMoved();

            // The list is handed over rather than copied; clearing the field afterwards makes
            // every later builder call throw, so nothing can change the list once the constant
            // holds it.
            List<T> items = _list;
            _list = default;

            return new(items);
        }

        /// <summary>
        /// Tells the compiler _list is non-null after this returns, so callers can use it without
        /// null checks.
        /// </summary>
        [MemberNotNull(nameof(_list))]
        internal void ThrowIfAlreadyMoved()
        {
            if (_list == null) ThrowExceptionHelper.ResultAlreadyBuilt();
        }
    }

    /// <summary> Struct enumerator for the readonly list. Struct enumerator allows iterating for impartial list or read-only HashSet without LINQ. </summary>
    /// <remarks>
    /// Method and return type are so named to allow foreach
    /// pattern to work over a Constant.List.List{T}. This method
    /// is not intended to be called directly. To get a valid enumerator, you should get an enumerator from <see cref="AsReadOnly"/> or <see cref="AsEnumerable"/>.
    /// </remarks>
    public struct Enumerator : IEnumerator<T>
    {
        private List<T>.Enumerator _enumerator;

        /// <summary>
        /// Wraps the List enumerator, so changing the list during iteration would throw; for a
        /// constant list that cannot happen after the move.
        /// </summary>
        internal Enumerator(List<T>.Enumerator enumerator) => _enumerator = enumerator;

        /// <summary>
        /// Goes through Current, so value types are boxed only on the non-generic path.
        /// </summary>
        object? System.Collections.IEnumerator.Current => Current;

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public T Current => _enumerator.Current;

        #region Interface implementation

        /// <summary>
        /// Sets the enumerator to its initial position.
        /// </summary>
        public void Reset() => EnumeratorHelper.Reset(ref _enumerator);

        /// <summary>
        /// Moves to the next element.
        /// </summary>
        public bool MoveNext() => _enumerator.MoveNext();

        /// <summary>
        /// Releases the underlying enumerator.
        /// </summary>
        public void Dispose() => _enumerator.Dispose();

        #endregion
    }

    #endregion
}
