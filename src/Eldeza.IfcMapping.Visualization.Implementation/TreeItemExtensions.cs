/*
 * Finds a child's position in its parent's Children by reference, for callers that need an index.
 */
using Prisarix.Common.Guard;
using System;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation;

internal static class TreeItemExtensions
{
    public static int FindChildIndexOrThrow<TParent, TChild>(this TParent parent, TChild child)
        where TParent : FilteringTreeListBoxItem<TChild>
        where TChild : FilteringTreeViewItemNode
    {
        Guard.ThrowIf.Argument.IsNull(child);
        Guard.ThrowIf.Argument.IsNull(parent);

        // Reference comparison, so an equal but distinct object is not found; with children a, b,
        // c and child b the result is 1.
        for (var i = 0; i < parent.Children.Count; i++)
        {
            if (ReferenceEquals(parent.Children[i], child))
                return i;
        }

        throw new InvalidOperationException("Cannot find the index of a child that is not contained in the parent.");
    }
}
