namespace Eldeza.WPF.Controls.MultiSelectTreeView;

using System.Collections.Generic;
using System.Windows.Controls;
using Eldeza.Windows.Input.Extensions;

public sealed partial class MultiSelectTreeView
{
    /// <summary>
    /// Follows a path of child indices from the root, expanding each item on the way so that its children get
    /// containers; a virtualizing panel is first scrolled to the index. Null when an index is out of range or no
    /// container is made.
    /// </summary>
    private static MultiSelectTreeViewItem? GetTreeViewItemByIndex(ItemsControl root, IReadOnlyList<int> indicesPath)
    {
        ItemsControl itemsControl = root;
        MultiSelectTreeViewItem? container = null;
        foreach (var index in indicesPath)
        {
            if (index < 0 || index >= itemsControl.Items.Count)
            {
                return null;
            }

            if (itemsControl is TreeViewItem parent)
            {
                parent.IsExpanded = true;
            }

            itemsControl.ApplyTemplate();
            itemsControl.UpdateLayout();
            container = itemsControl.ItemContainerGenerator.ContainerFromIndex(index) as MultiSelectTreeViewItem;
            if (container == null && itemsControl.TryGetChildOfType(out VirtualizingStackPanel? panel))
            {
                panel.BringIndexIntoViewPublic(index);
                container = itemsControl.ItemContainerGenerator.ContainerFromIndex(index) as MultiSelectTreeViewItem;
            }

            if (container == null)
            {
                return null;
            }

            itemsControl = container;
        }

        return container;
    }
}
