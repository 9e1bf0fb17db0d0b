using System.Collections;
using System.Collections.Generic;

namespace Eldeza.Utils
{
    /// <summary>
    /// The items of a list and its first item once more at the end, so that walking it goes round the list back to where
    /// it started (a closed outline from its vertices); an empty list stays empty.
    /// </summary>
    public sealed class CyclicCollection<T> : IReadOnlyList<T>
    {
        private readonly IReadOnlyList<T> _items;

        public CyclicCollection(IReadOnlyList<T> items)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));

            _items = items;
        }

        public int Count => _items.Count == 0 ? 0 : _items.Count + 1;

        public T this[int index]
        {
            get
            {
                Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1, nameof(index));
                return _items[index % _items.Count];
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
