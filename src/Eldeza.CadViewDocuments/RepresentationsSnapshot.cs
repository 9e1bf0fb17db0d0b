/*
 * Holds one snapshot of view representations: a list of drawable families plus a dictionary of
 * nested instances keyed by GsMarker. Both collections are rented from object pools and given back
 * when the last reference is released. Factory fills the collections through caller-supplied
 * callbacks, and each snapshot starts with a reference count of one. Readers call
 * TryGetSnapshotRef or GetSnapshotRef to raise the count and receive a Ref, which offers read-only
 * views and a combined enumeration; disposing the Ref calls Release. Once the count drops to zero
 * the collections go back to the pool, so they must not be read afterwards.
 */
using System.Collections.Generic;
using System.Threading;
using Eldeza.CadViewEntities;
using Eldeza.CollectionsObjectPools;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Guard;
using Prisarix.Guard.ArgumentException;
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.CadViewDocuments;

internal sealed class RepresentationsSnapshot
{
    /// <summary>
    /// Wrapper over RepresentationsSnapshot.List that provides read-only access
    /// and exposes struct enumeration for improved performance.
    /// </summary>
    public readonly ref struct AllRepresentationsEnumerable
    {
        private readonly RepresentationsSnapshot _snapshot;

        internal AllRepresentationsEnumerable(RepresentationsSnapshot snapshot)
        {
            Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
            _snapshot = snapshot;
        }

        /// <summary>
        /// Returns the struct enumerator over the combined list.
        /// Allocates no objects.
        /// </summary>
        public Enumerator GetEnumerator() => new(_snapshot);

        /// <summary>
        /// Custom enumerator that enumerates from two underlying structures (List and ValueCollection enumerators).
        /// </summary>
        public ref struct Enumerator
        {
            private readonly RepresentationsSnapshot _snapshot;
            /// <summary>
            /// Starts at -1, before the first list item. Once it equals the list count it stays
            /// there, and enumeration continues through the dictionary values.
            /// </summary>
            private int _familyIndex;
            private Dictionary<GsMarker, ProductInstanceViewRepresentation>.ValueCollection.Enumerator _nestedEnumerator;

            internal Enumerator(RepresentationsSnapshot snapshot)
            {
                Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
                _snapshot = snapshot;
                _familyIndex = -1;
                _nestedEnumerator = snapshot._nestedInstances.Values.GetEnumerator();
            }

            /// <summary>
            /// Moves to the next item.
            /// </summary>
            /// <returns>True if there is more data; false otherwise.</returns>
            public bool MoveNext()
            {
                // The list is drained first, then the dictionary. With two families, the first two
                // calls move the index -1→0 and 0→1 and return true. The third call moves it to 2
                // and falls through to the nested enumerator. Later calls leave the index at 2 and
                // only advance the nested enumerator. With an empty list, the first call goes
                // straight to the dictionary.
                bool familyMoved = false;
                if (_familyIndex < _snapshot._drawableFamilies.Count)
                {
                    _familyIndex++;
                    if (_familyIndex < _snapshot._drawableFamilies.Count)
                    {
                        familyMoved = true;
                    }
                }
                return familyMoved ? true : _nestedEnumerator.MoveNext();
            }

            /// <summary>
            /// Gets the current element.
            /// </summary>
            public IViewRepresentation Current
            {
                // Uses the same index test as MoveNext, so it reads from the list while the index
                // is inside it and from the dictionary enumerator after that.
                get => _familyIndex < _snapshot._drawableFamilies.Count
                    ? _snapshot._drawableFamilies[_familyIndex]
                    : _nestedEnumerator.Current;
            }

            /// <summary>
            /// Disposes the enumerator.
            /// </summary>
            public void Dispose() => _nestedEnumerator.Dispose();
        }
    }

    /// <summary>
    /// Factory for creating instances of RepresentationsSnapshot with a shared pool.
    /// </summary>
    internal sealed class Factory
    {
        private readonly Action<List<IViewRepresentation>, Dictionary<GsMarker, ProductInstanceViewRepresentation>> _returnToPoolDelegate;
        /// <summary>
        /// Each pool keeps at most two idle collections; DefaultObjectPool does not retain any
        /// further returned ones.
        /// </summary>
        private readonly ObjectPool<List<IViewRepresentation>> _drawableFamiliesListPool = new DefaultObjectPool<List<IViewRepresentation>>(new ListPooledObjectPolicy<IViewRepresentation>(), 2);
        private readonly ObjectPool<Dictionary<GsMarker, ProductInstanceViewRepresentation>> _nestedInstancesDictionaryPool = new DefaultObjectPool<Dictionary<GsMarker, ProductInstanceViewRepresentation>>(new DictionaryPooledObjectPolicy<GsMarker, ProductInstanceViewRepresentation>(), 2);

        // internal constructor - users should never create instances of this class
        internal Factory()
        {
            _returnToPoolDelegate = ReturnCollectionsToObjectPool;
        }

        internal RepresentationsSnapshot Create<TState>
        (
            TState state,
            Action<TState, List<IViewRepresentation>> buildDrawableFamilies,
            Action<TState, Dictionary<GsMarker, ProductInstanceViewRepresentation>> buildNestedInstances)
        {
            Guard.ThrowIf.Argument.IsNull(buildDrawableFamilies, nameof(buildDrawableFamilies));
            Guard.ThrowIf.Argument.IsNull(buildNestedInstances, nameof(buildNestedInstances));

            // Both collections are rented before either builder runs. The builders get the same
            // state value and write straight into the pooled collections, which the new snapshot
            // then owns.
            List<IViewRepresentation> drawableFamilies = _drawableFamiliesListPool.Get();
            Dictionary<GsMarker, ProductInstanceViewRepresentation> nestedInstances = _nestedInstancesDictionaryPool.Get();
            buildDrawableFamilies.Invoke(state, drawableFamilies);
            buildNestedInstances.Invoke(state, nestedInstances);
            return new RepresentationsSnapshot(
                drawableFamilies,
                nestedInstances,
                new Action<List<IViewRepresentation>, Dictionary<GsMarker, ProductInstanceViewRepresentation>>(ReturnCollectionsToObjectPool));
        }

        /// <summary>
        /// Builds a snapshot over freshly rented collections without running any builder; it starts
        /// with one reference like any other.
        /// </summary>
        internal RepresentationsSnapshot CreateEmpty() => new(
            _drawableFamiliesListPool.Get(),
            _nestedInstancesDictionaryPool.Get(),
            _returnToPoolDelegate);

        /// <summary>
        /// Release calls this once the count reaches zero. It hands both collections back to the
        /// pools that supplied them, for reuse by later Create or CreateEmpty calls.
        /// </summary>
        private void ReturnCollectionsToObjectPool(List<IViewRepresentation> drawableFamilies, Dictionary<GsMarker, ProductInstanceViewRepresentation> nestedInstances)
        {
            _drawableFamiliesListPool.Return(drawableFamilies);
            _nestedInstancesDictionaryPool.Return(nestedInstances);
        }
    }

    /// <summary>
    /// Counted handle obtained through TryGetSnapshotRef. Each one holds one reference and must be
    /// disposed exactly once, because every Dispose decrements the shared count.
    /// </summary>
    internal readonly ref struct Ref
    {
        private readonly RepresentationsSnapshot _snapshot;

        internal Ref(RepresentationsSnapshot snapshot)
        {
            Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
            _snapshot = snapshot;
        }

        /// <summary>
        /// Parametric family representations.
        /// </summary>
        public ReadOnlyList<IViewRepresentation> DrawableFamilies => _snapshot._drawableFamilies;

        /// <summary>
        /// Nested instance representations.
        /// </summary>
        public ReadOnlyDictionary<GsMarker, ProductInstanceViewRepresentation> NestedInstances => _snapshot._nestedInstances;

        /// <summary>
        /// Total amount of drawable family and nested instance representations.
        /// </summary>
        public int Count => _snapshot._drawableFamilies.Count + _snapshot._nestedInstances.Count;

        /// <summary>
        /// Wrapper over list of view representations with struct enumerator.
        /// </summary>
        public AllRepresentationsEnumerable AllRepresentations => new(_snapshot);

        public void Dispose() => _snapshot.Release();
    }

    internal RepresentationsSnapshot.Ref GetSnapshotRef()
    {
        // Throws InvalidOperationException when the count is already zero or below.
        if (TryGetSnapshotRef(out var result))
        {
            return result;
        }
        throw new InvalidOperationException("Couldn't get reference to snapshot");
    }

    internal bool TryGetSnapshotRef(out RepresentationsSnapshot.Ref snapshotRef)
    {
        snapshotRef = default;
        while (true)
        {
            // Increments only while the count is positive, so a snapshot whose collections have
            // gone back to the pool cannot be revived. CompareExchange succeeds only if no other
            // thread changed the count since the read. For example, a thread that read 1 and tries
            // to write 2 fails if a concurrent Release brought the count to 0; the next pass then
            // sees 0 and returns false.
            var rc = Volatile.Read(ref _refCount);
            if (rc <= 0)
            {
                return false;
            }
            if (Interlocked.CompareExchange(ref _refCount, rc + 1, rc) == rc)
            {
                break;
            }
        }
        snapshotRef = new Ref(this);
        return true;
    }
    internal void Release()
    {
        // Only the call that brings the count to zero returns the collections, so they are given
        // back once. The constructor's initial count of one must itself be released for this to
        // happen.
        if (Interlocked.Decrement(ref _refCount) == 0)
        {
            _returnCollectionsToPool(_drawableFamilies, _nestedInstances);
        }
    }
    private RepresentationsSnapshot
    (
        List<IViewRepresentation> drawableFamilies,
        Dictionary<GsMarker, ProductInstanceViewRepresentation> nestedInstances,
        Action<List<IViewRepresentation>, Dictionary<GsMarker, ProductInstanceViewRepresentation>> returnCollectionsToPool)
    {
        _drawableFamilies = drawableFamilies;
        _nestedInstances = nestedInstances;
        _returnCollectionsToPool = returnCollectionsToPool;
        // This count of one stands for the creator's own reference.
        _refCount = 1;
    }
    private readonly List<IViewRepresentation> _drawableFamilies;
    private readonly Dictionary<GsMarker, ProductInstanceViewRepresentation> _nestedInstances;
    private readonly Action<List<IViewRepresentation>, Dictionary<GsMarker, ProductInstanceViewRepresentation>> _returnCollectionsToPool;
    private int _refCount;
}
