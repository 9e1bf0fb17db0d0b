/*
 * Places items into and removes items from a tree of folder nodes that mirrors a category
 * hierarchy. Insert walks the hierarchy from the root, reuses or creates one folder per category
 * level, then adds the item to the deepest folder. Erase walks the same path, removes the item,
 * then removes emptied folders from the bottom up. Removing an emptied top-level folder from the
 * root happens only when the caller asks for it.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    internal static class CategoryHierarchyTreeOperations
    {
        /// <summary>
        /// If the hierarchy is empty, the loop does not run and the item is added directly to the
        /// root.
        /// </summary>
        public static void Insert
        (
            this FilteringSortedTreeListBoxItem<CategorizedTreeItem> root,
            CategoryHierarchy categoryHierarchy,
            CategorizedTreeItem itemToInsert,
            IConcurrentProjectExplorerHierarchyTreeItemFactory categoryItemFactory
        )
        {
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));
            Guard.ThrowIf.Argument.IsNull(itemToInsert, nameof(itemToInsert));
            Guard.ThrowIf.Argument.IsNull(categoryItemFactory, nameof(categoryItemFactory));

            FilteringTreeViewItemNode<CategorizedTreeItem> categoryItem = root;

            foreach (var category in categoryHierarchy.Hierarchy)

            {
                // Only folder items match, so a non-folder item of the same category is never
                // reused as a parent; if several folders match, the first one is taken.
                var folderItem = categoryItem.Items.FirstOrDefault(item => item.IsFolder && item.Category.Equals(category));

                if (folderItem is null)
                {
                    // New folders get the comparer for the hierarchy's top-level category and the
                    // parent's tree item id. At the root, the as-cast yields null unless the root
                    // itself is a CategorizedTreeItem.
                    folderItem = categoryItemFactory.Create(
                        category, 
                        CategoryHierarchies.GetItemsComparerForFoldersIn(categoryHierarchy.TopLevel()),
                        (categoryItem as CategorizedTreeItem)?.TreeItemId);

                    categoryItem.AddItem(folderItem);
                }

                categoryItem = folderItem;
            }

            categoryItem.AddItem(itemToInsert);
        }

        public static bool Erase
        (
            this FilteringSortedTreeListBoxItem<CategorizedTreeItem> root,
            CategoryHierarchy categoryHierarchy,
            CategorizedTreeItem itemToErase,
            bool removeTopCategoryIfEmpty
        )
        {
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));
            Guard.ThrowIf.Argument.IsNull(itemToErase, nameof(itemToErase));

            FilteringTreeViewItemNode<CategorizedTreeItem> categoryItem = root;
            // Collects the folders along the path; after the walk, the deepest folder is on top of
            // the stack.
            var itemsStack = new Stack<CategorizedTreeItem>();

            foreach (var category in categoryHierarchy.Hierarchy)
            {
                var folderItem = categoryItem.Items.FirstOrDefault(item => item.IsFolder && item.Category.Equals(category));

                if (folderItem is null)
                {
                    // A missing folder means the path does not exist; the method returns before
                    // removing anything.
                    return false;
                }

                itemsStack.Push(folderItem);
                categoryItem = folderItem;
            }

            // The result of Remove is not checked, so true later means only that the folder path
            // existed, not that the item was found there.
            categoryItem.Remove(itemToErase);

            while (itemsStack.Count > 0)
            {
                var node = itemsStack.Pop();

                // Pruning stops at the first folder that still has children, so every folder above
                // it stays.
                if (!node.Items.IsEmpty())
                {
                    break;
                }

                // The next entry on the stack is the popped folder's parent, so the empty folder
                // is detached from it and the loop continues upward.
                if (itemsStack.TryPeek(out var parentNode))
                {
                    parentNode.Remove(node);
                    continue;
                }

                // Reached only for the top-level folder. Example: with hierarchy [A, B], removing
                // B's last item detaches B from A; if A is then empty, it leaves the root only
                // when this flag is true.
                if (removeTopCategoryIfEmpty)
                {
                    root.Remove(node);
                }
            }

            return true;
        }
    }
}
