using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Prisarix.Collections;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Thread-safe <see cref="LruCache{TKey,TValue}"/>: keeps at most its capacity of values and
    /// drops the one least recently read or set. Each call holds a plain lock that pumps no
    /// messages while waiting, so a draw on the host's thread is never re-entered from it.
    /// </summary>
    internal sealed class NonPumpingConcurrentLruCache<TKey, TValue> where TKey : notnull
    {
        private readonly Lock _lock = new();
        private readonly LruCache<TKey, TValue> _cache;

        public NonPumpingConcurrentLruCache(int capacity)
        {
            _cache = new LruCache<TKey, TValue>(capacity);
        }

        public bool TryGet(TKey key, [MaybeNullWhen(false)] out TValue value)
        {
            lock (_lock)
            {
                return _cache.TryGet(key, out value);
            }
        }

        public void Set(TKey key, TValue value)
        {
            lock (_lock)
            {
                _cache.Set(key, value);
            }
        }
    }
}
