/*
 * Keeps a node's typed children in a storage object that the subclass supplies, and shows them two
 * ways: the unfiltered view through Children and Items, and the filtered view through
 * VisibleChildren and RepresentedChildrenItems. Each change method first updates the storage and
 * then raises TreeStructureChanged. It also subscribes to the events of children that are added
 * and unsubscribes from children that are removed. Events from a child are passed on with this
 * node as sender but with the child's own arguments, so a change deep in the tree reaches every
 * ancestor and still names the node that actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public abstract class FilteringTreeViewItemNode<T> : FilteringTreeViewItemNode
        where T : FilteringTreeViewItemNode
    {
        protected abstract IObservableFilteredListStorage<T> FilteredListStorage { get; }

        protected FilteringTreeViewItemNode(string name)
            : base(name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        }

        public override IReadOnlyList<ITreeListBoxItem> RepresentedChildrenItems => FilteredListStorage.FilteredObservableListView;

        public override IReadOnlyList<FilteringTreeViewItemNode> VisibleChildren => FilteredListStorage.FilteredObservableListView;

        public override IReadOnlyList<FilteringTreeViewItemNode> Children => FilteredListStorage.NotFilteredListView;

        public IReadOnlyList<T> Items => FilteredListStorage.NotFilteredListView;

        public sealed override event EventHandler<TreeStructureChangedEventArgs>? TreeStructureChanged;

        /// <summary>
        /// The children are copied with ToArray before the storage is cleared, so the event can
        /// still list them and unsubscribe from them.
        /// </summary>
        public void Clear()
        {
            OnChildrenRemoved(FilteredListStorage.NotFilteredListView.ToArray());
            FilteredListStorage.Clear();
        }

        public void AddItem(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // A child is subscribed only after it has been stored, so its later events always
            // refer to a child this node holds.
            FilteredListStorage.Add(item);
            OnChildAdded(item);
        }

        public void UpdateItems(ReadOnlyList<T> itemsToAdd, ReadOnlySet<T> itemsToRemove)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(itemsToAdd.IsValid, nameof(itemsToAdd));
            Guard.ThrowIf.Argument.IsStructNotInitialized(itemsToRemove.IsValid, nameof(itemsToRemove));

            FilteredListStorage.UpdateItems(itemsToAdd, itemsToRemove);
            // Added children are not reported as such; the event lists only the removed ones.
            OnChildrenUpdate(itemsToAdd, itemsToRemove);
        }

        public void AddRange(ReadOnlyList<T> items)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

            FilteredListStorage.AddRange(items.AsReadOnly());
            OnChildrenAdded(items);
        }

        public bool Remove(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            var removed = FilteredListStorage.Remove(item);
            // If the item was not a child, no event is raised and no handler is detached.
            if (removed)
            {
                OnChildRemoved(item);
            }

            return removed;
        }

        public void RemoveAt(int index)
        {
            // The bounds passed are 0 and the last valid index, Count - 1, of the unfiltered list.
            Guard.ThrowIf.Argument.OutOfRange(index, 0, FilteredListStorage.NotFilteredListView.Count - 1, nameof(index));

            var removedItem = FilteredListStorage.RemoveAt(index);
            OnChildRemoved(removedItem);
        }

        public override void SetInnerItemsAsVisible()
        {
            // Installs a filter rather than changing children directly: children that report
            // IsVisible false are hidden, and each other child gets the same filter set on its own
            // children when the predicate runs on it, so the filter spreads through the subtree.
            FilteredListStorage.Filter = treeViewItem =>
            {
                if (treeViewItem is IVisibilityProvider visibilityProvider &&
                    visibilityProvider.IsVisible == false)
                {
                    return false;
                }

                treeViewItem.SetInnerItemsAsVisible();
                return true;
            };
        }

        public override void FilterChildren(Predicate<FilteringTreeViewItemNode> filterAction)
        {
            Guard.ThrowIf.Argument.IsNull(filterAction, nameof(filterAction));

            // Replacing the filter raises no TreeStructureChanged; only child additions and
            // removals do.
            FilteredListStorage.Filter = filterAction;
        }

        /// <summary>
        /// Re-runs the filter that is already set, for example after a child's visibility has
        /// changed.
        /// </summary>
        public void ApplyCurrentFilterToChildren()
        {
            FilteredListStorage.ApplyFilter();
        }

        /// <summary>
        /// The event is raised before the handler is attached, so this node does not receive its
        /// own notification back through the child.
        /// </summary>
        protected void OnChildAdded(FilteringTreeViewItemNode child)
        {
            Guard.ThrowIf.Argument.IsNull(child, nameof(child));

            TreeStructureChanged?.Invoke(this, new TreeStructureChangedEventArgs(this, Array.Empty<FilteringTreeViewItemNode>()));
            child.TreeStructureChanged += OnItemCountChanged;
        }

        private void OnChildrenUpdate(ReadOnlyList<T> childrenToAdd, ReadOnlySet<T> childrenToRemove)
        {
            foreach (var child in childrenToRemove)
            {
                child.TreeStructureChanged -= OnItemCountChanged;
            }

            foreach (var child in childrenToAdd)
            {
                child.TreeStructureChanged += OnItemCountChanged;
            }

            // When nothing is removed, a shared empty array is used; otherwise the set is copied
            // into an array for the event.
            var removedChildren = childrenToRemove.Count == 0 ? Array.Empty<FilteringTreeViewItemNode>() : childrenToRemove.AsReadOnly().ToArray();
            TreeStructureChanged?.Invoke(this, new TreeStructureChangedEventArgs(this, removedChildren));
        }

        private void OnChildRemoved(FilteringTreeViewItemNode child)
        {
            // The event is raised while the child is still subscribed, then the handler is
            // detached.
            TreeStructureChanged?.Invoke(this, new TreeStructureChangedEventArgs(this, new[] { child }));
            child.TreeStructureChanged -= OnItemCountChanged;
        }

        private void OnChildrenAdded(ReadOnlyList<T> children)
        {
            foreach (var child in children)
            {
                child.TreeStructureChanged += OnItemCountChanged;
            }
            TreeStructureChanged?.Invoke(this, new TreeStructureChangedEventArgs(this, Array.Empty<FilteringTreeViewItemNode>()));
        }

        private void OnChildrenRemoved(IReadOnlyCollection<FilteringTreeViewItemNode> children)
        {
            foreach (var child in children)
            {
                child.TreeStructureChanged -= OnItemCountChanged;
            }
            TreeStructureChanged?.Invoke(this, new TreeStructureChangedEventArgs(this, children));
        }

        /// <summary>
        /// Passes the child's arguments on unchanged, so ChangedParent still names the node where
        /// the change happened.
        /// </summary>
        private void OnItemCountChanged(object? sender, TreeStructureChangedEventArgs eventArgs)
        {
            TreeStructureChanged?.Invoke(this, eventArgs);
        }
    }
}
