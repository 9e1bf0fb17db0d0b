/*
 * Keeps a set of inputs as registry indexes rather than as the inputs themselves. A bitmap of
 * 64-bit words answers membership, and a list holds the indexes in insertion order for counting,
 * enumeration and clearing. Inputs are numbered through a shared InputIndexRegistry, so several
 * sets can use one numbering. Enumeration turns each index back into its input through that
 * registry.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Eldeza.Pipeline.Implementation;

internal sealed class InputIndexSet<TInput> : IReadOnlyCollection<TInput>
{
    private readonly InputIndexRegistry<TInput> _registry;

    private readonly List<Int32> _indexes = new();

    private UInt64[] _presence = [];

    public InputIndexSet(InputIndexRegistry<TInput> registry)
    {
        Guard.ThrowIf.Argument.IsNull(registry);

        _registry = registry;
    }

    public Int32 Count => _indexes.Count;

    public Boolean Add(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var index = _registry.GetOrAdd(input);
        // Index 70 lands in word 1 (70 >> 6) at bit 6 (70 & 63).
        var chunkIndex = index >> 6;
        var bitMask = 1UL << (index & 63);

        if (chunkIndex >= _presence.Length)
        {
            // The array at least doubles, or grows to reach the needed word if that is farther. A
            // newly added word is all zero, so the duplicate check can be skipped.
            Array.Resize(ref _presence, Math.Max(chunkIndex + 1, _presence.Length * 2));
        }
        else if ((_presence[chunkIndex] & bitMask) != 0)
        {
            return false;
        }

        _presence[chunkIndex] |= bitMask;
        _indexes.Add(index);
        return true;
    }

    public Boolean Contains(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // An input that was never registered has no index and so is in no set. TryGet lets
        // Contains answer without adding the input to the registry.
        if (!_registry.TryGet(input, out var index))
        {
            return false;
        }

        var chunkIndex = index >> 6;

        return chunkIndex < _presence.Length && (_presence[chunkIndex] & (1UL << (index & 63))) != 0;
    }

    /// <summary>
    /// Only the bits named in the index list are cleared, so the bitmap keeps its size and the cost
    /// follows the number of members.
    /// </summary>
    public void Clear()
    {
        foreach (var index in _indexes)
        {
            _presence[index >> 6] &= ~(1UL << (index & 63));
        }

        _indexes.Clear();
    }

    public void EnsureCapacity(Int32 capacity) => _indexes.EnsureCapacity(capacity);

    public Enumerator GetEnumerator() => new(this);

    IEnumerator<TInput> IEnumerable<TInput>.GetEnumerator()
    {
        // An empty set returns an empty enumerator instead of boxing the struct enumerator.
        if (_indexes.Count == 0)
        {
            return Enumerable.Empty<TInput>().GetEnumerator();
        }

        return GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public struct Enumerator : IEnumerator<TInput>
    {
        private readonly InputIndexSet<TInput> _set;

        private Int32 _position;

        internal Enumerator(InputIndexSet<TInput> set)
        {
            Guard.ThrowIf.Argument.IsNull(set);

            _set = set;
            _position = 0;
            Current = default!;
        }

        public TInput Current { get; private set; }

        object IEnumerator.Current => Current!;

        public Boolean MoveNext()
        {
            var indexes = _set._indexes;

            if (_position < indexes.Count)
            {
                Current = _set._registry.GetInput(indexes[_position]);
                _position++;
                return true;
            }

            Current = default!;
            return false;
        }

        void IEnumerator.Reset()
        {
            _position = 0;
            Current = default!;
        }

        public void Dispose()
        { }
    }
}
