/*
 * Converts sequences, read-only and constant lists, and read-only and constant sets into
 * ConstantList values, either as-is or by projecting each element through a selector. Every path
 * fills a builder, sized to the source count where one is known, and then hands the filled list
 * over through MoveToConstant. Projected conversion from a plain IEnumerable chooses a path by
 * runtime type: indexable lists go to ListToConstantList, hash sets are enumerated with their
 * Count as capacity, and anything else goes to EnumerableToConstantList. Element-wise sequence
 * comparison and appending a constant list to a List round out the helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// Extension methods for <see cref="ConstantList{T}" />
/// </summary>
public static class ConstantListExtensions
{
    #region Sequence

    #region From IEnumerable

    /// <summary>
    /// Converts given enumerable to a constant list.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> items) => new ConstantList<T>.Builder(items).MoveToConstant();

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this IEnumerable<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // The IReadOnlyList case is tested first, so any source that exposes indexing, such as a
        // List or an array, is read by position instead of through the later cases.
        switch (items)
        {
            case IReadOnlyList<TSource> readOnlyList:
                return ListToConstantList(readOnlyList, elementSelector);
            case HashSet<TSource> hashSet:
            {
                // The builder is presized to the set's Count, so a set of 5 items fills a
                // capacity-5 list with no regrowth.
                var builder = ConstantList.CreateBuilder<TElement>(hashSet.Count);
                foreach (var item in hashSet)
                    builder.Add(elementSelector(item));

                // MoveToConstant hands the builder's list to the result and nulls the builder's
                // reference, so any later call on this builder throws.
                return builder.MoveToConstant();
            }
            case ImmutableHashSet<TSource> immutableHashSet:
            {
                var builder = ConstantList.CreateBuilder<TElement>(immutableHashSet.Count);
                foreach (var item in immutableHashSet)
                    builder.Add(elementSelector(item));

                return builder.MoveToConstant();
            }
            default:
                return EnumerableToConstantList(items, elementSelector);
        }
    }

    private static ConstantList<TElement>
        EnumerableToConstantList<T, TElement>(IEnumerable<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // When the count cannot be had without enumerating, the builder starts at capacity 0 and
        // grows as items are added; either way the sequence is enumerated only once, in the loop
        // below.
        var result = items.TryGetNonEnumeratedCount(out var count)
            ? ConstantList.CreateBuilder<TElement>(count)
            : ConstantList.CreateBuilder<TElement>();

        foreach (var item in items)
            result.Add(elementSelector(item));

        return result.MoveToConstant();
    }

    #endregion

    #region From ReadOnlyList

    /// <summary>
    /// Converts given enumerable to a constant list.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this ReadOnlyList<T> items)
    {
        // A default ReadOnlyList struct has no backing list, so it is rejected before AsReadOnly
        // is used.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        // The Builder constructor copies the items into a new List, so the resulting constant list
        // does not share storage with the source.
        return new ConstantList<T>.Builder(items.AsReadOnly()).MoveToConstant();
    }

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ReadOnlyList<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        return ListToConstantList(items.AsReadOnly(), elementSelector);
    }

    #endregion

    #region From ConstantList

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ConstantList<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        return ListToConstantList(items.AsReadOnly(), elementSelector);
    }

    #endregion

    /// <summary>
    /// Shared by the IReadOnlyList, ReadOnlyList and ConstantList projections; the output keeps the
    /// input's index order, and its capacity equals the input's Count.
    /// </summary>
    private static ConstantList<TElement>
        ListToConstantList<T, TElement>(IReadOnlyList<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        var result = ConstantList.CreateBuilder<TElement>(items.Count);

        // Elements are read by index, so selector calls happen in order from 0 to Count - 1, one
        // call per element.
        for (var i = 0; i < items.Count; i++)
            result.Add(elementSelector(items[i]));

        return result.MoveToConstant();
    }

    #region From ReadOnlySet

    /// <summary>
    /// Converts given enumerable to a constant list.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this ReadOnlySet<T> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        return new ConstantList<T>.Builder(items.AsReadOnly()).MoveToConstant();
    }

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ReadOnlySet<TSource> items, Func<TSource, TElement> elementSelector)
        => ReadOnlySetToConstantList(items, elementSelector);

    #endregion

    #region From ConstantSet
    /// <summary>
    /// Converts given enumerable to a constant list.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this ConstantSet<T> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        return new ConstantList<T>.Builder(items.AsReadOnly()).MoveToConstant();
    }

    /// <inheritdoc cref="Enumerable.Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ConstantSet<TSource> items, Func<TSource, TElement> elementSelector)
        => ReadOnlySetToConstantList(items, elementSelector);
    #endregion

    /// <summary>
    /// The public set overloads forward straight here, so this method performs their struct and
    /// selector checks.
    /// </summary>
    private static ConstantList<TElement>
        ReadOnlySetToConstantList<T, TElement>(ReadOnlySet<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        // Capacity matches the set's Count; the element order of the result is whatever order the
        // set enumerates in.
        var result = ConstantList.CreateBuilder<TElement>(items.Count);

        foreach (var item in items)
            result.Add(elementSelector(item));

        return result.MoveToConstant();
    }

    #endregion

    #region SequenceContainsSameElements

    /// <summary> Checks if the two lists contain equals elements in the same order. </summary>
    /// <param name="constantList">List</param>
    /// <param name="readOnlyListToCompare">List to compare with</param>
    /// <param name="comparer">Optional element comparer</param>
    public static bool
        SequenceContainsSameElements<T>(this ConstantList<T> constantList, ReadOnlyList<T> readOnlyListToCompare, IEqualityComparer<T>? comparer = default)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(constantList.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(readOnlyListToCompare.IsValid);

        // Forwards to the IEnumerable overload below, passing the other list's IReadOnlyList view.
        return constantList.SequenceContainsSameElements(readOnlyListToCompare.AsReadOnly(), comparer);
    }

    /// <inheritdoc cref="SequenceContainsSameElements{T}(ConstantList{T}, ReadOnlyList{T}, IEqualityComparer{T}?)"/>
    public static bool
        SequenceContainsSameElements<T>(this ConstantList<T> list, ConstantList<T> listToCompare, IEqualityComparer<T>? comparer = default)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid);

        return list.SequenceContainsSameElements(listToCompare.AsReadOnly(), comparer);
    }

    /// <inheritdoc cref="SequenceContainsSameElements{T}(ConstantList{T}, ReadOnlyList{T}, IEqualityComparer{T}?)"/>
    public static bool
        SequenceContainsSameElements<T>(this ConstantList<T> list, IEnumerable<T> sequenceToCompare, IEqualityComparer<T>? comparer = default)
    {
        // The sequence is checked for null before the list's validity, so a null sequence is
        // reported first when both are wrong.
        Guard.ThrowIf.Argument.IsNull(sequenceToCompare);
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid);

        // The comparison itself runs on the list's IReadOnlyList view, with the optional comparer
        // passed along unchanged.
        return list.AsReadOnly().SequenceContainsSameElements(sequenceToCompare, comparer);
    }

    #endregion

    /// <inheritdoc cref="List{T}.AddRange"/>
    public static void AddRange<T>(this List<T> list, ConstantList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(list);
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);

        // The constant list's underlying list is passed as an IReadOnlyList, and its elements are
        // appended to the end of the list in their existing order.
        list.AddRange(items.AsReadOnly());
    }
}
