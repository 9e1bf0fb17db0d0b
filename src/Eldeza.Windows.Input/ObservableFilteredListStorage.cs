/*
 * Keeps every item in one backing List as an Entry whose visibility flag comes from Filter, and
 * reports changes using positions in the visible subset rather than in the full list. Adding and
 * inserting subscribe ItemPropertyChanged to the item and raise Add and Count notifications only
 * for visible entries. Moves place an entry past its nearest visible neighbour and report its old
 * and new visible positions, which CalculateVisibleIndexAtIndex derives by counting. Items are
 * found with Equals, so the first equal entry is the one acted on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Eldeza.Windows.Input;

/// <summary>
/// A wrapper over <see cref="List"/> with filtering function and necessary methods to implement both <see cref="INotifyCollectionChanged"/> and
/// <see cref="IObservableFilteredListView{T}"/>.
/// </summary>
/// <typeparam name="T">Type of the items in the list.</typeparam>
public sealed class ObservableFilteredListStorage<T> : ObservableFilteredListStorageBase<T> where T : class, INotifyPropertyChanged
{
    /// <summary>
    /// Creates a new instance of <see cref="ObservableFilteredListStorage{T}"/>.
    /// </summary>
    public ObservableFilteredListStorage()
        : this(_ => true, 4)
    {
    }
    
    /// <summary>
    /// Creates a new instance of <see cref="ObservableFilteredListStorage{T}"/>.
    /// </summary>
    /// <param name="filter">An initial filtering expression.</param>
    /// <param name="capacity">An initial capacity.</param>
    public ObservableFilteredListStorage(Predicate<T>? filter = null, int capacity = 4)
        : base(filter, capacity)
    {
    }

    /// <summary>
    /// Filter runs before the null check, so a null item is still stored but gets no subscription
    /// and raises no events.
    /// </summary>
    protected override void Add(T item, bool raiseEvents)
    {
        var entry = new Entry<T>(item, Filter(item));
        List.Add(entry);

        if (entry.Value != null)
        {
            entry.Value.PropertyChanged += ItemPropertyChanged;
            
            // only raise events for visible entries
            if (raiseEvents && entry.Visible)
            {
                // The appended visible entry is the last one in the filtered view.
                CollectionChangedAdded(item, FilteredObservableListView.Count - 1);
                OnPropertyChanged(nameof(IReadOnlyCollection<T>.Count));
            }
        }
    }

    public void Insert(int index, T item)
    {
        // index is a position in the full list, hidden entries included; the event reports it
        // translated to a visible position.
        Guard.ThrowIf.Argument.OutOfRange(index, 0, List.Count);

        var entry = new Entry<T>(item, Filter(item));
        List.Insert(index, entry);

        if (entry.Value != null)
        {
            entry.Value.PropertyChanged += ItemPropertyChanged;

            if (entry.Visible)
            {
                CollectionChangedAdded(item, CalculateVisibleIndexAtIndex(index));
                OnPropertyChanged(nameof(IReadOnlyCollection<T>.Count));
            }
        }
    }
    
    /// <summary>
    /// If referenceItem is absent, newItem is appended; otherwise it goes right after the first
    /// equal entry, even a hidden one.
    /// </summary>
    public void InsertAfter(T referenceItem, T newItem)
    {
        int index = List.FindIndex(entry => Equals(entry.Value, referenceItem));

        if (index < 0)
        {
            Add(newItem);
        }
        else
        {
            Insert(index + 1, newItem);
        }
    }

    /// <summary>
    /// Counts the visible entries at positions 0 through index, minus one: visibility
    /// true,false,true at index 2 gives 1. For a hidden entry it yields the last visible position
    /// before it, or -1.
    /// </summary>
    private int CalculateVisibleIndexAtIndex(int index)
    {
        int visibleIndex = -1;

        for (int i = 0; i <= index; i++)
        {
            if (List[i].Visible)
            {
                visibleIndex++;
            }
        }

        return visibleIndex;
    }
    
    /// <summary>
    /// previousIndex is the last visible entry before the current one, and the item is reinserted
    /// at that position, ahead of it: for A, hidden h, B, moving B up gives B, A, h and reports a
    /// move from 1 to 0.
    /// </summary>
    public void MoveUp(T item)
    {
        int previousIndex = -1;

        for (int i = 0; i < List.Count; i++)
        {
            Entry<T> entry = List[i];
            if (Equals(entry.Value, item))
            {
                if (previousIndex == -1)
                {
                    // we can not move up
                    return;
                }

                if (!entry.Visible)
                {
                    return;
                }

                int oldVisibleIndex = CalculateVisibleIndexAtIndex(i);
                List.RemoveAt(i);
                List.Insert(previousIndex, entry);
                // The indices reported here are positions in the filtered view, which is what
                // listeners see.
                CollectionChangedMoved(entry.Value, oldVisibleIndex, oldVisibleIndex - 1);
                return;
            }

            if (entry.Visible)
            {
                previousIndex = i;
            }
        }
    }

    /// <summary>
    /// Scanning from the end makes previousIndex the nearest visible entry after the item; RemoveAt
    /// shifts that entry down one, so inserting at previousIndex lands the item just behind it.
    /// </summary>
    public void MoveDown(T item)
    {
        int previousIndex = -1;

        for (int i = List.Count - 1; i >= 0; i--)
        {
            Entry<T> entry = List[i];
            if (Equals(entry.Value, item))
            {
                if (previousIndex == -1)
                {
                    // we can not move down
                    return;
                }

                if (!entry.Visible)
                {
                    return;
                }

                int oldVisibleIndex = CalculateVisibleIndexAtIndex(i);
                List.RemoveAt(i);
                List.Insert(previousIndex, entry);
                CollectionChangedMoved(entry.Value, oldVisibleIndex, oldVisibleIndex + 1);
                return;
            }

            if (entry.Visible)
            {
                previousIndex = i;
            }
        }
    }

    /// <summary>
    /// The new visible position is computed after insertion, when the entry sits at newIndex;
    /// hidden entries move without an event.
    /// </summary>
    public void MoveTo(T item, int newIndex)
    {
        int oldIndex = List.FindIndex(entry => Equals(entry.Value, item));
        Entry<T> entry = List[oldIndex];
        int oldVisibleIndex = CalculateVisibleIndexAtIndex(oldIndex);

        List.RemoveAt(oldIndex);
        List.Insert(newIndex, entry);

        if (entry.Visible)
        {
            CollectionChangedMoved(entry.Value, oldVisibleIndex, CalculateVisibleIndexAtIndex(newIndex));
        }
    }
}
