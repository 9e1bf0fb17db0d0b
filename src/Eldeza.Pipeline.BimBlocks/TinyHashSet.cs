/*
 * A set of value-type elements that keeps a lone element in a nullable field and moves to a
 * HashSet only when a second distinct element arrives. It falls back to the field when removals
 * leave one element or none. At most one of _singleId and _set is non-null at a time, and an empty
 * instance has both null, or an empty HashSet when it was built from an empty source. A mutation
 * that changes the contents increments Version; adds, removes and clears that change nothing leave
 * it as it is. Enumeration goes through a struct Enumerator that wraps either a one-shot
 * single-element enumerator or the HashSet's own enumerator.
 */
using System.Collections;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

public sealed partial class TinyHashSet<TValue> : ICollection<TValue>, IReadOnlyCollection<TValue>
    where TValue : struct, IEquatable<TValue>
{
    private TValue? _singleId;
    /// <summary>
    /// Non-null only in set mode. Remove drops it again when one element or none is left.
    /// </summary>
    private HashSet<TValue>? _set;

    public TinyHashSet()
    {
        _singleId = null;
        _set = null;
        Version = 0;
    }

    /// <summary>
    /// The source is copied, not kept, so later changes to source don't show here. A one-element
    /// source goes straight into _singleId; an empty or larger source gets its own HashSet.
    /// </summary>
    public TinyHashSet(IReadOnlySet<TValue> source)
    {
        Guard.ThrowIf.Argument.IsNull(source);

        if (source.Count == 1)
        {
            _singleId = source.Single();
            _set = null;
        }
        else
        {
            _singleId = null;
            _set = new HashSet<TValue>(source);
        }

        Version = 0;
    }

    public int Version { get; private set; }

    public bool IsReadOnly => false;

    /// <summary>
    /// Returns the struct so that a foreach over TinyHashSet itself avoids boxing, while the
    /// interface implementations below box it. The single element is checked first, then the set,
    /// and otherwise the shared empty enumerator is returned.
    /// </summary>
    public Enumerator GetEnumerator()
    {
        if (_singleId.HasValue)
            return new Enumerator(new SingleElementEnumerator(_singleId.Value));

        if (_set != null)
            return new Enumerator(_set.GetEnumerator());

        return Enumerator.Empty;
    }

    IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator() => GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Yields its value once: the first MoveNext returns true and later calls return false until
    /// Reset. Current throws before the first MoveNext.
    /// </summary>
    internal struct SingleElementEnumerator : IEnumerator<TValue>
    {
        private readonly TValue _value;
        private bool _moveNextCalled;

        public SingleElementEnumerator(TValue value)
        {
            _moveNextCalled = false;
            _value = value;
        }

        public bool MoveNext()
        {
            if (_moveNextCalled)
                return false;

            _moveNextCalled = true;
            return true;
        }

        public void Reset() => _moveNextCalled = false;

        public TValue Current =>
            _moveNextCalled ? _value : throw new InvalidOperationException("MoveNext() has not been called yet");

        object IEnumerator.Current
        {
            get
            {
                Guard.ThrowIf.Field.IsNull(Current);
                return Current;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Wraps whichever inner enumerator GetEnumerator chose: _enumerateOverSingleElement selects
    /// the branch and _isEmpty short-circuits each member. The inner enumerators are mutable
    /// structs held in non-readonly fields, so MoveNext advances the stored value rather than a
    /// copy.
    /// </summary>
    public struct Enumerator : IEnumerator<TValue>
    {
        public static readonly Enumerator Empty = new();

        private HashSet<TValue>.Enumerator _setEnumerator;
        private SingleElementEnumerator _singleElementEnumerator;
        private readonly bool _enumerateOverSingleElement;
        private readonly bool _isEmpty;

        public Enumerator()
        {
            _isEmpty = true;
            _enumerateOverSingleElement = false;
            _setEnumerator = default;
            _singleElementEnumerator = default;
        }

        internal Enumerator(HashSet<TValue>.Enumerator setEnumerator)
        {
            _isEmpty = false;
            _enumerateOverSingleElement = false;
            _setEnumerator = setEnumerator;
            _singleElementEnumerator = default;
        }

        internal Enumerator(SingleElementEnumerator singleElementEnumerator)
        {
            _isEmpty = false;
            _enumerateOverSingleElement = true;
            _setEnumerator = default;
            _singleElementEnumerator = singleElementEnumerator;
        }

        public bool MoveNext()
        {
            if (_isEmpty)
                return false;

            if (_enumerateOverSingleElement)
                return _singleElementEnumerator.MoveNext();

            return _setEnumerator.MoveNext();
        }

        public void Reset()
        {
            if (_isEmpty)
                return;

            if (_enumerateOverSingleElement)
            {
                _singleElementEnumerator.Reset();
                return;
            }

            // HashSet's enumerator exposes Reset only through IEnumerator. It is therefore boxed,
            // reset there, and unboxed back into the field; without the copy back, the field would
            // stay unchanged.
            IEnumerator setEnumerator = _setEnumerator;
            setEnumerator.Reset();
            _setEnumerator = (HashSet<TValue>.Enumerator)setEnumerator;
        }

        public TValue Current
        {
            get
            {
                Guard.ThrowIf.Precondition.Failed(!_isEmpty, "Getting current of enumerator over empty enumerable");

                return _enumerateOverSingleElement ? _singleElementEnumerator.Current : _setEnumerator.Current;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                Guard.ThrowIf.Field.IsNull(Current);
                return Current;
            }
        }

        public void Dispose()
        {
            if (_isEmpty)
                return;

            if (_enumerateOverSingleElement)
                _singleElementEnumerator.Dispose();
            else
                _setEnumerator.Dispose();
        }
    }


    public bool IsEmpty() => Count == 0;

    void ICollection<TValue>.Add(TValue item) => Add(item);

    /// <summary>
    /// While _singleId is in use, only that value can match. In set mode, a removal that leaves one
    /// element moves it into _singleId and drops the set, and a removal that leaves none nulls
    /// both; for example {1, 2} minus 1 becomes _singleId = 2.
    /// </summary>
    public bool Remove(TValue item)
    {
        if (_singleId.HasValue)
        {
            if (Nullable.Equals(_singleId, item))
            {
                _singleId = null;
                ++Version;
                return true;
            }

            return false;
        }

        if (_set == null)
            return false;

        if (!_set.Remove(item))
            return false;

        ++Version;

        if (_set.Count <= 1)
        {
            _singleId = _set.Count == 1 ? _set.Single() : (TValue?)null;
            _set = null;
        }

        return true;
    }

    public void Clear()
    {
        // Returning early on an empty set keeps Version unchanged.
        if (IsEmpty())
            return;

        _singleId = null;
        _set = null;
        ++Version;
    }

    /// <summary>
    /// In set mode the HashSet answers. Otherwise Nullable.Equals compares with _singleId and is
    /// false when the field is null.
    /// </summary>
    public bool Contains(TValue id) => _set?.Contains(id) ?? Nullable.Equals(_singleId, id);

    public void CopyTo(TValue[] array, int arrayIndex)
    {
        Guard.ThrowIf.Argument.IsNull(array);
        // arrayIndex is bounded by 0 and array.Length minus Count, so all elements fit after it.
        Guard.ThrowIf.Argument.OutOfRange(arrayIndex, 0, array.Length - Count);

        if (_singleId.HasValue)
        {
            array[arrayIndex] = _singleId.Value;
            return;
        }

        _set?.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// There are three cases. With no single element, the value goes into an existing set or fills
    /// _singleId. A duplicate of _singleId returns false. A different value promotes both into a
    /// new HashSet; for example _singleId = 5 and Add(7) give _set {5, 7} with Version incremented
    /// by one.
    /// </summary>
    public bool Add(TValue id)
    {
        bool added;
        if (!_singleId.HasValue)
        {
            if (_set != null)
            {
                added = _set.Add(id);
            }
            else
            {
                _singleId = id;
                added = true;
            }
        }
        else if (Nullable.Equals(_singleId, id))
        {
            added = false;
        }
        else
        {
            _set = new HashSet<TValue> { _singleId.Value, id };
            _singleId = null;
            added = true;
        }

        if (added)
            ++Version;

        return added;
    }

    /// <summary>
    /// Collections with a known Count go to the overload below. In set mode the range is merged
    /// directly. Otherwise one pass splits it into a first element and, only when more than one
    /// distinct value appears, a new set that absorbs any current _singleId. For example, _singleId
    /// = 9 and range 1, 2 give _set {1, 2, 9}, while range 3, 3 reduces to Add(3).
    /// </summary>
    public void AddRange(IEnumerable<TValue> range)
    {
        Guard.ThrowIf.Argument.IsNull(range);

        if (range is IReadOnlyCollection<TValue> readOnlyCollection)
        {
            AddRange(readOnlyCollection);
            return;
        }

        if (_set != null)
        {
            AddRangeToSet(range);
            return;
        }

        if (!TryGetFirstElementAndConstructSet(range, out var first, out var setOfMultipleElements))
            return;
        if (setOfMultipleElements == null)
        {
            Add(first);
            return;
        }

        if (_singleId.HasValue)
        {
            setOfMultipleElements.Add(_singleId.Value);
            _singleId = null;
        }

        _set = setOfMultipleElements;
        ++Version;
    }

    /// <summary>
    /// Counts of zero and one are handled without allocating. ToHashSet removes duplicates and
    /// yields a fresh set this instance can own. If duplicates shrink it to one value, as with [4,
    /// 4], Add(4) decides how that value meets _singleId; otherwise any _singleId joins the new
    /// set.
    /// </summary>
    public void AddRange(IReadOnlyCollection<TValue> collection)
    {
        Guard.ThrowIf.Argument.IsNull(collection);

        var count = collection.Count;

        switch (count)
        {
            case 0:
                return;
            case 1:
                Add(collection.Single());
                return;
        }

        if (_set != null)
        {
            AddRangeToSet(collection);
            return;
        }

        var hashSet = collection.ToHashSet();

        if (hashSet.Count == 1)
        {
            Add(hashSet.Single());
            return;
        }

        if (_singleId is { } singleId)
        {
            hashSet.Add(singleId);
            _singleId = null;
        }

        _set = hashSet;
        ++Version;
    }

    /// <summary>
    /// Called only in set mode. Comparing the count before and after shows whether anything new
    /// went in, so Version moves only in that case.
    /// </summary>
    private void AddRangeToSet(IEnumerable<TValue> collection)
    {
        Guard.ThrowIf.Field.IsNull(_set);

        var count = _set.Count;

        _set.AddRange(collection);

        if (count < _set.Count)
            ++Version;
    }

    /// <summary>
    /// Returns false for an empty sequence. The set is allocated only once a second element is
    /// seen, and first is added to it last. If all elements were equal, the one-member set is
    /// discarded so the caller treats the input as a single value.
    /// </summary>
    private bool TryGetFirstElementAndConstructSet(IEnumerable<TValue> enumerable, out TValue first,
        out HashSet<TValue>? setOfMultipleElements)
    {
        using var enumerator = enumerable.GetEnumerator();

        if (!enumerator.MoveNext())
        {
            first = default;
            setOfMultipleElements = null;
            return false;
        }

        first = enumerator.Current;
        setOfMultipleElements = null;

        while (enumerator.MoveNext())
        {
            setOfMultipleElements ??= new HashSet<TValue>();
            setOfMultipleElements.Add(enumerator.Current);
        }

        if (setOfMultipleElements == null)
            return true;

        setOfMultipleElements.Add(first);

        // set may contain duplicate elements
        if (setOfMultipleElements.Count == 1)
            setOfMultipleElements = null;

        return true;
    }
}
