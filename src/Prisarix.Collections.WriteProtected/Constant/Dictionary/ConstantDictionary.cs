using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.Helpers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;
using Prisarix.StructLinq;
using Prisarix.StructLinq.Enumerators;
using static Prisarix.Guard.ThrowIf.Argument;

namespace Prisarix.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Implements an write protected dictionary.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid), nameof(IsValidAndNotEmpty))]
public readonly struct ConstantDictionary<TKey, TValue> : IEquatable<ConstantDictionary<TKey, TValue>> where TKey : notnull
{
    /// <summary>
    /// The empty dictionary.
    /// </summary>
    public static readonly ConstantDictionary<TKey, TValue> Empty = new(new Dictionary<TKey, TValue>());
        
    /// <summary>
    /// This is null for a default(ConstantDictionary) value. IsValid and IsValidAndNotEmpty test
    /// for that, and most members assume it is set.
    /// </summary>
    private readonly Dictionary<TKey, TValue> _dictionary;

    /// <summary>
    /// The reference is stored as is, with no copy. Mutation is blocked only because nothing
    /// outside the Builder keeps this instance.
    /// </summary>
    private ConstantDictionary(Dictionary<TKey, TValue> dictionary) => _dictionary = dictionary;

    /// <summary>
    /// Counts the number of items in the dictionary.
    /// </summary>
    public int Count => _dictionary.Count;
        
    /// <summary>
    /// Gets a collection of the dictionary keys.
    /// </summary>
    public Dictionary<TKey, TValue>.KeyCollection Keys => _dictionary.Keys;

    /// <summary>
    /// Gets a collection of the dictionary values.
    /// </summary>
    public Dictionary<TKey, TValue>.ValueCollection Values => _dictionary.Values;

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the value to get.</param>
    /// <returns>The value associated with the specified key.</returns>
    public TValue this[TKey key] => _dictionary[key];

    /// <summary>
    /// Indicates if an ConstantDictionary was initialized.
    /// </summary>
    public bool IsValid => _dictionary != null;
    
    /// <summary>
    /// Determines if an ConstantDictionary does not contain any items.
    /// </summary>
    public bool IsEmpty => _dictionary.Count == 0;

    /// <summary>
    /// Indicates if an ConstantDictionary was initialized and not empty.
    /// </summary>
    public bool IsValidAndNotEmpty => (_dictionary is { Count: > 0 });

    /// <summary>
    /// The <see cref="IEqualityComparer{TKey}"/> used for the current instance.
    /// </summary>
    public IEqualityComparer<TKey> Comparer => _dictionary.Comparer;
    
    /// <summary>
    /// Casts the ConstantDictionary{TKey,TValue} to a ReadOnlyDictionary{TKey,TValue}
    /// </summary>
    /// <param name="dictionary">The ConstantDictionary{TKey,TValue}.</param>
    /// <returns>The ReadOnlyDictionary{TKey,TValue}.</returns>
    public static implicit operator ReadOnlyDictionary<TKey, TValue>(ConstantDictionary<TKey, TValue> dictionary)
    {
        // A default struct is rejected here so that the ReadOnlyDictionary never wraps a null map.
        // It wraps the same instance, with no copy.
        IsStructNotInitialized(dictionary.IsValid);
        return new ReadOnlyDictionary<TKey, TValue>(dictionary._dictionary);
    }
       
    /// <summary>
    /// Creates a new instance of <see cref="ConstantDictionary{TKey,TValue}.Builder"/>.
    /// </summary>
    /// <param name="capacity">The initial capacity.</param>
    /// <returns>The created ConstantDictionary{TValue}.Builder.</returns>
    internal static ConstantDictionary<TKey, TValue>.Builder CreateBuilder(int capacity = 0) => new (capacity);
    
    /// <summary>
    /// Creates a new instance of <see cref="ConstantDictionary{TKey,TValue}.Builder"/>.
    /// </summary>
    /// <param name="dictionary">The source read-only dictionary.</param>
    /// <returns>The created ConstantDictionary{TValue}.Builder.</returns>
    internal static ConstantDictionary<TKey, TValue>.Builder CreateBuilder(IReadOnlyDictionary<TKey, TValue> dictionary) => new (dictionary);
    
    /// <summary>
    /// Creates a new instance of <see cref="ConstantDictionary{TKey,TValue}.Builder"/>.
    /// </summary>
    /// <param name="comparer">Implementation to use when comparing keys, or null to use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.</param>
    /// <returns>The created ConstantDictionary{TValue}.Builder.</returns>
    internal static ConstantDictionary<TKey, TValue>.Builder CreateBuilder(IEqualityComparer<TKey>? comparer) => new (comparer);
    
    /// <summary>
    /// Creates a new instance of <see cref="ConstantDictionary{TKey,TValue}.Builder"/>.
    /// </summary>
    /// <param name="capacity">The initial capacity.</param>
    /// <param name="comparer">Implementation to use when comparing keys, or null to use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.</param>
    /// <returns>The created ConstantDictionary{TValue}.Builder.</returns>
    internal static ConstantDictionary<TKey, TValue>.Builder CreateBuilder(int capacity, IEqualityComparer<TKey>? comparer) => new (capacity, comparer);
    
    /// <summary>
    /// Creates a new instance of <see cref="ConstantDictionary{TKey,TValue}.Builder"/>.
    /// </summary>
    /// <param name="dictionary">The source read-only dictionary.</param>
    /// <param name="comparer">Implementation to use when comparing keys, or null to use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.</param>
    /// <returns>The created ConstantDictionary{TValue}.Builder.</returns>
    internal static ConstantDictionary<TKey, TValue>.Builder CreateBuilder(IReadOnlyDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey>? comparer) => new (dictionary, comparer);
    
    /// <summary>
    /// Applies LINQ transformation on the items representing
    /// a on each source element a result value.
    /// </summary>
    /// <typeparam name="TResult">Type of transformed value.</typeparam>
    /// <param name="selector">Selector that executes the transformation.</param>
    /// <returns>An <see cref="StructEnumerable{T,TEnumerator}"/> which could be enumerated to check
    /// the transform value of each item in the collection.</returns>
    public StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, Dictionary<TKey, TValue>.Enumerator>> Select<TResult>(Func<KeyValuePair<TKey, TValue>, TResult> selector)
    {
        IsNull(selector);
        // The enumerable wraps the live Dictionary enumerator. The selector runs lazily, once per
        // pair, each time the result is enumerated.
        return new StructEnumerable<TResult, SelectEnumerator<KeyValuePair<TKey, TValue>, TResult, Dictionary<TKey, TValue>.Enumerator>>(new(_dictionary.GetEnumerator(), selector));
    }
    
    /// <summary>
    /// Filters the items using a filter that executes the filtrating.
    /// </summary>
    /// <param name="predicate">Filter that executes the filtrating.</param>
    /// <returns>An <see cref="StructEnumerable{TResult,TEnumerator}"/> that contains the filtered items.</returns>
    public StructEnumerable<KeyValuePair<TKey, TValue>, WhereEnumerator<KeyValuePair<TKey, TValue>, Dictionary<TKey, TValue>.Enumerator>> Where(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        IsNull(predicate);
        // The filter is also lazy. The predicate runs during enumeration, not here.
        return new StructEnumerable<KeyValuePair<TKey, TValue>, WhereEnumerator<KeyValuePair<TKey, TValue>, Dictionary<TKey, TValue>.Enumerator>>(new(_dictionary.GetEnumerator(), predicate));
    }
    
    /// <summary>
    /// Determines whether the inner dictionary contains the specified key.
    /// </summary>
    /// <param name="key">Key to search.</param>
    /// <returns><see langword="true"/> if the dictionary contains the key, <see langword="false"/> otherwise.</returns>
    public bool ContainsKey(TKey key)
    {
        IsNull(key);
        // Lookup uses the Comparer fixed when the builder created the map.
        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// Gets the maximum value.
    /// </summary>
    /// <param name="selector">Method that returns the value of each item.</param>
    /// <returns>The maximum value.</returns>
    public int Max(Func<KeyValuePair<TKey, TValue>, int> selector) => GetEnumerator().Max(selector);

    /// <summary>
    /// Gets the first element or none if the sequence contains no elements.
    /// </summary>
    /// <returns>The first element if the sequence is not empty, if the dictionary is empty none.</returns>
    public KeyValuePair<TKey, TValue> First()
    {
        // First means first in Dictionary enumeration order, not key order or insertion order. An
        // empty map throws.
        if (!GetEnumerator().TryGetFirst(out var first))
        {
            ThrowHelper.ThrowNoElementsException();
        }
        return first;
    }

    /// <summary>
    /// Gets the first element or the default value if the dictionary contains no elements.
    /// </summary>
    /// <returns>The first element if the dictionary is not empty, otherwise the default value.</returns>
    public KeyValuePair<TKey, TValue> FirstOrDefault()
    {
        // The result of TryGetFirst is discarded. An empty map yields default(KeyValuePair), which
        // looks just like a real pair with a default key and default value.
        GetEnumerator().TryGetFirst(out var first);
        return first;
    }
    
    /// <summary>
    /// Gets the first element that matches the specified predicate.
    /// </summary>
    /// <param name="predicate">A method to test each item.</param>
    /// <returns>The first element that matches the specified predicate.</returns>
    public KeyValuePair<TKey, TValue> First(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        if (!GetEnumerator().TryGetFirst(predicate, out var first))
        {
            ThrowHelper.ThrowNoMatchException();
        }
        return first;
    }
    
    /// <summary>
    /// Gets the first item that matches the specified predicate, or the default value if no items are found.
    /// </summary>
    /// <param name="predicate">A method to test each items.</param>
    /// <returns>The default value if no elements are found to match the specified predicate, or the first element that matches the
    /// specified predicate.</returns>
    public KeyValuePair<TKey, TValue> FirstOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // If nothing matches, the default pair is returned. A caller cannot tell this apart from a
        // match on a default-valued pair.
        GetEnumerator().TryGetFirst(predicate, out var first);
        return first;
    }
 
    /// <summary>
    /// Gets the last element.
    /// </summary>
    /// <returns>The last element if the sequence is not empty, otherwise an exception.</returns>
    public KeyValuePair<TKey, TValue> Last()
    {
        // Last walks the whole enumeration, so it costs O(n), and it follows the same Dictionary
        // order as First.
        if (!GetEnumerator().TryGetLast(out var last))
        {
            ThrowHelper.ThrowNoElementsException();
        }
        return last;
    }

    /// <summary>
    /// Gets the last element.
    /// </summary>
    /// <returns>The last element if the sequence is not empty, if the dictionary is empty none.</returns>
    public KeyValuePair<TKey, TValue> LastOrDefault()
    {
        // On an empty map this is the default pair, as it is for FirstOrDefault.
        GetEnumerator().TryGetLast(out var last);
        return last;
    }

    /// <summary>
    /// Determines whether all elements of the current  satisfy the condition.
    /// </summary>
    /// <param name="predicate">The predicate to evaluate.</param>
    /// <returns><see langword="true"/> if all the elements in the sequence satisfy the condition, otherwise <see langword="false"/>.</returns>
    public bool All(Predicate<KeyValuePair<TKey, TValue>> predicate) => GetEnumerator().All(predicate);

    /// <summary>
    /// Gets the single item of the sequence.
    /// </summary>
    /// <returns>The single item of the current  instance.</returns>
    public KeyValuePair<TKey, TValue> Single()
    {
        // Count is read first, so Single never enumerates to detect zero or many items. For
        // example, a count of 2 throws before any enumerator is created.
        var count = _dictionary.Count;
        switch (count)
        {
            case 0:
                ThrowHelper.ThrowNoElementsException();
                break;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }
        
        // By this point the count is exactly 1, so the result of MoveNext is not checked and
        // Current is the only pair.
        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }
    
    /// <summary>
    /// Gets the single item of the sequence.
    /// </summary>
    /// <returns>The first element if the sequence is not empty, if the dictionary is empty none.</returns>
    public KeyValuePair<TKey, TValue> SingleOrDefault()
    {
        var count = _dictionary.Count;
        switch (count)
        {
            case 0:
                // An empty map gives default(KeyValuePair), with a default key and default value.
                // This is not an error.
                return default;
            case > 1:
                ThrowHelper.ThrowMoreThanOneElementException();
                break;
        }
        // Here the count is exactly 1, because 0 returned above and more than 1 threw.
        using var enumerator = GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }
    
    /// <summary>
    /// Gets the single item from the sequence that matches the specified predicate.
    /// </summary>
    /// <param name="predicate">A method to test each item.</param>
    /// <returns>The single element that matches the specified predicate.</returns>
    public KeyValuePair<TKey, TValue> Single(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // The empty case is checked first so that it raises the no-elements error rather than the
        // no-match error.
        if (_dictionary.Count == 0)
        {
            ThrowHelper.ThrowNoElementsException();
        }

        // TryGetSingle reports false when no item matches, and that case throws the no-match
        // error.
        if (!GetEnumerator().TryGetSingle(predicate, out var single))
        {
            ThrowHelper.ThrowNoMatchException();
        }

        return single;
    }
    
    /// <summary>
    /// Gets the single item from the sequence that matches the specified predicate, or the default 
    /// value if there are no items or more than one match for the predicate.
    /// </summary>
    /// <param name="predicate">A method to test each item.</param>
    /// <returns>
    /// The default value if no elements are found to match the specified predicate or if more than one item match.
    /// </returns>
    public KeyValuePair<TKey, TValue> SingleOrDefault(Predicate<KeyValuePair<TKey, TValue>> predicate)
    {
        // On failure the out value is left as TryGetSingle sets it, and that value is returned as
        // is.
        GetEnumerator().TryGetSingle(predicate, out var single);
        return single;
    }
    
    /// <summary>
    /// Determines whether the  contains any items.
    /// </summary>
    /// <returns><see langword="true"/> if the dictionary is not empty, otherwise <see langword="false"/>.</returns>
    public bool Any() => _dictionary.Count > 0;
    
    /// <summary>
    /// Determines whether the dictionary contains any items match a condition.
    /// </summary>
    /// <param name="predicate">A method to test each item.</param>
    /// <returns><see langword="true"/> if the dictionary contains an item that matches the predicate, otherwise <see langword="false"/>.</returns>
    public bool Any(Predicate<KeyValuePair<TKey, TValue>> predicate) => GetEnumerator().TryGetFirst(predicate, out _);

    /// <summary>
    /// Casts the dictionary into a <see cref="IReadOnlyDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <returns>A <see cref="IReadOnlyDictionary{TKey,TValue}"/> representing the list.</returns>
    [SuppressMessage("ReSharper", "ConvertToAutoProperty")]
    public IReadOnlyDictionary<TKey, TValue> AsReadOnly() => _dictionary;

    /// <summary>
    /// Casts the dictionary into an <see cref="IEnumerable{KeyValuePair{TKey,TValue}}"/>.
    /// </summary>
    /// <returns>An <see cref="IEnumerable{KeyValuePair{TKey,TValue}}"/> representing the list.</returns>
    public IEnumerable<KeyValuePair<TKey, TValue>> AsEnumerable() => _dictionary;

    /// <summary>
    /// Returns an enumerator that iterates through the <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <returns>The enumerator for this <see cref="ConstantDictionary{TKey,TValue}"/>.</returns>
    public Enumerator GetEnumerator() => new(_dictionary.GetEnumerator());

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the value to get.</param>
    /// <param name="value">When this method returns, contains the value associated with the specified key,
    /// if the key is found; otherwise, the default value for the type of the value parameter. This parameter
    /// is passed uninitialized.</param>
    /// <returns><see langword="true"/> if the dictionaries contains an element with the specified key; otherwise, false.</returns>
    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue? value)
    {
        IsNull(key);
        // When the key is missing, value is the default of TValue and the result is false.
        return _dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Compares two sequences by comparing their items sequentially.
    /// </summary>
    /// <param name="other">The other sequence.</param>
    /// <param name="comparer">Item comparer or null for the default comparer.</param>
    /// <returns>
    /// <see langword="true"/> if the sequences are equal by comparing their items
    /// sequentially; otherwise, <see langword="false"/>.
    /// </returns>
    public bool SequenceEqual(ConstantDictionary<TKey, TValue> other, IEqualityComparer<KeyValuePair<TKey, TValue>>? comparer = null)
    {
        IsStructNotInitialized(other.IsValid);
        // The pairs are compared in enumeration order, not by key lookup. Two maps holding the
        // same pairs can still compare unequal if their Dictionary orders differ. Other must be
        // initialized; this instance is not checked.
        return _dictionary.SequenceEqual(other._dictionary, comparer);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <param name="other">The other dictionary.</param>
    /// <returns><see langword="true"/> if the other dictionary has the same reference as the current instance, otherwise <see langword="false"/>.</returns>
    public bool Equals(ConstantDictionary<TKey, TValue> other) => ReferenceEquals(_dictionary, other._dictionary);
    
    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><see langword="true"/> if the specified <see cref="object"/> is equal to this instance, otherwise <see langword="false"/>.</returns>
    public override bool Equals(object? obj) => obj is ConstantDictionary<TKey, TValue> dictionary && ReferenceEquals(dictionary._dictionary, _dictionary);

    /// <summary>
    /// Returns the hash code of the current <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <returns>The hash code of the current <see cref="ConstantDictionary{TKey,TValue}"/>.</returns>
    public override int GetHashCode() => _dictionary.GetHashCode();

    /// <summary>
    /// Copies the dictionary values to a new array.
    /// </summary>
    /// <returns>An array containing a copy of the current dictionary values.</returns>
    public KeyValuePair<TKey, TValue>[] ToArray() => _dictionary.ToArray();

    /// <summary>
    /// Creates a new dictionary instance from the current <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <returns>A new dictionary instance from the current <see cref="ConstantDictionary{TKey,TValue}"/>.</returns>
    public Dictionary<TKey, TValue> ToDictionary() => new (_dictionary);
    
    /// <summary>
    /// Creates a new dictionary instance from the current <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    /// <typeparam name="TKeyTo">The key type of the new dictionary.</typeparam>
    /// <typeparam name="TValueTo">The value type of the new dictionary.</typeparam>
    /// <param name="keySelector">A selector for generating the new key value.</param>
    /// <param name="valueSelector">A selector for generating the new value.</param>
    /// <returns>A new dictionary instance from the current <see cref="ConstantDictionary{TKey,TValue}"/>.</returns>
    public Dictionary<TKeyTo, TValueTo> ToDictionary<TKeyTo, TValueTo>(Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) where TKeyTo : notnull
    {
        IsNull(keySelector);
        IsNull(valueSelector);
        
        // Capacity is preallocated to Count, because the result has exactly one entry per source
        // pair. The new map uses the default comparer for TKeyTo, not this map's Comparer.
        var newDictionary = new Dictionary<TKeyTo, TValueTo>(_dictionary.Count);
        foreach (var item in _dictionary)
        {
            // Add throws if two pairs project to the same new key. For example, keys 1 and 2 both
            // mapped to "x" stop at the second pair, leaving the partly filled map unreturned.
            newDictionary.Add(keySelector(item), valueSelector(item));
        }        
        
        return newDictionary;
    }
    
    /// <summary>
    /// Represents a builder for a <see cref="ConstantDictionary{TKey,TValue}"/>.
    /// </summary>
    public struct Builder
    {
        private Dictionary<TKey, TValue>? _dictionary;
        
        /// <summary>
        /// this() zero-initializes the struct before the field is assigned.
        /// </summary>
        internal Builder(int capacity) : this() => _dictionary = new Dictionary<TKey, TValue>(capacity);
       
        internal Builder(IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            IsNull(dictionary);
            // The source is copied, so later changes to it do not reach the builder. With no
            // comparer given, the copy uses the default comparer.
            _dictionary = new Dictionary<TKey, TValue>(dictionary);
        }
        
        internal Builder(IEqualityComparer<TKey>? comparer) : this() => _dictionary = new Dictionary<TKey, TValue>(comparer);
        
        internal Builder(int capacity, IEqualityComparer<TKey>? comparer) : this() => _dictionary = new Dictionary<TKey, TValue>(capacity, comparer);
       
        internal Builder(IReadOnlyDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey>? comparer)
        {
            IsNull(dictionary);
            // A non-null comparer replaces the one of the source map for the copy.
            _dictionary = new Dictionary<TKey, TValue>(dictionary, comparer);
        }

        /// <summary>
        /// Counts the number of items in the dictionary.
        /// </summary>
        public int Count
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Count;
            }
        }
        
        /// <summary>
        /// Gets the capacity of the dictionary.
        /// </summary>
        public int Capacity
        {
            get
            {
                ThrowIfAlreadyMoved();
                // EnsureCapacity(0) never grows the map. It only returns the current capacity,
                // which can be larger than Count.
                return _dictionary.EnsureCapacity(0);
            }
        }
        
        /// <summary>
        /// Gets a collection of the dictionary keys.
        /// </summary>
        public Dictionary<TKey, TValue>.KeyCollection Keys
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Keys;
            }
        }

        /// <summary>
        /// Gets a collection of the dictionary values.
        /// </summary>
        public Dictionary<TKey, TValue>.ValueCollection Values
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Values;
            }
        }
        
        /// <summary>
        /// The <see cref="IEqualityComparer{TKey}"/> used for the current instance.
        /// </summary>
        public IEqualityComparer<TKey> Comparer
        {
            get
            {
                ThrowIfAlreadyMoved();
                return _dictionary.Comparer;
            }
        }
        
        /// <summary>
        /// Gets or sets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <returns>The value associated with the specified key.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public TValue this[TKey key]
        {
            get
            {
                IsNull(key);
                // The key is checked before the moved state, so a null key is reported even on a
                // moved builder.
                ThrowIfAlreadyMoved();
                // A missing key throws here. TryGetValue is the form that does not throw.
                return _dictionary[key];     
            }
            set
            {
                IsNull(key);
                ThrowIfAlreadyMoved();
                // The setter adds or overwrites. Unlike Add, it never fails on an existing key.
                _dictionary[key] = value;
            }
        }
        
        /// <summary>
        /// Clears all items from the dictionary.
        /// </summary>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public void Clear()
        {
            ThrowIfAlreadyMoved();
            _dictionary.Clear();
        }

        /// <summary>
        /// Adds a collection of items to the end of the dictionary.
        /// </summary>
        /// <param name="items">Collection of the items to add.</param>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            IsNull(items);
            ThrowIfAlreadyMoved();
            // Matching the concrete types lets foreach use their struct enumerators instead of the
            // interface enumerator.
            switch (items)
            {
                case Dictionary<TKey, TValue> collection:
                {
                    foreach (var item in collection) 
                        _dictionary.Add(item.Key, item.Value);
                    break;
                }
                case ImmutableDictionary<TKey, TValue> immutableCollection:
                {
                    foreach (var item in immutableCollection) 
                        _dictionary.Add(item.Key, item.Value);
                    break;
                }
                default:
                    _dictionary.AddRange(items);
                    break;
            }
        }
        
        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add. The value can be null for reference types.</param>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public void Add(TKey key, TValue value)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            // A duplicate key throws. Use TryAdd or the indexer when a key may already be present.
            _dictionary.Add(key, value);
        }
        
        /// <summary>
        /// Determines whether the dictionary contains a specific item.
        /// </summary>
        /// <param name="key">Item to check.</param>
        /// <returns><see langword="true"/> if the item exists, otherwise <see langword="false"/>.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public bool ContainsKey(TKey key)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            return _dictionary.ContainsKey(key);
        }
        
        /// <summary>
        /// Removes the value that has the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns><see langword="true"/> if the value is found and removed; otherwise, <see langword="false"/>. This method returns false if key is not found in the dictionary.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public bool Remove(TKey key)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            return _dictionary.Remove(key);
        }
        
        /// <summary>
        /// Tries to get the value associated with the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key to try to get the value.</param>
        /// <param name="value">If the value is present of the given key, returns its value, otherwise the default value.</param>
        /// <returns><see langword="true"/> if the item is present, otherwise <see langword="false"/>.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue? value)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            return _dictionary.TryGetValue(key, out value);
        }
        
        /// <summary>
        /// Inserts a new element into the dictionary if the specified key is not already present.
        /// If the key already exists, the dictionary remains unchanged and the existing value is not overwritten.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add. The value can be null for reference types.</param>
        /// <returns><see langword="true"/> if the key/value pair was added to the dictionary successfully; <see langword="false"/> 
        /// if the key already exists.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public bool TryAdd(TKey key, TValue value)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            // Returns false and keeps the existing value when the key is present.
            return _dictionary.TryAdd(key, value);
        }

        /// <summary>
        /// Gets the value associated with the specified key, or adds a new key/value pair if the key does not exist.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="generate">A method that generates the value for the dictionary if key is not found.</param>
        /// <returns>The value for the specified key.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public TValue GetOrAdd(TKey key, Func<TValue> generate)
        {
            IsNull(key);
            ThrowIfAlreadyMoved();
            return _dictionary.GetOrAdd(key, generate);
        }

        /// <summary>
        /// Frees unused capacity in the dictionary.
        /// </summary>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public void TrimExcess()
        {
            ThrowIfAlreadyMoved();
            // This shrinks storage to fit the current Count. Later adds may have to grow it again.
            _dictionary.TrimExcess();
        }

        /// <summary>
        /// Creates a <see cref="ConstantDictionary{TKey,TValue}"/> from the actual content in the builder without copying the content.
        /// After calling this method the builder is not valid anymore and must not be used again.
        /// </summary>
        /// <returns>A dictionary instance with the actual content in the builder.</returns>
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public ConstantDictionary<TKey, TValue> MoveToConstant()
        {
            // The guard comes first, so a second call fails instead of wrapping null and handing
            // out an instance whose IsValid is false.
            ThrowIfAlreadyMoved();
            // The instance is handed over without copying. Keeping a local before nulling the
            // field lets the new ConstantDictionary own the same Dictionary the builder filled.
            var dict = _dictionary;
            // After this line every builder member calls ThrowIfAlreadyMoved and fails. Builder is
            // a struct, so this marks only this variable. Copies made before the move still hold
            // the reference.
            _dictionary = null;
            // Nothing else keeps this Dictionary once the builder field is null, so the result
            // cannot be changed through this builder.
            return new ConstantDictionary<TKey, TValue>(dict);
        }
        
        /// <summary>
        /// MemberNotNull lets the compiler treat _dictionary as non-null after this call in every
        /// member that uses it.
        /// </summary>
        [MemberNotNull(nameof(_dictionary))]
        internal void ThrowIfAlreadyMoved()
        {
            // The field is null only after MoveToConstant, or for a default(Builder) that no
            // constructor set.
            if (_dictionary == null)
            {
                ThrowExceptionHelper.ResultAlreadyBuilt();
            }
        }
    }
    
    /// <summary>
    /// Implements a dictionary enumerator.
    /// </summary>
    public struct Enumerator : IEnumerator<KeyValuePair<TKey, TValue>>
    {
        private Dictionary<TKey, TValue>.Enumerator _enumerator;
        
        /// <summary>
        /// The Dictionary struct enumerator is wrapped by value, and the enumerator state lives in
        /// this copy.
        /// </summary>
        internal Enumerator(Dictionary<TKey, TValue>.Enumerator enumerator) => _enumerator = enumerator;
        
        /// <summary>
        /// The non-generic Current boxes the pair on each read.
        /// </summary>
        object IEnumerator.Current => Current;

        /// <summary>
        /// Gets the current element in the dictionary.
        /// </summary>
        public KeyValuePair<TKey, TValue> Current => _enumerator.Current;

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element.
        /// </summary>
        public void Reset() => EnumeratorHelper.Reset(ref _enumerator);

        /// <summary>
        /// Advances the enumerator to the next element.
        /// </summary>
        /// <returns><see langword="true"/> if there is a next element, otherwise <see langword="false"/>.</returns>
        public bool MoveNext() => _enumerator.MoveNext();
        
        /// <summary>
        /// Releases the unmanaged resources used by the enumerator.
        /// </summary>
        public void Dispose() => _enumerator.Dispose();
    }
}
