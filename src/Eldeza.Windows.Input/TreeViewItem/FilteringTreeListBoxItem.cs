/*
 * Tree node whose children keep insertion order in a filtered storage and can be moved or inserted
 * at a chosen position. Count changes and collection changes of the filtered view are re-raised
 * from this node, the latter with the node as sender, so bindings can observe the node directly.
 * Each insertion calls OnChildAdded after the storage has taken the item.
 */
using System.Collections.Specialized;

namespace Eldeza.Windows.Input.TreeViewItem;

public abstract class FilteringTreeListBoxItem<T>
    : FilteringTreeViewItemNode<T>, INotifyCollectionChanged where T : FilteringTreeViewItemNode
{
    private readonly ObservableFilteredListStorage<T> _items;

    protected FilteringTreeListBoxItem(string name)
        : base(name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        _items = new ObservableFilteredListStorage<T>();
        _items.FilteredObservableListView.PropertyChanged += (_, e) =>
        {
            if (nameof(IObservableReadOnlyList<T>.Count)
                    .Equals(e.PropertyName, StringComparison.Ordinal))
            {
                OnPropertyChanged(nameof(ITreeListBoxItem.Count));
            }
        };

        _items.FilteredObservableListView.CollectionChanged += (_, e) =>
        {
            CollectionChanged?.Invoke(this, e);
        };
    }

    protected override IObservableFilteredListStorage<T> FilteredListStorage => _items;

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public void MoveUp(T item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _items.MoveUp(item);
    }

    public void MoveDown(T item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _items.MoveDown(item);
    }

    public void MoveTo(T item, int newIndex)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _items.MoveTo(item, newIndex);
    }

    public void Insert(int index, T item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // index counts all children, hidden ones included, and may equal that count to append at
        // the end.
        Guard.ThrowIf.Argument.OutOfRange(index, 0, _items.NotFilteredListView.Count);
        _items.Insert(index, item);
        OnChildAdded(item);
    }

    public void InsertAfter(T referenceItem, T newItem)
    {
        Guard.ThrowIf.Argument.IsNull(newItem);
        Guard.ThrowIf.Argument.IsNull(referenceItem);
        _items.InsertAfter(referenceItem, newItem);
        OnChildAdded(newItem);
    }
}
