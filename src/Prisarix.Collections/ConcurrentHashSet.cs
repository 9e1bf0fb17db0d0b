using System.Collections;
using System.Collections.Concurrent;

namespace Prisarix.Collections;

/// <summary>
/// A set that several threads add to, remove from and ask at once.
/// </summary>
public sealed class ConcurrentHashSet<T> : IEnumerable<T> where T : notnull
{
    private readonly ConcurrentDictionary<T, byte> _items = new();

    /// <summary>
    /// False when the item is in the set already.
    /// </summary>
    public bool TryAdd(T item) => _items.TryAdd(item, 0);

    /// <summary>
    /// False when the item was not in the set.
    /// </summary>
    public bool TryRemove(T item) => _items.TryRemove(item, out _);

    public bool Contains(T item) => _items.ContainsKey(item);

    public void Clear() => _items.Clear();

    /// <summary>
    /// Goes over the items as they stand while it goes; items added or removed meanwhile may or may not be seen.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => _items.Keys.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
