/*
 * Carries a TreeStructureChanged notification: the node whose children changed and the children
 * removed from it. The removed list is empty when children were only added.
 */
using System;
using System.Collections.Generic;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public sealed class TreeStructureChangedEventArgs : EventArgs
    {
        public TreeStructureChangedEventArgs(
            FilteringTreeViewItemNode changedParent,
            IReadOnlyCollection<FilteringTreeViewItemNode> removedChildren)
        {
            Guard.ThrowIf.Argument.IsNull(changedParent, nameof(changedParent));
            Guard.ThrowIf.Argument.IsNull(removedChildren, nameof(removedChildren));

            ChangedParent = changedParent;
            RemovedChildren = removedChildren;
        }

        /// <summary>
        /// When the event is passed up to ancestors, this still names the node where the change
        /// happened, not the sender.
        /// </summary>
        public FilteringTreeViewItemNode ChangedParent { get; }
        public IReadOnlyCollection<FilteringTreeViewItemNode> RemovedChildren { get; }
    }
}
