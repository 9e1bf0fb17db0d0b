/*
 * Keeps the storage's entries sorted by a comparer. Each added item goes to its sorted position,
 * after any equal items, and when an item raises PropertyChanged its entry is moved if it is out
 * of order with a neighbour. A move raises Moved only for a visible entry whose visible position
 * changed. Visibility is decided by the filter when an item is added and is not re-evaluated on
 * property changes.
 */
using System.ComponentModel;

namespace Eldeza.Windows.Input;

public sealed class ObservableFilteredSortedListStorage<T>
    : ObservableFilteredListStorageBase<T> where T : class, INotifyPropertyChanged
{
    private readonly IComparer<Entry<T>> _comparer;

    public ObservableFilteredSortedListStorage(
        Predicate<T>? filter = null, int capacity = 4,
        IComparer<T>? comparer = null)
        : base(filter, capacity)
    {
        // Falls back to the default comparer for T, then wraps it so that entries in List can be
        // compared.
        var comparerT = comparer ?? Comparer<T>.Default;
        if (comparerT is null)
        {
            throw new NullReferenceException(nameof(_comparer));
        }

        _comparer = new Entry<T>.Comparer(comparerT);
    }

    /// <summary>
    /// Counts visible entries before the given one, matched by reference. A hidden or absent entry
    /// yields the total visible count.
    /// </summary>
    private int VisibleIndexOf(Entry<T> entry)
    {
        var visibleIndex = 0;
        for (var index = 0; index < List.Count; index++)
        {
            var entryAtIndex = List[index];
            if (entryAtIndex.Visible)
            {
                if (entryAtIndex == entry)
                {
                    return visibleIndex;
                }

                visibleIndex++;
            }
        }

        return visibleIndex;
    }

    protected override void Add(T item, bool raiseEvents)
    {
        var entry = new Entry<T>(item, Filter(item));
        var index = FindIndexToInsert(entry);
        List.Insert(index, entry);
        // A null item is stored, but it is never subscribed and raises no event.
        if (entry.Value == null!)
        {
            return;
        }

        entry.Value.PropertyChanged += ItemPropertyChanged;
        if (raiseEvents && entry.Visible)
        {
            CollectionChangedAdded(item, VisibleIndexOf(entry));
            OnPropertyChanged(nameof(IObservableReadOnlyList<T>.Count));
        }
    }

    protected override void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);
        base.ItemPropertyChanged(sender, e);
        if (sender is T item)
        {
            MoveEntry(item);
        }
    }

    /// <summary>
    /// Only the first entry holding item is handled. It is taken out and reinserted by binary
    /// search, and the visible positions are measured before and after that step so the Moved event
    /// describes both states of the view.
    /// </summary>
    private void MoveEntry(T item)
    {
        // ReSharper disable once ForCanBeConvertedToForeach
        for (var index = 0; index < List.Count; index++)
        {
            var entry = List[index];
            if (entry.Value != item)
            {
                continue;
            }

            if (!IsNeedMove(index))
            {
                return;
            }

            var oldVisibleIndex = VisibleIndexOf(entry);
            List.RemoveAt(index);
            var indexForInsert = FindIndexToInsert(entry);
            List.Insert(indexForInsert, entry);
            var newVisibleIndex = VisibleIndexOf(entry);
            if (entry.Visible && oldVisibleIndex != newVisibleIndex)
            {
                CollectionChangedMoved(entry.Value, oldVisibleIndex, newVisibleIndex);
            }

            break;
        }
    }

    /// <summary>
    /// Checks only the two neighbours, which is enough when the rest of the list is sorted and a
    /// single item's key changed.
    /// </summary>
    private bool IsNeedMove(int index)
    {
        if (index > 0 && _comparer.Compare(List[index], List[index - 1]) < 0)
        {
            return true;
        }

        if (index < List.Count - 1 && _comparer.Compare(List[index], List[index + 1]) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Example: keys 1, 2, 2, 2, 3 and a new 2. BinarySearch may land on any of the 2s, and the
    /// loop steps on to index 4, after the last equal key. A new 2.5 is not found, and the returned
    /// complement is flipped back to 4.
    /// </summary>
    private int FindIndexToInsert(Entry<T> entry)
    {
        var result = List.BinarySearch(entry, _comparer);
        if (result < 0)
        {
            result = ~result;
        }
        else
        {
            do
            {
                result++;
            } while (result < List.Count && _comparer.Compare(List[result], entry) == 0);
        }

        return result;
    }
}
