/*
 * Keeps items in entries that each carry a visibility flag set by a filter predicate, and exposes
 * two live views over that same list: a notifying view of the visible items only and a plain view
 * of all of them. Every change goes through this storage, which updates the list and then pushes
 * add, remove, move, reset and Count notifications into the notifying view. Those notifications
 * use indices counted among visible items only. Derived classes decide where an added item goes
 * and subscribe to its PropertyChanged, and this base unsubscribes on removal. Batch operations of
 * ten or more items raise one reset instead of per-item events.
 */
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Windows.Input;

public abstract class ObservableFilteredListStorageBase<T> : IObservableFilteredListStorage<T>
    where T : class, INotifyPropertyChanged
{
    /// <summary>
    /// Batch size at which per-item events give way to one reset. UpdateItems with 3 adds and 2
    /// removes (5 in total) raises individual events, while 6 adds and 4 removes (10) raise a
    /// reset.
    /// </summary>
    private const int MinCountForFullResetOnMassiveOperation = 10;
    private readonly ObservableFilteredListView<T> _filteredView;
    /// <summary>
    /// Entries in storage order, hidden ones included. Both views read this same instance, so any
    /// change made here is what they show.
    /// </summary>
    protected readonly List<Entry<T>> List;
    private Predicate<T> _filter;

    protected ObservableFilteredListStorageBase(Predicate<T>? filter = null, int capacity = 4)
    {
        List = new List<Entry<T>>(capacity);
        // With no filter given, every item is visible.
        _filter = filter ?? (static _ => true);
        _filteredView = new ObservableFilteredListView<T>(List);
        NotFilteredListView = new RawFilteredListView<T>(List);
    }

    public IObservableReadOnlyList<T> FilteredObservableListView => _filteredView;

    public IReadOnlyList<T> NotFilteredListView { get; }

    public Predicate<T> Filter
    {
        get => _filter;
        // Setting the filter reapplies it at once, so the notifying view is updated before the
        // setter returns.
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _filter = value;
            ApplyFilter();
        }
    }

    /// <summary>
    /// Re-evaluates the filter for each entry in order and raises one Removed or Added event per
    /// visibility change, with a Count notification after each one.
    /// </summary>
    public void ApplyFilter()
    {
        // Tracks the item's position in the view as already changed by earlier events: it advances
        // past entries that were visible, steps back after a removal and advances for a newly
        // shown entry. Example: A visible, B hidden, C visible, and the new filter hides A and
        // shows B. A is removed at 0 and the index drops to -1, B is then added at 0, and C stays
        // at 1.
        var currentVisibleIndex = -1;
        for (var index = 0; index < List.Count; index++)
        {
            var entry = List[index];
            var newVisible = _filter(entry.Value);
            var oldV = entry.Visible;
            if (oldV)
            {
                currentVisibleIndex++;
            }

            entry.Visible = newVisible;
            if (oldV)
            {
                if (!entry.Visible)
                {
                    CollectionChangedRemoved(entry.Value, currentVisibleIndex);
                    OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
                    currentVisibleIndex--;
                }
            }
            else if (entry.Visible)
            {
                currentVisibleIndex++;
                CollectionChangedAdded(entry.Value, currentVisibleIndex);
                OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
            }
        }
    }

    /// <summary>
    /// Applies removals first, then additions. It uses per-item notifications when the total is
    /// below MinCountForFullResetOnMassiveOperation and a single reset otherwise. Both structs must
    /// be initialized.
    /// </summary>
    public void UpdateItems(ReadOnlyList<T> itemsToAdd, ReadOnlySet<T> itemsToRemove)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(itemsToAdd.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(itemsToRemove.IsValid);
        if (itemsToAdd.Count + itemsToRemove.Count < MinCountForFullResetOnMassiveOperation)
        {
            UpdateItemsWithoutFullReset(itemsToAdd, itemsToRemove);
        }
        else
        {
            UpdateItemsWithFullReset(itemsToAdd, itemsToRemove);
        }
    }

    /// <summary>
    /// Removes matching entries and adds the new items with raiseEvents false, then raises one
    /// reset and one Count change, so observers rebuild from the final state.
    /// </summary>
    private void UpdateItemsWithFullReset(ReadOnlyList<T> itemsToAdd, ReadOnlySet<T> itemsToRemove)
    {
        // Removal runs before the adds, so an item present in both arguments is removed and then
        // added back, not the reverse.
        RemoveItemsWithoutNotify(itemsToRemove.AsReadOnly());
        foreach (var item in itemsToAdd)
        {
            Add(item, false);
        }

        CollectionChangedReset();
        OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
    }

    /// <summary>
    /// Each Remove and Add raises its own events. Items to remove that are not in the list are
    /// skipped, because Remove returns false for them.
    /// </summary>
    private void UpdateItemsWithoutFullReset(ReadOnlyList<T> itemsToAdd, ReadOnlySet<T> itemsToRemove)
    {
        foreach (var item in itemsToRemove)
        {
            Remove(item);
        }

        foreach (var item in itemsToAdd)
        {
            Add(item);
        }
    }

    /// <summary>
    /// Unsubscribes from every non-null item before clearing, so cleared items no longer call back
    /// into this storage, then raises a reset.
    /// </summary>
    public void Clear()
    {
        foreach (var entry in List)
        {
            if (entry.Value != null!)
            {
                entry.Value.PropertyChanged -= ItemPropertyChanged;
            }
        }

        List.Clear();
        CollectionChangedReset();
        OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
    }

    /// <summary>
    /// Fewer than ten items are added with per-item events. Ten or more are added silently and
    /// followed by one reset and one Count change.
    /// </summary>
    public void AddRange(IReadOnlyCollection<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        var raiseEvents = items.Count < MinCountForFullResetOnMassiveOperation;
        foreach (var item in items)
        {
            Add(item, raiseEvents);
        }

        if (raiseEvents)
        {
            return;
        }

        CollectionChangedReset();
        OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
    }

    public void Add(T item)
    {
        Add(item, true);
    }

    /// <summary>
    /// Places item into List according to the derived storage's ordering. When raiseEvents is
    /// false, the caller raises a reset afterwards.
    /// </summary>
    protected abstract void Add(T item, bool raiseEvents);

    /// <summary>
    /// Removes the first entry whose value is the same reference as item, and returns false when
    /// none matches. A hidden entry is removed without any collection event.
    /// </summary>
    public bool Remove(T item)
    {
        var (entry, visibleIndex, index) = Find(item);
        if (entry is null)
        {
            return false;
        }

        RemoveAt(entry, index, visibleIndex);
        return true;
    }

    /// <summary>
    /// index counts all entries, hidden ones included, not positions in the filtered view. The
    /// removed value is returned, and events are raised only if that value was visible.
    /// </summary>
    public T RemoveAt(int index)
    {
        Guard.ThrowIf.Argument.OutOfRange(index, 0, List.Count - 1);
        var (entry, visibleIndex) = FindAt(index);
        RemoveAt(entry, index, visibleIndex);

        return entry.Value;
    }

    /// <summary>
    /// Linear scan that compares by reference, since T is constrained to class and == on it
    /// compares references. VisibleIndex is the entry's position among visible entries, or -1 when
    /// the entry is hidden. When nothing matches, the entry is null and both indices are -1.
    /// </summary>
    private (Entry<T>? Entry, int VisibleIndex, int Index) Find(T itemForFind)
    {
        var visibleIndex = -1;
        for (var index = 0; index < List.Count; index++)
        {
            var entry = List[index];
            if (entry.Visible)
            {
                visibleIndex++;
                if (entry.Value == itemForFind)
                {
                    return (entry, visibleIndex, index);
                }
            }
            else if (entry.Value == itemForFind)
            {
                return (entry, -1, index);
            }
        }

        return (null, -1, -1);
    }

    /// <summary>
    /// Converts a raw index into a visible position by counting visible entries up to and including
    /// it. Example: visibility true, false, true with indexForFind 2 gives 1. A hidden entry
    /// returns -1 without scanning.
    /// </summary>
    private (Entry<T> Entry, int VisibleIndex) FindAt(int indexForFind)
    {
        if (!List[indexForFind].Visible)
        {
            return (List[indexForFind], -1);
        }

        var visibleIndex = -1;
        for (var index = 0; index <= indexForFind; index++)
        {
            if (List[index].Visible)
            {
                visibleIndex++;
            }
        }

        return (List[indexForFind], visibleIndex);
    }

    /// <summary>
    /// visibleIndex must be computed before the removal, because it describes the view as observers
    /// last saw it. A value of -1 means the entry was hidden, and no event is raised.
    /// </summary>
    private void RemoveAt(Entry<T> entry, int index, int visibleIndex)
    {
        List.RemoveAt(index);

        if (entry.Value is not null)
        {
            entry.Value.PropertyChanged -= ItemPropertyChanged;
        }

        if (visibleIndex >= 0)
        {
            CollectionChangedRemoved(entry.Value, visibleIndex);
            OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
        }
    }

    /// <summary>
    /// Removes, in one pass, each entry whose value the set contains and unsubscribes from it. No
    /// events are raised, so callers follow with a reset.
    /// </summary>
    private void RemoveItemsWithoutNotify(IReadOnlySet<T> itemsToRemove)
    {
        List.RemoveAll(entry =>
        {
            if (!itemsToRemove.Contains(entry.Value))
            {
                return false;
            }

            if (entry.Value is not null)
            {
                entry.Value.PropertyChanged -= ItemPropertyChanged;
            }

            return true;
        });
    }

    /// <summary>
    /// Handler attached to each stored item's PropertyChanged. The base does nothing; overrides
    /// react to item changes, such as reordering.
    /// </summary>
    protected virtual void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Forwarded to the notifying view, which raises it to observers of FilteredObservableListView.
    /// The CollectionChanged helpers below forward to the view the same way.
    /// </summary>
    protected void OnPropertyChanged(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        _filteredView.OnPropertyChanged(name);
    }

    private void CollectionChangedReset()
    {
        _filteredView.CollectionChangedReset();
    }

    protected void CollectionChangedAdded(T item, int index)
    {
        _filteredView.CollectionChangedAdded(item, index);
    }

    private void CollectionChangedRemoved(T? item, int index)
    {
        _filteredView.CollectionChangedRemoved(item, index);
    }

    protected void CollectionChangedMoved(T? item, int oldIndex, int newIndex)
    {
        _filteredView.CollectionChangedMoved(item, oldIndex, newIndex);
    }
}

/// <summary>
/// Read-only list over the shared entries that shows only the visible ones. It holds no state of
/// its own, so every count, index lookup and enumeration rescans the whole list. The storage raises
/// this view's events by calling notifier methods on it.
/// </summary>
internal sealed class ObservableFilteredListView<T>
    : CollectionNotifierBase<T>, IObservableReadOnlyList<T> where T : class, INotifyPropertyChanged
{
    private readonly List<Entry<T>> _list;

    public ObservableFilteredListView(List<Entry<T>> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);
        _list = list;
    }

    public Enumerator GetEnumerator()
    {
        return new Enumerator(_list);
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Copies visible values one after another into array, starting at index and skipping hidden
    /// entries. The rank and the remaining space are checked against the visible count before
    /// copying.
    /// </summary>
    void ICollection.CopyTo(Array array, int index)
    {
        Guard.ThrowIf.Argument.IsNull(array);
        Guard.ThrowIf.Argument.OutOfRange(index, 0, array.Length - 1);
        Guard.ThrowIf.Precondition.Failed(array.Rank == 1,
            "Only single-dimensional arrays are supported for the requested action.");
        Guard.ThrowIf.Precondition.Failed(array.Length - index >= Count,
            "The number of elements in the source collection is greater " +
            "than the available space from index to the end of the destination array.");

        var destinationIndex = 0;
        for (var index1 = 0; index1 < _list.Count; index1++)
        {
            var entry = _list[index1];
            if (entry.Visible)
            {
                array.SetValue(entry.Value, index + destinationIndex);
                destinationIndex++;
            }
        }
    }

    /// <summary>
    /// Recounted on every read by scanning all entries.
    /// </summary>
    public int Count
    {
        get
        {
            var count = 0;
            for (var index = 0; index < _list.Count; index++)
            {
                if (_list[index].Visible)
                {
                    count++;
                }
            }

            return count;
        }
    }

    bool ICollection.IsSynchronized => false;

    object ICollection.SyncRoot { get; } = new();

    /// <summary>
    /// Walks the entries, counting only visible ones, until the count reaches index. A negative or
    /// too-large index runs off the end and throws IndexOutOfRangeException.
    /// </summary>
    public T this[int index]
    {
        get
        {
            var visibleIndex = 0;
            for (var i = 0; i < _list.Count; i++)
            {
                var entry = _list[i];
                if (!entry.Visible)
                {
                    continue;
                }

                if (visibleIndex == index)
                {
                    return entry.Value;
                }

                visibleIndex++;
            }

            return ThrowIndexOutOfRange(nameof(index));
        }
    }

    private static T ThrowIndexOutOfRange(string name)
    {
        throw new IndexOutOfRangeException(name);
    }

    /// <summary>
    /// Struct enumerator over visible values. It reads the live list with no version check, so
    /// changes made during enumeration show up mid-walk.
    /// </summary>
    public struct Enumerator : IEnumerator<T>
    {
        private readonly List<Entry<T>> _list;
        private int _index;
        private T? _current;

        internal Enumerator(List<Entry<T>> list)
        {
            Guard.ThrowIf.Argument.IsNull(list);
            _list = list;
            _index = 0;
            _current = null;
        }

        /// <summary>
        /// Advances _index past hidden entries and stops after the next visible one, so _index
        /// always points just beyond the current item.
        /// </summary>
        public bool MoveNext()
        {
            while (_index < _list.Count)
            {
                var entry = _list[_index];
                _index++;

                if (entry.Visible)
                {
                    _current = entry.Value;
                    return true;
                }
            }

            _current = null;
            return false;
        }

        public T Current
        {
            get
            {
                // _current is null before the first MoveNext and after the end, and the guard
                // rejects that.
                Guard.ThrowIf.Field.IsNull(_current);
                return _current;
            }
        }

        object IEnumerator.Current => Current;

        public void Reset()
        {
            _index = 0;
            _current = null;
        }

        public void Dispose()
        {
        }
    }
}
