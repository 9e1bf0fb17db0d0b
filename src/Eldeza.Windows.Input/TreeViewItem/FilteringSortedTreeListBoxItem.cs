/*
 * Tree node whose children are kept in a filtered, sorted storage, ordered by the given comparer
 * or by TreeViewItemComparer. Every child starts visible because no filter is passed. The initial
 * items are added before the Count forwarding is attached, so only later Count changes of the
 * filtered view are re-raised as this node's Count.
 */
namespace Eldeza.Windows.Input.TreeViewItem;

public abstract class FilteringSortedTreeListBoxItem<T> : FilteringTreeViewItemNode<T>
    where T : FilteringTreeViewItemNode
{
    private readonly ObservableFilteredSortedListStorage<T> _items;

    protected FilteringSortedTreeListBoxItem(
        string name, IReadOnlyCollection<T>? items = null, IComparer<T>? itemsComparer = null)
        : base(name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        var itemsComparerT = itemsComparer ?? new TreeViewItemComparer<T>();
        _items = new ObservableFilteredSortedListStorage<T>(comparer: itemsComparerT);
        _items.AddRange(items ?? Array.Empty<T>());
        // The initial children are subscribed to as added ones are, so changes below them reach
        // this node.
        foreach (var item in Items)
        {
            OnChildAdded(item);
        }
        _items.FilteredObservableListView.PropertyChanged += (_, e) =>
        {
            if (nameof(IObservableReadOnlyList<T>.Count)
                    .Equals(e.PropertyName, StringComparison.Ordinal))
            {
                OnPropertyChanged(nameof(ITreeListBoxItem.Count));
            }
        };
    }

    protected override IObservableFilteredListStorage<T> FilteredListStorage => _items;
}
