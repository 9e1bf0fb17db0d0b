/*
 * Keeps values in a dictionary plus a linked list ordered from most recently used at the front to
 * least at the back; TryGet moves a hit forward, and Set replaces or evicts before adding at the
 * front.
 */
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Collections;

/// <summary>
/// Keeps at most its capacity of values; a value set past it drops the one least recently read or set.
/// Not thread-safe.
/// </summary>
public sealed class LruCache<TKey, TValue> where TKey : notnull
{
    private readonly int _capacity;
    /// <summary>
    /// Points each key at its node in _order, so a hit moves without searching the list.
    /// </summary>
    private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _nodes;
    private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new();

    public LruCache(int capacity, IEqualityComparer<TKey>? comparer = null)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(capacity);
        _capacity = capacity;
        _nodes = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>(comparer);
    }

    public bool TryGet(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        if (!_nodes.TryGetValue(key, out var node))
        {
            value = default;
            return false;
        }

        _order.Remove(node);
        _order.AddFirst(node);
        value = node.Value.Value;
        return true;
    }

    public void Set(TKey key, TValue value)
    {
        // Replacing a key frees its old node, so nothing is evicted.
        if (_nodes.Remove(key, out var existing))
        {
            _order.Remove(existing);
        }
        else if (_nodes.Count == _capacity)
        {
            // Last is non-null since Count equals capacity, at least one; with capacity 2, setting
            // A, B, then C drops A.
            var last = _order.Last!;
            _order.RemoveLast();
            _nodes.Remove(last.Value.Key);
        }

        _nodes[key] = _order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
    }
}
