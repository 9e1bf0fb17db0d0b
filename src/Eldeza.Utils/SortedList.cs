/*
 * Keeps items in ascending comparer order: the constructor copies and sorts its input once, and
 * Add inserts each new item at its ordered position, so indexing and enumeration see sorted data.
 * The only other change, RemoveAt, cannot break the order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.Utils
{
    public sealed class SortedList<T> : IReadOnlyList<T>
    {
        private readonly List<T> _list;
        private readonly IComparer<T> _comparer;

        public SortedList(IComparer<T> comparer)
            : this([], comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
        }

        public SortedList(IEnumerable<T> list, IComparer<T> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));

            _list = new List<T>(list);
            _list.Sort(comparer);
            _comparer = comparer;
        }

        public int Count => _list.Count;
        public T this[int index] => _list[index];

        public int Add(T item)
        {
            // Linear scan for the first element greater than item. Equal elements are skipped, so
            // a new item lands after existing equals: for [1, 3, 3, 5], Add(3) stops at 5 and
            // inserts and returns index 3.
            for (var i = 0; i < _list.Count; i++)
            {
                if (_comparer.Compare(_list[i], item) > 0)
                {
                    _list.Insert(i, item);
                    return i;
                }
            }

            _list.Add(item);
            return _list.Count - 1;
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        public IEnumerator<T> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
