// Stand-in for the maker's copy of the AsyncEx library (Eldeza.AsyncEx): its double-ended queue,
// handed on to Nito.Collections.Deque's.
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.AsyncEx
{
    /// <summary>
    /// Очередь с добавлением и изъятием с обоих концов.
    /// </summary>
    public sealed class Deque<T> : IEnumerable<T>
    {
        private readonly Nito.Collections.Deque<T> _deque = new();

        public int Count => _deque.Count;

        public void AddToBack(T value) => _deque.AddToBack(value);

        public T RemoveFromBack() => _deque.RemoveFromBack();

        public T RemoveFromFront() => _deque.RemoveFromFront();

        public void Clear() => _deque.Clear();

        public IEnumerator<T> GetEnumerator() => _deque.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
