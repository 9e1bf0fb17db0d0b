/*
 * Scrolls a tree to an ITreeListBoxItem. It does so directly when a realized container already
 * holds that instance, and otherwise through an index path that FindIndicesPath builds over the
 * tree's top-level items.
 */
namespace Eldeza.WPF.Controls.MultiSelectTreeView;

using System.Collections;
using System.Collections.Generic;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;

public static class MultiSelectTreeViewExtensions
{
    public static void BringIntoView(this MultiSelectTreeView tree, ITreeListBoxItem item)
    {
        ThrowIf.Argument.IsNull(tree, nameof(tree));
        ThrowIf.Argument.IsNull(item, nameof(item));

        if (tree.ContainerExist(item))
        {
            tree.BringIntoViewIfContainerExist(item);
            return;
        }

        var indices = GetMultiSelectTreeViewItems(tree).FindIndicesPath(item);
        tree.BringIntoView(indices);
    }

    /// <summary>
    /// Keeps only the top-level items that implement ITreeListBoxItem, so the path indices count
    /// those items alone.
    /// </summary>
    private static IReadOnlyList<ITreeListBoxItem> GetMultiSelectTreeViewItems(MultiSelectTreeView tree)
    {
        var result = new List<ITreeListBoxItem>();
        foreach (var item in ((IEnumerable)tree.Items))
        {
            if (item is ITreeListBoxItem treeListBoxItem)
            {
                result.Add(treeListBoxItem);
            }
        }

        return result;
    }
}
