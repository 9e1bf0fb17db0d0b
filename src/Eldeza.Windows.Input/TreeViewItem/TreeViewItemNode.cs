/*
 * Base for tree nodes that have children shown in a list box. Collapsing a node also collapses its
 * represented children.
 */
using System.Collections.Generic;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public abstract class TreeViewItemNode : TreeViewItem, ITreeListBoxItem
    {
        protected TreeViewItemNode(string name) : base(name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        }

        public abstract IReadOnlyList<ITreeListBoxItem> RepresentedChildrenItems { get; }

        public abstract void SetInnerItemsAsVisible();

        protected override void OnAfterIsExpandedChanged()
        {
            if (IsExpanded)
            {
                return;
            }

            // Only the represented children are collapsed. In the filtering subclass this is the
            // filtered view, so children hidden by the filter keep their IsExpanded state.
            foreach (var childrenItem in RepresentedChildrenItems)
            {
                childrenItem.IsExpanded = false;
            }
        }
    }
}
