using System.Collections.Generic;
using System.Collections.Immutable;

namespace Eldeza.Utils.RangeTable
{
    public sealed partial class RangeTable<TKey, TValue>
    {
        /// <summary>
        /// Value at the key: a key the comparer finds equal to a table key takes its value; a key
        /// between two table keys is interpolated between them. Returns false for a key outside the
        /// table's range (an empty table included) and when the interpolator gives no value.
        /// </summary>
        public bool TryGet(TKey key, out TValue value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));

            int index = ImmutableArray.BinarySearch(_sortedKeys, key, _comparer);
            if (index >= 0)
            {
                value = _sortedValues[index];
                return true;
            }

            // ~index is the first key above the one asked; both neighbours must exist.
            int upper = ~index;
            if (upper == 0 || upper == _sortedKeys.Length)
            {
                value = default!;
                return false;
            }

            return _interpolator.TryInterpolate(
                new KeyValuePair<TKey, TValue>(_sortedKeys[upper - 1], _sortedValues[upper - 1]),
                new KeyValuePair<TKey, TValue>(_sortedKeys[upper], _sortedValues[upper]),
                key,
                out value);
        }
    }
}
