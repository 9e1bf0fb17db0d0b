/*
 * Read-only list view over a vertex list. When close is true and the list is non-empty, it repeats
 * the first vertex at the end. Example: three vertices, closed, give Count 4, and index 3 returns
 * vertex 0.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    internal sealed class VerticesGroup : IReadOnlyList<Position3D>
    {
        private readonly IReadOnlyList<Position3D> _originalVertices;
        private readonly bool _close;

        /// <summary>
        /// The source list is stored by reference, and Count is fixed from the source's count at
        /// construction.
        /// </summary>
        public VerticesGroup(IReadOnlyList<Position3D> originalVertices, bool close)
        {
            Guard.ThrowIf.Argument.IsNull(originalVertices);

            _originalVertices = originalVertices;
            _close = close;

            Count = _originalVertices.Count;
            // An empty list stays empty even when closed, so no closing vertex is added.
            if (_close && Count != 0)
            {
                Count++;
            }
        }

        public Enumerator GetEnumerator()
        {
            return new(this);
        }

        IEnumerator<Position3D> IEnumerable<Position3D>.GetEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count { get; }

        public Position3D this[int index]
        {
            get
            {
                // Indexing an empty group throws; otherwise indices outside 0..Count-1 throw.
                Guard.ThrowIf.Precondition.Failed(Count != 0, "Collection is empty");

                var lastIndex = Count - 1;
                Guard.ThrowIf.Argument.OutOfRange(index, min: 0, max: lastIndex);

                // Only the final index of a closed group maps back to vertex 0.
                if (index == lastIndex && _close)
                {
                    return _originalVertices[0];
                }

                return _originalVertices[index];
            }
        }


        /// <summary>
        /// The struct enumerator walks the group by index through the indexer, so the closing
        /// vertex is included.
        /// </summary>
        public struct Enumerator : IEnumerator<Position3D>
        {
            private readonly VerticesGroup _list;
            private int _index;

            internal Enumerator(VerticesGroup list)
            {
                Guard.ThrowIf.Argument.IsNull(list);

                _list = list;
                _index = 0;
                Current = default;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                // The unsigned comparison also rejects a negative index in one check.
                if ((uint) _index < (uint) _list.Count)
                {
                    Current = _list[_index];
                    _index++;
                    return true;
                }

                return MoveNextRare();
            }

            private bool MoveNextRare()
            {
                // Moving the index past Count makes every later MoveNext return false until Reset.
                _index = _list.Count + 1;
                Current = default;
                return false;
            }

            public Position3D Current { get; private set; }

            object? System.Collections.IEnumerator.Current => Current;

            void System.Collections.IEnumerator.Reset()
            {
                _index = 0;
                Current = default;
            }
        }
    }
}
