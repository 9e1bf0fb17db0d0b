using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Prisarix.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Provides extension methods for converting multiple representations of non-<see langword="null"/> collections and generators of data into 
/// instances of the <see cref="ConstantDictionary{TKey, TValue}"/> type. These generators include types that implement the <see cref="IEnumerable{T}"/> interface, 
/// such as read-only collections, dynamically allocated collections (eg. <see langword="List{T}"/> and <see langword="Dictionary{TKey, TValue}"/>), 
/// static collection types of this library, and various other sequential data types that implement the <see cref="IEnumerable{T}"/> interface.
/// </summary>
/// 
/// <remarks>
/// <b>Managing Duplicates:</b> When the provided collections contain duplicate keys, the behavior of the conversion
/// operation varies. If the first duplicate key matches the second or a subsequent duplicate key,
/// the last one processed will overwrite the value of the ones that preceded it. In all other cases, an <see cref="ArgumentException"/>
/// exception will be thrown.
/// 
/// <para> </para>
/// 
/// <b>Managing Null Values:</b> To optimize the implementation and avoid unnecessary null checks, 
/// the <see cref="ConstantDictionary{TKey, TValue}"/> structure treats a null value in the same way as a <see cref="ConstantDictionary{TKey, TValue}.Default"/> value. 
/// This ensures that when you retrieve the null value from the collection, it is functionally equivalent to retrieving the default value.
/// </remarks>
public static class ConstantDictionaryExtensions
{
    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TSource}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TKey, TSource}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An implementation of the <see cref="IEnumerable{TResult}"/> interface that generates a sequence of values
    /// of the <see cref="ConstantDictionary{TSource, TKey}"/> type that need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector) =>
        ToConstantDictionary<TSource, TKey, TSource>(items, keySelector, value => value);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSetExtensions.ToConstantHashSet{TSource}(IEnumerable{TSource}, IEqualityComparer{TSource})" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey}(IEnumerable{TSource}, Func{TSource, TKey})"/>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer) =>
        ToConstantDictionary<TSource, TKey, TSource>(items, keySelector, value => value, comparer);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An implementation of the <see cref="IEnumerable{TSource}"/> interface that generates a sequence of values
    /// of the <see cref="ConstantDictionary{TSource, TKey}"/> type that need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector) =>
        ToConstantDictionary(items, keySelector, valueSelector, (IEqualityComparer<TKey>?)null);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TSource, TKey}(IEnumerable{TSource}, Func{TSource, TKey}, IEqualityComparer{TKey}?)" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey, TValue}(IEnumerable{TSource}, Func{TSource, TKey}, Func{TSource, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        // The type tests run from most specific to most general. IReadOnlyList<TSource> comes
        // first so that arrays, List<T> and other indexable sources take the indexed loop with an
        // exact Count. A type that is both a list and a set takes this branch.
        if (items is IReadOnlyList<TSource> list)
        {
            // A null items matches none of the type tests and ends in the fallback, whose guard
            // raises the null-argument error. It never reaches this call.
            return ListToConstantDictionary(list, keySelector, valueSelector, comparer);
        }

        // HashSet<T> is not an IReadOnlyList<T>, so it gets its own branch. Its Count is exact,
        // which lets the builder be sized once. Items in the set are distinct, but keySelector can
        // still map two of them to equal keys. Such duplicates are handled by the builder's Add.
        if (items is HashSet<TSource> hashSet)
        {
            // A Count of zero yields a builder with no capacity, and MoveToConstant then produces
            // an empty dictionary.
            var result = ConstantDictionary.CreateBuilder<TKey, TValue>(hashSet.Count, comparer);

            // Enumerating the HashSet directly uses its struct enumerator rather than a boxed
            // IEnumerator.
            foreach (TSource item in hashSet)
            {
                result.Add(keySelector(item), valueSelector(item));
            }
            return result.MoveToConstant();
        }

        // The fully qualified name is used for ImmutableHashSet, possibly to keep it apart from
        // this library's own set types. Like HashSet, it supplies an exact Count, so capacity is
        // fixed before any item is added.
        if (items is System.Collections.Immutable.ImmutableHashSet<TSource> immutableHashSet)
        {
            var result = ConstantDictionary.CreateBuilder<TKey, TValue>(immutableHashSet.Count, comparer);

            // An immutable set cannot change while it is being enumerated, so the Count used for
            // capacity matches the number of items visited.
            foreach (TSource item in immutableHashSet)
            {
                result.Add(keySelector(item), valueSelector(item));
            }
            return result.MoveToConstant();
        }

        // Every other sequence, including null, falls through to here. The comparer is passed on
        // unchanged, and null means the default comparer of the key type.
        return EnumerableToConstantDictionary(items, keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An implementation of the <see cref="IEnumerable{T}"/> interface that generates a sequence of values
    /// of the <see cref="ConstantDictionary{TSource, TKey}"/> type that need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this IEnumerable<KeyValuePair<TKey, TValue>> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) =>
        ToConstantDictionary(items, keySelector, valueSelector, null);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSet.Builder.Comparer" path="/returns/node()"/> It also initializes the values of the
    /// <see cref="ConstantDictionary{TKeyTo, TValueTo}"/> and <see cref="ConstantDictionary{TKeyTo, TValueTo}.Builder"/> collections.</param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(IEnumerable{KeyValuePair{TKey, TValue}}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo})"/>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this IEnumerable<KeyValuePair<TKey, TValue>> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector, IEqualityComparer<TKeyTo>? comparer)
    {
        // This overload is chosen over the TSource one for sequences of key/value pairs. A mutable
        // Dictionary gets a sized builder from its Count. The source keys are unique under the
        // dictionary's own comparer. The selected TKeyTo keys are compared with the given comparer
        // and may collide.
        if (items is Dictionary<TKey, TValue> dictionary) 
        { 
            // The capacity equals the source's pair count, even though selector collisions can
            // leave fewer distinct keys.
            var result = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(dictionary.Count, comparer);

            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                result.Add(keySelector(pair), valueSelector(pair));
            }
            return result.MoveToConstant();
        }

        // ImmutableDictionary also exposes an exact Count, so it skips the count probing done in
        // the fallback.
        if (items is System.Collections.Immutable.ImmutableDictionary<TKey, TValue> immutableDictionary)
        {
            var result = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(immutableDictionary.Count, comparer);

            foreach (KeyValuePair<TKey, TValue> pair in immutableDictionary)
            {
                result.Add(keySelector(pair), valueSelector(pair));
            }
            return result.MoveToConstant();
        }

        // Any other pair sequence, null included, is handled by the general path. That path
        // validates its arguments before enumerating.
        return EnumerableToConstantDictionary(items, keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// This is the shared fallback for sequences that are not specially recognised. It is the only
    /// path here that cannot assume a known element count.
    /// </summary>
    private static ConstantDictionary<TKey, TValue> EnumerableToConstantDictionary<TSource, TKey, TValue>(IEnumerable<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector,
        IEqualityComparer<TKey>? comparer)
    {
        // This guard is what turns a null items from either public entry point into an argument
        // error instead of a failure later in enumeration.
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        // TryGetNonEnumeratedCount succeeds only when the count is available without iterating,
        // for example through ICollection<T>. A lazy sequence is therefore never enumerated twice.
        // When no count is available, the builder starts without a preset capacity and grows as
        // items are added.
        var builder = items.TryGetNonEnumeratedCount(out var capacity) ? ConstantDictionary.CreateBuilder<TKey, TValue>(capacity, comparer) : ConstantDictionary.CreateBuilder<TKey, TValue>(comparer);
        // The sequence is enumerated exactly once, so a generator with side effects runs a single
        // time.
        foreach (var item in items)
        {
            // The key selector runs before the value selector for each item. An exception from
            // either stops the conversion, and no dictionary is returned.
            builder.Add(keySelector(item), valueSelector(item));
        }
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TSource}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TKey, TSource}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ReadOnlyList{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, TSource}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this ReadOnly.List.ReadOnlyList<TSource> items, Func<TSource, TKey> keySelector)
    {
        // The read-only list is checked for initialization before AsReadOnly is used, so an
        // uninitialized instance is reported as an argument error. The identity lambda makes each
        // element its own value.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSetExtensions.ToConstantHashSet{TSource}(IEnumerable{TSource}, IEqualityComparer{TSource})" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey}(ReadOnly.List.ReadOnlyList{TSource}, Func{TSource, TKey})"/>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this ReadOnly.List.ReadOnlyList<TSource> items, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
    {
        // This is the same check as the comparer-less overload. Only the comparer differs, and
        // null selects the default.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TSource, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TSource, TValue}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TSource, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ReadOnlyList{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TSource, TValue}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this ReadOnly.List.ReadOnlyList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
    {
        // Validation happens here because ListToConstantDictionary checks only for null, which
        // cannot catch an uninitialized struct.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSetExtensions.ToConstantHashSet{TSource}(IEnumerable{TSource}, IEqualityComparer{TSource})" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey, TValue}(ReadOnly.List.ReadOnlyList{TSource}, Func{TSource, TKey}, Func{TSource, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this ReadOnly.List.ReadOnlyList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TSource}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TKey, TSource}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ConstantList{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, TSource}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this ConstantList<TSource> items, Func<TSource, TKey> keySelector)
    {
        // ConstantList gets the same initialization check and then reuses the indexed conversion
        // through its read-only view.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSetExtensions.ToConstantHashSet{TSource}(IEnumerable{TSource}, IEqualityComparer{TSource})" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey}(ConstantList{TSource}, Func{TSource, TKey})"/>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(this ConstantList<TSource> items, Func<TSource, TKey> keySelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, value => value, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TSource}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TSource, TValue}.Size"/> property set to <see cref="ConstantSize.SBO"/>
    /// and the <see cref="ConstantDictionary{TSource, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ConstantList{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TSource, TValue}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this ConstantList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ConstantHashSetExtensions.ToConstantHashSet{TSource}(IEnumerable{TSource}, IEqualityComparer{TSource})" path="/param[@name='comparer']/node()"/></param>
    /// <inheritdoc cref="ToConstantDictionary{TSource, TKey, TValue}(ConstantList{TSource}, Func{TSource, TKey}, Func{TSource, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(this ConstantList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantDictionary(items.AsReadOnly(), keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// This is the common path for every indexable source. Indexing by position visits the items in
    /// list order without creating an enumerator.
    /// </summary>
    private static ConstantDictionary<TKey, TValue> ListToConstantDictionary<TSource, TKey, TValue>(IReadOnlyList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        // Null checks are repeated here because the IEnumerable entry point calls this method
        // directly with a caller-supplied list.
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        // Capacity comes from Count. An empty list gives an empty dictionary without calling
        // either selector.
        var result = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count, comparer);

        // Count is read again on each pass, so the bound follows the list as it is at that moment.
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            // Later duplicate keys meet earlier ones in list order. The outcome for a duplicate is
            // decided by the builder's Add.
            result.Add(keySelector(item), valueSelector(item));
        }
        return result.MoveToConstant();
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, T}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, T}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <typeparam name="T">The type of values in the provided collections.</typeparam>
    /// <param name="items">
    /// An instance of the <see cref="ReadOnly.Set.ReadOnlySet{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, T}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey}?)" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(this ReadOnly.Set.ReadOnlySet<T> items, Func<T, TKey> keySelector)
    {
        // The set is checked for initialization before it is passed by value to the shared helper.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary(items, keySelector, value => value, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, T}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, T}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{T, TKey}(ReadOnly.Set.ReadOnlySet{T}, Func{T, TKey})"/>
    public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(this ReadOnly.Set.ReadOnlySet<T> items, Func<T, TKey> keySelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary(items, keySelector, value => value, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <typeparam name="T">The type of values in the provided collections.</typeparam>
    /// <typeparam name="TValue">The type of values of the generated collection.</typeparam>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ReadOnly.Set.ReadOnlySet{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, TValue}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this ReadOnly.Set.ReadOnlySet<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{T, TKey, TValue}(ReadOnly.Set.ReadOnlySet{T}, Func{T, TKey}, Func{T, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this ReadOnly.Set.ReadOnlySet<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary(items, keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, T}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, T}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <typeparam name="T">The type of values in the provided collections.</typeparam>
    /// <param name="items">
    /// An instance of the <see cref="ConstantSet{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, T}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(this ConstantSet<T> items, Func<T, TKey> keySelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        // ConstantSet is converted to ReadOnlySet so that a single helper serves both set types.
        return ReadOnlySetToConstantDictionary((ReadOnly.Set.ReadOnlySet<T>)items, keySelector, value => value, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, T}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, T}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{T, TKey}(ConstantSet{T}, Func{T, TKey})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{T, TKey}(ConstantSet{T}, Func{T, TKey})"/>
    public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(this ConstantSet<T> items, Func<T, TKey> keySelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary((ReadOnly.Set.ReadOnlySet<T>)items, keySelector, value => value, comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <typeparam name="T">The type of values in the provided collections.</typeparam>
    /// <typeparam name="TValue">The type of values of the generated collection.</typeparam>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ConstantSet{T}"/> type containing the elements of the sequence from which
    /// the values of the <see cref="ConstantDictionary{TKey, TValue}"/> type need to be converted.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlySetToConstantDictionary{TSource, TKey, TValue}(ReadOnly.Set.ReadOnlySet{TSource}, Func{TSource, TKey}, Func{TSource, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this ConstantSet<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary((ReadOnly.Set.ReadOnlySet<T>)items, keySelector, valueSelector, null);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Set.ReadOnlySet{T}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, TValue}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{T, TKey, TValue}(ConstantSet{T}, Func{T, TKey}, Func{T, TValue})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{T, TKey, TValue}(ConstantSet{T}, Func{T, TKey}, Func{T, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this ConstantSet<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ReadOnlySetToConstantDictionary((ReadOnly.Set.ReadOnlySet<T>)items, keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// This is the shared body for both read-only and constant sets. Elements are distinct within
    /// the set, but selected keys are not guaranteed to be.
    /// </summary>
    private static ConstantDictionary<TKey, TValue> ReadOnlySetToConstantDictionary<TSource, TKey, TValue>(ReadOnly.Set.ReadOnlySet<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    {
        // The helper checks initialization again, so it stays correct even when it is called
        // without an earlier check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        // The set's Count gives the initial capacity. An empty set gives an empty dictionary.
        var result = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count, comparer);

        foreach (var item in items)
        {
            result.Add(keySelector(item), valueSelector(item));
        }
        return result.MoveToConstant();
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="items">
    /// An implementation of the <see cref="IReadOnlyDictionary{TKey, TValue}"/> type where each key-value 
    /// pair needs to be converted into instances of the <see cref="ConstantDictionary{TKey, T}"/> type.
    /// </param>
    /// 
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(IReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> items)
    {
        // Only a null check is needed here, because the builder receives the whole dictionary at
        // once.
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        // The builder constructor takes the source dictionary directly. No selectors are involved,
        // and keys and values are copied as pairs.
        return new ConstantDictionary<TKey, TValue>.Builder(items).MoveToConstant();
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(IReadOnlyList{TKeyValuePair{TKey, TValue}}, IEqualityComparer{TKey}?)" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{TKey, TValue}(IReadOnlyDictionary{TKey, TValue})"/>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(IReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> items, IEqualityComparer<TKey>? comparer)
    {
        // The keys are unique under the source's comparer. Under a different comparer, two of them
        // may become equal.
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        return new ConstantDictionary<TKey, TValue>.Builder(items, comparer)
            .MoveToConstant();
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}"/> type where each key-value 
    /// pair needs to be converted into instances of the <see cref="ConstantDictionary{TKey, TValue}"/> type.
    /// </param>
    /// 
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(this ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        // AsReadOnly exposes the struct as an IReadOnlyDictionary, so the conversion reuses the
        // interface overload. That overload adds its own null check.
        return ToConstantDictionary<TKey, TValue>(items.AsReadOnly());
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKey, TValue}"/>.
    /// </summary>
    /// 
    /// <param name="comparer">
    /// The comparer used to compare the keys of the created collection, or <see langword="null"/> to use the default comparer of the key type.
    /// </param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{TKey, TValue}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue})"/>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(this ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items, IEqualityComparer<TKey>? comparer)
    {
        // The comparer is passed through, and null means the default comparer of the key type.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ToConstantDictionary<TKey, TValue>(items.AsReadOnly(), comparer);
    }

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}"/> type where each key-value 
    /// pair needs to be converted into instances of the <see cref="ConstantDictionary{TKeyTo, TValueTo}"/> type.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlyDictionaryToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo}, IEqualityComparer{TKeyTo}?)" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlyDictionaryToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo}, IEqualityComparer{TKeyTo})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) =>
        ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, null);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo})"/>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector, IEqualityComparer<TKeyTo>? comparer) =>
        ReadOnlyDictionaryToConstantDictionary(items, keySelector, valueSelector, comparer);


    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the <see cref="EqualityComparer{T}.Default"/> object.
    /// The hash code of the keys of the created collections is delivered by calling its overridden <see cref="object.GetHashCode"/>
    /// in the context of the key's enclosing type.
    /// </remarks>
    /// 
    /// <param name="items">
    /// An instance of the <see cref="ConstantDictionary{TKey, TValue}"/> type where each key-value 
    /// pair needs to be converted into instances of the <see cref="ConstantDictionary{TKeyTo, TValueTo}"/> type.
    /// </param>
    /// 
    /// <param name="keySelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='keySelector']/text()"/></param>
    /// <param name="valueSelector"><inheritdoc cref="ConstantDictionary.CreateBuilder{TKey}(IReadOnlyList{TKey})(IReadOnlyList{TKey})" path="//param[@name='valueSelector']/text()"/></param>
    /// <returns><inheritdoc cref="Constant.List.ConstantList.Default" path="/returns/node()"/></returns>
    /// <exception cref="ArgumentException"><inheritdoc cref="ReadOnlyDictionaryToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo}, IEqualityComparer{TKeyTo}?)" path="/exception[@cref='ArgumentException']/node()"/></exception>
    /// <exception cref="ArgumentNullException"><inheritdoc cref="ReadOnlyDictionaryToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo}, IEqualityComparer{TKeyTo})" path="/exception[@cref='ArgumentNullException']/node()"/></exception>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector) =>
        ReadOnlyDictionaryToConstantDictionary((ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue>)items, keySelector, valueSelector, null);

    /// <summary>
    /// Converts a non-<see langword="null"/> instance to an object of type <see cref="ConstantDictionary{TKeyTo, TValueTo}"/>.
    /// </summary>
    /// 
    /// <remarks>
    /// The method generates collections with the <see cref="ConstantDictionary{TKey, TValue}.Size"/> property set to the <paramref name="items"/> reference's <see cref="ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}.Size"/> value
    /// and the <see cref="ConstantDictionary{TKey, T}.Comparer"/> property equal to the provided <paramref name="comparer"/> object.
    /// </remarks>
    /// 
    /// <param name="comparer"><inheritdoc cref="ToConstantDictionary{TKey, TValue}(ReadOnly.Dictionary.ReadOnlyDictionary{TKey, TValue}, IEqualityComparer{TKey})" path="/param[@name='comparer']/node()"/></param>
    /// 
    /// <inheritdoc cref="ToConstantDictionary{TKey, TValue, TKeyTo, TValueTo}(ConstantDictionary{TKey, TValue}, Func{KeyValuePair{TKey, TValue}, TKeyTo}, Func{KeyValuePair{TKey, TValue}, TValueTo})"/>
    public static ConstantDictionary<TKeyTo, TValueTo> ToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector, IEqualityComparer<TKeyTo>? comparer) =>
        ReadOnlyDictionaryToConstantDictionary((ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue>)items, keySelector, valueSelector, comparer);

    /// <summary>
    /// This is the shared body for read-only and constant dictionaries that have selectors.
    /// </summary>
    private static ConstantDictionary<TKeyTo, TValueTo> ReadOnlyDictionaryToConstantDictionary<TKey, TValue, TKeyTo, TValueTo>(ReadOnly.Dictionary.ReadOnlyDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector, Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector, IEqualityComparer<TKeyTo>? comparer)
    {
        // ConstantDictionary callers reach this helper without checking initialization themselves.
        // This guard is their only one.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        Guard.ThrowIf.Argument.IsNull(keySelector, nameof(keySelector));
        Guard.ThrowIf.Argument.IsNull(valueSelector, nameof(valueSelector));

        // Capacity is the source pair count. Selectors that merge keys leave unused room.
        var result = ConstantDictionary.CreateBuilder<TKeyTo, TValueTo>(items.Count, comparer);

        // Each pair is passed whole to both selectors, so a key or value can be derived from
        // either part.
        foreach (var item in items)
        {
            result.Add(keySelector(item), valueSelector(item));
        }
        return result.MoveToConstant();
    }
}
