using System;
using System.Collections.Generic;

namespace Eldeza.Pipeline.Implementation.Diagnostics;

/// <summary>Keeps at most <c>capacity</c> items sorted by the configured comparer.</summary>
internal sealed class BoundedSortedList<T> where T : struct
{
    /// <summary>
    /// A negative capacity never equals the count, so no item is filtered out up front, and the
    /// RemoveAt below then throws.
    /// </summary>
    private readonly int _capacity;
    private readonly IComparer<T> _comparer;
    private readonly List<T> _items = new();

    public BoundedSortedList(int capacity, IComparer<T> comparer)
    {
        Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
        _capacity = capacity;
        _comparer = comparer;
    }

    /// <summary>Up to <c>capacity</c> items, sorted by the configured comparer.</summary>
    public IReadOnlyList<T> Items => _items;

    public void Add(T item)
    {
        // With capacity 3 holding [1,4,7], adding 7 or 9 is ignored because equal items do not
        // rank above the last kept one. Adding 2 gives [1,2,4,7], and the trim below makes it
        // [1,2,4].
        if (_items.Count == _capacity && (_capacity == 0 || _comparer.Compare(item, _items[_capacity - 1]) >= 0))
        {
            // A zero-capacity list, or the list is full and the item does not rank among the kept items.
            return;
        }

        // A negative (complemented) BinarySearch result is the insertion point for an item absent from the list.
        var index = _items.BinarySearch(item, _comparer);
        _items.Insert(index >= 0 ? index : ~index, item);
        if (_items.Count > _capacity)
        {
            // After one insert the list holds at most capacity plus one items, so dropping the
            // single last item restores the bound.
            _items.RemoveAt(_capacity);
        }
    }

    /// <summary>Adds every item of another list to this one, keeping the bound and the order.</summary>
    public void AddRange(BoundedSortedList<T> other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));

        foreach (var item in other._items)
        {
            Add(item);
        }
    }

    public void Clear() => _items.Clear();
}
