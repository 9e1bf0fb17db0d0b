/*
 * Holds key/value pairs ordered by a caller-supplied comparer, together with the interpolator to
 * use with them. The nested Builder gathers pairs in a dictionary, and Build sorts them once into
 * two parallel collections, so index i of the keys matches index i of the values.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Eldeza.Utils.RangeTable
{
    public sealed partial class RangeTable<TKey, TValue> where TKey : notnull
    {
        private readonly ImmutableArray<TKey> _sortedKeys;
        private readonly IReadOnlyList<TValue> _sortedValues;
        private readonly IComparer<TKey> _comparer;
        private readonly IInterpolator<TKey, TValue> _interpolator;

        private RangeTable(
            ImmutableArray<TKey> sortedKeys,
            IReadOnlyList<TValue> sortedValues,
            IComparer<TKey> comparer,
            IInterpolator<TKey, TValue> interpolator)
        {
            _sortedKeys = sortedKeys;
            _sortedValues = sortedValues;
            _comparer = comparer;
            _interpolator = interpolator;
        }

        public sealed class Builder
        {
            private readonly Dictionary<TKey, TValue> _values;

            public Builder(int capacity)
            {
                _values = new Dictionary<TKey, TValue>(capacity);
            }

            /// <summary>
            /// A repeated key returns false and keeps the first value: TryAdd(1, "a") then
            /// TryAdd(1, "b") leaves "a". Repeats are judged by the dictionary's default equality,
            /// not by the comparer later given to Build.
            /// </summary>
            public bool TryAdd(TKey key, TValue value)
            {
                Guard.ThrowIf.Argument.IsNull(key, nameof(key));

                if (_values.ContainsKey(key))
                {
                    return false;
                }

                _values.Add(key, value);
                return true;
            }

            public RangeTable<TKey, TValue> Build(
                IComparer<TKey> comparer,
                IInterpolator<TKey, TValue> interpolator)
            {
                Guard.ThrowIf.Argument.IsNull(interpolator, nameof(interpolator));
                Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));

                var sortedKeys = ImmutableArray.CreateBuilder<TKey>(_values.Count);
                var sortedValues = new List<TValue>(_values.Count);

                // Build leaves the collected pairs in place, so it can be called again to produce
                // another table.
                foreach (var pair in _values.OrderBy(static pair => pair.Key, comparer))
                {
                    sortedKeys.Add(pair.Key);
                    sortedValues.Add(pair.Value);
                }

                // MoveToImmutable needs the count to equal the capacity set above, which holds
                // because every pair was added in the loop.
                return new RangeTable<TKey, TValue>(
                    sortedKeys.MoveToImmutable(),
                    sortedValues,
                    comparer,
                    interpolator);
            }
        }
    }
}
