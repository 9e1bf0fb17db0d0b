using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Windows.Input;

/// <summary>
/// Items kept in order with a filter; bindings watch the visible ones through
/// <see cref="FilteredObservableListView"/>.
/// </summary>
public interface IObservableFilteredListStorage<T> : IFilteredList<T>
{
    IObservableReadOnlyList<T> FilteredObservableListView { get; }

    /// <summary>
    /// Applies the current filter to every item again.
    /// </summary>
    void ApplyFilter();

    void UpdateItems(ReadOnlyList<T> itemsToAdd, ReadOnlySet<T> itemsToRemove);

    void Clear();

    void AddRange(IReadOnlyCollection<T> items);

    void Add(T item);

    bool Remove(T item);

    /// <summary>
    /// Removes the item at <paramref name="index"/> of the unfiltered list and returns it.
    /// </summary>
    T RemoveAt(int index);
}
