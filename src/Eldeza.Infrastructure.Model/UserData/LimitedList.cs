using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Eldeza.Infrastructure.Model.UserData;

/// <summary>
/// A list of recent items that holds each item once and at most <see cref="Capacity"/> of them: an
/// added item goes to the end (an item already held moves there), and the oldest items at the start
/// give way.
/// </summary>
public sealed class LimitedList<T> : IReadOnlyList<T>
{
    private readonly List<T> _items = new();

    public LimitedList(int capacity)
    {
        Guard.ThrowIf.Argument.NegativeOrZero(capacity, nameof(capacity));
        Capacity = capacity;
    }

    /// <summary>
    /// The items in order, as if added one by one.
    /// </summary>
    public LimitedList(IEnumerable<T> items, int capacity)
        : this(capacity)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        foreach (T item in items)
        {
            Add(item);
        }
    }

    public int Capacity { get; }

    public int Count => _items.Count;

    public T this[int index] => _items[index];

    public void Add(T item)
    {
        _items.Remove(item);
        _items.Add(item);
        if (_items.Count > Capacity)
        {
            _items.RemoveRange(0, _items.Count - Capacity);
        }
    }

    public bool Remove(T item) => _items.Remove(item);

    public void RemoveRange(IEnumerable<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        foreach (T item in items)
        {
            _items.Remove(item);
        }
    }

    /// <summary>
    /// A read-only view of the items, which follows later changes.
    /// </summary>
    public IReadOnlyList<T> ToReadOnly() => new ReadOnlyCollection<T>(_items);

    public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
