/*
 * Tree navigation helpers for template configuration items: a pre-order walk down through children
 * and a walk up through parents to the nearest item of a requested type.
 */
using System;
using System.Collections.Generic;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TemplateConfigurationTreeView;

public static class TemplateConfigurationTreeItemExtensions
{
    /// <summary>
    /// Visits root and every descendant, calling handler only on nodes of type TTreeItem, while
    /// nodes of other types are still descended into. Each node is handled after its children are
    /// pushed but before any is popped, so a parent always precedes its descendants. Children are
    /// popped in reverse: for root with children A then B, the order is root, B's subtree, then
    /// A's.
    /// </summary>
    public static void TraverseInnerTreeItemsPreOrdering<TTreeItem>(this ITemplateConfigurationTreeViewItem root,
        Action<TTreeItem> handler)
        where TTreeItem : ITemplateConfigurationTreeViewItem
    {
        Guard.ThrowIf.Argument.IsNull(handler);
        Guard.ThrowIf.Argument.IsNull(root);

        var stack = new Stack<IFilteringTreeViewItemNode<FilteringTreeViewItemNode>>();
        stack.Push(root);

        while (stack.TryPop(out var current))
        {
            // The children are copied to a read-only list before pushing.
            foreach (FilteringTreeViewItemNode child in current.Children.ToReadOnly())
            {
                stack.Push(child);
            }

            if (current is TTreeItem typedItem)
            {
                handler(typedItem);
            }
        }
    }

    /// <summary>
    /// Returns target itself when it already is a TTreeItem. Otherwise it climbs through
    /// TryGetParent until a match is found or an item has no parent, and throws ArgumentException
    /// if the top is reached without a match.
    /// </summary>
    public static TTreeItem GetSelfOrClosestParentOrThrow<TTreeItem>(this ITemplateConfigurationTreeViewItem target)
        where TTreeItem : class, ITemplateConfigurationTreeViewItem
    {
        Guard.ThrowIf.Argument.IsNull(target);

        var item = target;

        while ((item is TTreeItem) is false && item.TryGetParent(out ITemplateConfigurationTreeViewItem parent))
        {
            item = parent;
        }

        if (item is not TTreeItem result)
        {
            throw new ArgumentException("Provided tree item has no parent of specified type");
        }

        return result;
    }
}
