/*
 * Helpers that walk template configuration tree items by child type. SingleChild and
 * ForeachFirstGenerationChild look only at direct children. TraverseInnerTreeItemsPostOrdering
 * walks the whole subtree with an explicit stack instead of recursion and hands each node of the
 * requested type to a handler after all of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal static class TableViewTreeItemExtensions
    {
        public static TTreeItem SingleChild<TTreeItem>(this ITemplateConfigurationTreeViewItem targetTreeItem)
            where TTreeItem : ITemplateConfigurationTreeViewItem
        {
            Guard.ThrowIf.Argument.IsNull(targetTreeItem, nameof(targetTreeItem));

            // Throws InvalidOperationException when there is no child of that type or more than
            // one.
            return targetTreeItem.Children.OfType<TTreeItem>().Single();
        }

        /// <summary>
        /// Runs the action on each direct child of type TTreeItem, in the children's order.
        /// </summary>
        public static void ForeachFirstGenerationChild<TTreeItem>(this ITemplateConfigurationTreeViewItem targetTreeItem, Action<TTreeItem> action)
            where TTreeItem : ITemplateConfigurationTreeViewItem
        {
            Guard.ThrowIf.Argument.IsNull(targetTreeItem, nameof(targetTreeItem));
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            // Only direct children are visited, and an exception from the action ends the loop.
            foreach (var child in targetTreeItem.Children.OfType<TTreeItem>())
            {
                action(child);
            }
        }

        /// <summary>
        /// Выполняет обход внутренних элементов дерева в режиме postordering.
        /// </summary>
        public static void TraverseInnerTreeItemsPostOrdering<TTreeItem>(
            this ITemplateConfigurationTreeViewItem root,
            Action<TTreeItem> handler)
            where TTreeItem : ITemplateConfigurationTreeViewItem
        {
            Guard.ThrowIf.Argument.IsNull(handler, nameof(handler));
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));

            // A node of the wanted type is added on its first visit and handled on its second,
            // which comes once everything pushed above it has been popped.
            var visitedTreeItems = new HashSet<TTreeItem>();
            var stack = new Stack<IFilteringTreeViewItemNode<FilteringTreeViewItemNode>>();
            // The root must implement this node interface, or the cast throws
            // InvalidCastException.
            stack.Push((IFilteringTreeViewItemNode<FilteringTreeViewItemNode>)root);

            while (stack.TryPeek(out var currentTreeItemNode))
            {
                if (currentTreeItemNode is TTreeItem currentNode)
                {
                    // Add returns false only when the node was seen before, meaning all its
                    // children are finished, so the handler runs and the node is popped.
                    if (!visitedTreeItems.Add(currentNode))
                    {
                        handler(currentNode);

                        stack.Pop();
                        continue;
                    }
                }
                else
                {
                    // Nodes of other types are popped at once and never handled, but their
                    // children are still pushed, so matches below them are reached.
                    stack.Pop();
                }

                // Children are pushed in order, so the last child is handled first. For a root R
                // with leaves A and B, all of the wanted type, the handler sees B, then A, then R.
                foreach (IFilteringTreeViewItemNode<FilteringTreeViewItemNode> child in currentTreeItemNode.Children.ToReadOnly())
                {
                    stack.Push(child);
                }
            }
        }
    }
}
