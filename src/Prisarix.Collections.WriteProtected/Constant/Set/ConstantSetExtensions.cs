using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Prisarix.Collections.WriteProtected.Constant.Set;

/// <summary>
/// Extensions for read-only sets.
/// </summary>
public static class ConstantSetExtensions
{
    /// <summary>
    /// Creates a new read-only set builder by copying the items of the specified collection.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copied to the builder.</param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this IEnumerable<T> items) => items.ToConstantSet((T e) => e);

    /// <summary>Copies the items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or enumerable whose items will be copied to the builder.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="T" />.
    /// </param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this IEnumerable<T> items, IEqualityComparer<T>? comparer) => items.ToConstantSet((T e) => e, comparer);

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this IEnumerable<TSource> items, Func<TSource, TElement> elementSelector)
    {
        // These checks run before the forward so a null argument is reported from this public
        // entry point.
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));
        // A null comparer means the default comparer for TElement is used.
        return items.ToConstantSet(elementSelector, null);
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="TElement" />.
    /// </param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this IEnumerable<TSource> items, Func<TSource, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));

        // The switch picks a copy path by runtime type. Lists go first so they are walked by
        // index, and the known hash sets supply an exact Count up front. Any other sequence falls
        // to EnumerableToConstantSet, which enumerates it once.
        switch (items)
        {
            // IReadOnlyList is tested before the hash set cases. A type that is both a list and
            // one of those sets takes the indexed path.
            case IReadOnlyList<TSource> list:
                return ListToConstantSet(list, elementSelector, comparer);

            // Only the concrete HashSet type matches here. Other ISet implementations fall through
            // to the default path.
            case HashSet<TSource> knownHashSet:
                {
                    // The capacity equals the source count, which is an upper bound. Selected
                    // elements that compare equal under the comparer merge, so the final Count can
                    // be lower, and zero on empty input.
                    var builder = ConstantSet.CreateBuilder(knownHashSet.Count, comparer);
                    foreach (var item in knownHashSet)
                    {
                        builder.Add(elementSelector(item));
                    }
                    // Trimming follows the adds because only then is it known how many duplicates
                    // collapsed.
                    builder.TrimExcessIfNeeded();
                    return builder.MoveToConstant();
                }
            case ImmutableHashSet<TSource> knownImmutableHashSet:
                {
                    // This matches the HashSet branch. The Count of an ImmutableHashSet is known
                    // without enumerating it.
                    var builder = ConstantSet.CreateBuilder(knownImmutableHashSet.Count, comparer);
                    foreach (var item in knownImmutableHashSet)
                    {
                        builder.Add(elementSelector(item));
                    }
                    builder.TrimExcessIfNeeded();
                    return builder.MoveToConstant();
                }
            default:
                return EnumerableToConstantSet(items, elementSelector, comparer);

        }
    }

    /// <summary>
    /// The null checks repeat those of the public callers, so this helper stays correct if it is
    /// called from somewhere else.
    /// </summary>
    private static ConstantSet<TElement> EnumerableToConstantSet<T, TElement>(IEnumerable<T> items, Func<T, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));

        // TryGetNonEnumeratedCount reports a count only when it can do so without enumerating. A
        // lazy sequence therefore gets a builder with default capacity, so the source is
        // enumerated once, not twice.
        var builder = items.TryGetNonEnumeratedCount(out var count) switch
        {
            true => ConstantSet.CreateBuilder(count, comparer),
            _ => ConstantSet.CreateBuilder(comparer),
        };
        // This is the single pass over the source. The selector runs once per item, in enumeration
        // order.
        foreach (var item in items)
        {
            builder.Add(elementSelector(item));
        }
        // The presized capacity may exceed the number of distinct elements, and a default-capacity
        // builder may have grown past it.
        builder.TrimExcessIfNeeded();
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Creates a new read-only set builder by copying the items of the specified collection.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copied to the builder.</param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ReadOnlyList<T> items)
    {
        // ReadOnlyList is a struct, so it cannot be null. A default instance is rejected through
        // IsValid before AsReadOnly is called.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), (T e) => e, null);
    }

    /// <summary>Copies the items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or enumerable whose items will be copied to the builder.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="T" />.
    /// </param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ReadOnlyList<T> items, IEqualityComparer<T>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), (T e) => e, comparer);
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copies.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<T, TElement>(this ReadOnlyList<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), elementSelector, null);
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copies.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="TElement" />.
    /// </param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<T, TElement>(this ReadOnlyList<T> items, Func<T, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), elementSelector, comparer);
    }

    /// <summary>
    /// Creates a new read-only set builder by copying the items of the specified collection.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copied to the builder.</param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ConstantList<T> items)
    {
        // A default ConstantList struct is rejected here, just as for ReadOnlyList.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), (T e) => e, null);
    }

    /// <summary>Copies the items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or enumerable whose items will be copied to the builder.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="T" />.
    /// </param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ConstantList<T> items, IEqualityComparer<T>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), (T e) => e, comparer);
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copies.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<T, TElement>(this ConstantList<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), elementSelector, null);
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copies.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="TElement" />.
    /// </param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<T, TElement>(this ConstantList<T> items, Func<T, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        return ListToConstantSet(items.AsReadOnly(), elementSelector, comparer);
    }

    /// <summary>
    /// This is the common path for every list-shaped source. The builder is presized to
    /// items.Count. Duplicates produced by the selector are merged by the builder, so for example
    /// the list 1, 2, 1 gives a set of 2 items.
    /// </summary>
    private static ConstantSet<TElement> ListToConstantSet<T, TElement>(IReadOnlyList<T> items, Func<T, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));

        var builder = ConstantSet.CreateBuilder(items.Count, comparer);
        // Indexed access avoids allocating an enumerator. Count is read on each pass, so the loop
        // assumes the list does not change during the copy.
        for (int i = 0; i < items.Count; i++)
        {
            builder.Add(elementSelector(items[i]));
        }
        builder.TrimExcessIfNeeded();
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Creates a new read-only set builder by copying the items of the specified collection.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or collection whose items will be copied to the builder.</param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ReadOnlySet<T> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        // Without a selector, the source set's items go straight into the Builder constructor
        // instead of being added one by one. No comparer is passed here, so the builder's default
        // choice applies.
        return new ConstantSet<T>.Builder(items.AsReadOnly()).MoveToConstant();
    }

    /// <summary>Copies the items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="items">The set or enumerable whose items will be copied to the builder.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="T" />.
    /// </param>
    /// <returns>A <see cref="ConstantSet.Builder" /> containing a copy of the items in the specified collection.</returns>
    public static ConstantSet<T> ToConstantSet<T>(this ReadOnlySet<T> items, IEqualityComparer<T>? comparer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        // The comparer passed here governs the new set. Items that were distinct under the
        // source's rule can collapse into one entry under this comparer.
        return new ConstantSet<T>.Builder(items.AsReadOnly(), comparer).MoveToConstant();
    }

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this ReadOnlySet<TSource> items, Func<TSource, TElement> elementSelector)
        => ReadOnlySetToConstantSet(items, elementSelector, null);

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="TElement" />.
    /// </param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this ReadOnlySet<TSource> items, Func<TSource, TElement> elementSelector, IEqualityComparer<TElement> comparer)
        => ReadOnlySetToConstantSet(items, elementSelector, comparer);

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this ConstantSet<TSource> items, Func<TSource, TElement> elementSelector)
        => ReadOnlySetToConstantSet((ReadOnlySet<TSource>)items, elementSelector, null);

    /// <summary>Copies specific items in the specified collection to a new read-only set builder.</summary>
    /// <typeparam name="TSource">The type of item in the source collection.</typeparam>
    /// <typeparam name="TElement">The type of the item in the target builder.</typeparam>
    /// <param name="items">The set or collection whose items will be coppied.</param>
    /// <param name="elementSelector">A delegate that selects the required items in the collection.</param>
    /// <param name="comparer">
    /// The value comparer to use for the set, or <see langword="null" /> to use the default value comparer for type
    /// <typeparamref name="TElement" />.
    /// </param>
    /// <returns>A new builder containing the specific items of the source collection.</returns>
    public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(this ConstantSet<TSource> items, Func<TSource, TElement> elementSelector, IEqualityComparer<TElement> comparer)
        => ReadOnlySetToConstantSet((ReadOnlySet<TSource>)items, elementSelector, comparer);

    /// <summary>
    /// Shared by the ReadOnlySet and ConstantSet selector overloads. The source's Count sizes the
    /// builder, but distinct sources can select equal elements, so the result may hold fewer items
    /// than Count. TrimExcessIfNeeded then reclaims the unused capacity.
    /// </summary>
    private static ConstantSet<TElement> ReadOnlySetToConstantSet<TElement, TSource>(ReadOnlySet<TSource> items, Func<TSource, TElement> elementSelector, IEqualityComparer<TElement>? comparer)
    {
        // Casting a ConstantSet to ReadOnlySet keeps this check valid for both callers.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        var builder = ConstantSet.CreateBuilder(items.Count, comparer);
        foreach (var item in items)
        {
            builder.Add(elementSelector(item));
        }
        builder.TrimExcessIfNeeded();
        return builder.MoveToConstant();
    }

    /// <summary>Adds a range of items to the end.</summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The source collection.</param>
    /// <param name="items">The items to add.</param>
    public static void UnionWith<T>(this HashSet<T> collection, ConstantSet<T> items)
    {
        // The target must be a non-null HashSet and the source a valid, initialized ConstantSet.
        Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

        // Each item goes through HashSet.Add, so items the target's own comparer treats as equal
        // are skipped. Despite the summary text, a set keeps no order, so "to the end" does not
        // apply.
        foreach (var item in items)
        {
            collection.Add(item);
        }
    }
}
