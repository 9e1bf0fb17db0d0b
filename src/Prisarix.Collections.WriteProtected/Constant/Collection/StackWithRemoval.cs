using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.WriteProtected.Constant.Collection
{
    /// <summary>
    /// A stack that can also remove an item from its middle: enumeration goes from the last pushed
    /// item to the first; RemoveLast removes the most recently pushed equal item.
    /// </summary>
    public sealed class StackWithRemoval<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new();

        public int Count => _items.Count;

        public void Push(T item) => _items.Add(item);

        public bool RemoveLast(T item)
        {
            var comparer = EqualityComparer<T>.Default;
            for (var index = _items.Count - 1; index >= 0; index--)
            {
                if (comparer.Equals(_items[index], item))
                {
                    _items.RemoveAt(index);
                    return true;
                }
            }

            return false;
        }

        public void Clear() => _items.Clear();

        public IEnumerator<T> GetEnumerator()
        {
            for (var index = _items.Count - 1; index >= 0; index--)
            {
                yield return _items[index];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
