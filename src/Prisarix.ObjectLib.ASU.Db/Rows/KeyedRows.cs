using System.Collections.Immutable;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.Rows;

/// <summary>
/// Utility class for rows implementing <see cref="IKeyedRow{TKey}"/>.
/// </summary>
public static class KeyedRows
{
    /// <summary>
    /// Retrieves a collection of keys identifying rows whose <see cref="ItemViewModel.IsExpanded"/> differs from their default expansion state.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <param name="rows">View models of rows to examine.</param>
    /// <returns>An <see cref="ImmutableHashSet{TKey}"/> containing keys of rows whose expansion state differs from the default one.</returns>
    public static ImmutableHashSet<TKey> Toggled<TKey>(IEnumerable<ItemViewModel> rows)
            where TKey : struct, IEquatable<TKey>
    {
        // A null argument throws before the builder is made; an empty sequence yields an empty
        // set.
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
        var builder = ImmutableHashSet.CreateBuilder<TKey>();
        // AllOf visits every level, parents before children, so keys of collapsed subtrees are
        // recorded too.
        foreach (var row in AllOf(rows))
        {
            // Only rows that differ from their default are stored, so a set saved before rows
            // change still restores defaults for rows it never saw.
            if (row.Item is IKeyedRow<TKey> keyed && row.IsExpanded != keyed.ExpandedByDefault)
                builder.Add(keyed.Key);
        }
        // Duplicate keys collapse into one entry because the result is a set.
        return builder.ToImmutable();
    }

    /// <summary>
    /// Sets <see cref="ItemViewModel.IsExpanded"/> property of each row to its default state, inverted for rows with specified <paramref name="toggled"/> keys.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <param name="rows">View models of rows to examine.</param>
    /// <param name="toggled">Keys of rows with toggled expansion state. Usually obtained by calling <see cref="Toggled{TKey}(IEnumerable{ItemViewModel})"/> at some early point.</param>
    public static void Expand<TKey>(IEnumerable<ItemViewModel> rows, ImmutableHashSet<TKey> toggled)
            where TKey : struct, IEquatable<TKey>
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
        Guard.ThrowIf.Argument.IsNull(toggled, nameof(toggled));
        // Children are expanded before their parents.
        foreach (var row in ChildrenFirst(rows))
        {
            // Rows whose item has no key of type TKey keep their current state.
            if (row.Item is IKeyedRow<TKey> keyed)
                row.IsExpanded = keyed.ExpandedByDefault ^ toggled.Contains(keyed.Key);
        }
    }

    /// <summary>
    /// Retrieves a <see cref="IItem"/> with specified key from nested collection.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <param name="rows">Rows to searh in.</param>
    /// <param name="key">Key of the row.</param>
    /// <returns>Found row or <code>null</code> if none found.</returns>
    public static IItem Find<TKey>(IEnumerable<IItem> rows, TKey key)
            where TKey : struct, IEquatable<TKey>
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
        foreach (var row in rows)
        {
            // A matching row is returned before its own children are searched, so an outer row
            // wins over a nested one with the same key.
            if(row is IKeyedRow<TKey> && ((IKeyedRow<TKey>)row).Key.Equals(key))
                return row;
            // The search is depth-first and stops at the first match in sequence order.
            if(row is IItemComposite asIC)
            {
                var found = Find(asIC.Children, key);
                if (found != null)
                    return found;
            }
        }
        // Reached when nothing matched, including for an empty sequence.
        return null;
    }
    private static IEnumerable<ItemViewModel> AllOf(IEnumerable<ItemViewModel> rows)
    {
        foreach(var row in rows)
        {
            yield return row;
            // Recursion follows the view model tree, so the depth is limited by the call stack.
            foreach(var child in AllOf(row.Children))
                yield return child;
        }
    }
    private static IEnumerable<ItemViewModel> ChildrenFirst(IEnumerable<ItemViewModel> rows)
    {
        foreach(var row in rows)
        {
            // Each row is yielded only after its whole subtree.
            foreach(var child in ChildrenFirst(row.Children))
                yield return child;
            yield return row;
        }
    }
}
