/*
 * Groups PropertyTreeItem children under a named node, and the name must not be null.
 */
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    public sealed class PropertyGroupTreeItem : FilteringTreeListBoxItem<PropertyTreeItem> {
        public PropertyGroupTreeItem(string name) : base(name) {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        }
    }
}
