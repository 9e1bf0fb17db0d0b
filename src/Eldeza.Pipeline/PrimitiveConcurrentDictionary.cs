/*
 * Wraps a plain Dictionary behind a single lock, so every read and write is serialized, and offers
 * a ConcurrentDictionary-style API. Factories given to GetOrAdd and AddOrUpdate run while the lock
 * is held, which blocks every other caller for their duration. Enumeration, Keys and Values return
 * copies taken under the lock, so they stay valid while other threads change the dictionary,
 * though they can be stale.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline;

public sealed class PrimitiveConcurrentDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue> where TKey : notnull
{
    /// <summary>
    /// Accessed only inside a lock on _syncRoot, including from the explicit interface members,
    /// which delegate to the locking ones.
    /// </summary>
    private readonly Dictionary<TKey, TValue> _dictionary = new();

    private readonly object _syncRoot = new();

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        lock (_syncRoot)
        {
            // ToList copies the entries under the lock, and the enumerator walks that copy, so
            // later writes neither break it nor show up in it.
            return _dictionary.ToList().GetEnumerator();
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Clear()
    {
        lock (_syncRoot)
        {
            _dictionary.Clear();
        }
    }

    public bool TryRemove(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            // Returns false with a default value when the key is absent.
            return _dictionary.Remove(key, out value);
        }
    }

    /// <summary>
    /// Stores addValue when the key is absent; otherwise stores updateValueFactory(key, current).
    /// It returns the value now stored. For example, AddOrUpdate(k, 1, (_, n) =&gt; n + 1) returns
    /// 1, then 2 on the next call. A null addValue throws even when the key already exists.
    /// </summary>
    public TValue AddOrUpdate(
        TKey key,
        [DisallowNull] TValue addValue,
        Func<TKey, TValue, TValue> updateValueFactory)
    {
        Guard.ThrowIf.Argument.IsNull(updateValueFactory);
        Guard.ThrowIf.Argument.IsNull(addValue);
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            if (_dictionary.TryGetValue(key, out var currentValue))
            {
                // The factory runs inside the lock, so no other thread can change this entry
                // between the read and the write.
                currentValue = updateValueFactory(key, currentValue);
            }
            else
            {
                currentValue = addValue;
            }

            _dictionary[key] = currentValue;
            return currentValue;
        }
    }

    public bool TryAdd(TKey key, TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            return _dictionary.TryAdd(key, value);
        }
    }

    public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
    {
        Guard.ThrowIf.Argument.IsNull(valueFactory);
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            if (!_dictionary.TryGetValue(key, out var value))
            {
                value = valueFactory(key);
                // The key was just found absent under the same lock, so Add can throw only if the
                // factory itself inserted this key on the same thread, since the lock is
                // reentrant.
                _dictionary.Add(key, value);
            }

            return value;
        }
    }

    /// <summary>
    /// Same as GetOrAdd, but the argument is handed to the factory unchanged.
    /// </summary>
    public TValue GetOrAdd<TArg>(
        TKey key,
        Func<TKey, TArg, TValue> valueFactory,
        TArg argument)
    {
        Guard.ThrowIf.Argument.IsNull(valueFactory);
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            if (!_dictionary.TryGetValue(key, out var value))
            {
                value = valueFactory(key, argument);
                _dictionary.Add(key, value);
            }

            return value;
        }
    }

    public bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            return _dictionary.ContainsKey(key);
        }
    }

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        lock (_syncRoot)
        {
            return _dictionary.TryGetValue(key, out value);
        }
    }

    bool IReadOnlyDictionary<TKey, TValue>.TryGetValue(TKey key,
        [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        // Re-checks the key, then delegates to the locking public method.
        return TryGetValue(key, out value);
    }

    bool IReadOnlyDictionary<TKey, TValue>.ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        return ContainsKey(key);
    }

    public TValue this[TKey key]
    {
        get
        {
            Guard.ThrowIf.Argument.IsNull(key);

            lock (_syncRoot)
            {
                // Throws KeyNotFoundException when the key is absent; the setter adds or
                // overwrites.
                return _dictionary[key];
            }
        }

        set
        {
            Guard.ThrowIf.Argument.IsNull(key);

            lock (_syncRoot)
            {
                _dictionary[key] = value;
            }
        }
    }

    public IEnumerable<TKey> Keys
    {
        get
        {
            lock (_syncRoot)
            {
                // Returns an array copy, so the result does not track later changes.
                return _dictionary.Keys.ToArray();
            }
        }
    }

    public IEnumerable<TValue> Values
    {
        get
        {
            lock (_syncRoot)
            {
                return _dictionary.Values.ToArray();
            }
        }
    }

    public int Count
    {
        get
        {
            lock (_syncRoot)
            {
                // The count can be out of date as soon as the lock is released.
                return _dictionary.Count;
            }
        }
    }
}
