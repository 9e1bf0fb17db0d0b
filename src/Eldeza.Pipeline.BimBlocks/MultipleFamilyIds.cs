/*
 * Presents, as a read-only collection, the family ids stored under those facade ids of an allowed
 * set that have an entry in an immutable facade-to-families dictionary. The constructor validates
 * both inputs and fixes Count once. Enumeration walks the allowed set in its own order and yields
 * each present facade's families in turn, so a family listed under two allowed facades is yielded
 * and counted twice. Contains and CopyTo loop over the same enumerator, and the mutating
 * ICollection members throw NotSupportedException. Typed equality handles null and this == other
 * itself and leaves every other pair to HasSameFamilyIdsWith.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.Collections;
using System.Collections.Immutable;
using System.Linq;

namespace Eldeza.Pipeline.BimBlocks
{
    internal sealed partial class MultipleFamilyIds : IReadOnlyCollection<FamilyId>, ICollection<FamilyId>, IEquatable<MultipleFamilyIds>
    {
        private readonly IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> _inputFamilyIds;
        private readonly ConstantSet<FamilyFacadeId> _allowedFamilies;

        public MultipleFamilyIds(IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> inputFamilyIds, ConstantSet<FamilyFacadeId> allowedFamilies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(allowedFamilies.IsValid, nameof(allowedFamilies));
            Guard.ThrowIf.Argument.IsNull(inputFamilyIds, nameof(inputFamilyIds));

            _inputFamilyIds = inputFamilyIds;
            _allowedFamilies = allowedFamilies;

            // Count is computed once here and is not recomputed when the collection is enumerated.
            Count = CalculateCount();
        }

        /// <summary>
        /// The public struct enumerator lets foreach over this type, including the loops in
        /// Contains and CopyTo, run without boxing; the interface versions below box the same
        /// struct.
        /// </summary>
        public Enumerator GetEnumerator() => new(_inputFamilyIds, _allowedFamilies);

        IEnumerator<FamilyId> IEnumerable<FamilyId>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void ICollection<FamilyId>.Add(FamilyId item)
        {
            throw new NotSupportedException();
        }

        void ICollection<FamilyId>.Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Linear scan over the yielded ids using FamilyId.Equals, stopping at the first match.
        /// </summary>
        bool ICollection<FamilyId>.Contains(FamilyId item)
        {
            foreach (FamilyId inputItem in this)
            {
                if (inputItem.Equals(item))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the yielded ids in enumeration order from arrayIndex on; only null is checked, so
        /// the array needs Count free slots from that index.
        /// </summary>
        void ICollection<FamilyId>.CopyTo(FamilyId[] array, int arrayIndex)
        {
            Guard.ThrowIf.Argument.IsNull(array, nameof(array));

            foreach (FamilyId inputFamilyId in this)
            {
                array[arrayIndex++] = inputFamilyId;
            }
        }

        bool ICollection<FamilyId>.Remove(FamilyId item)
        {
            throw new NotSupportedException();
        }

        public int Count { get; }

        bool ICollection<FamilyId>.IsReadOnly => true;

        /// <summary>
        /// Sums family counts over the allowed facades that have a dictionary entry, and allowed
        /// facades with no entry add nothing. Example: allowed {A, B, C} with entries A → 3
        /// families and C → 2 gives 5.
        /// </summary>
        private int CalculateCount()
        {
            int count = 0;
            foreach (FamilyFacadeId facadeId in _allowedFamilies)
            {
                if (_inputFamilyIds.TryGetValue(facadeId, out FamiliesImmutableCollection families))
                    count += families.Count;
            }

            return count;
        }

        public override bool Equals(object obj)
        {
            return obj is MultipleFamilyIds multiple && Equals(multiple);
        }

        public override int GetHashCode()
        {
            // Combines the distinct yielded families without regard to order, so objects over
            // different but equal inputs hash alike.
            int hash = 0;
            foreach (FamilyId familyId in this.Distinct())
            {
                hash ^= familyId.GetHashCode();
            }

            return hash;
        }

        public bool Equals(MultipleFamilyIds other)
        {
            if (other == null) return false;
            if (this == other) return true;

            return HasSameFamilyIdsWith(other);
        }

        internal partial struct Enumerator : IEnumerator<FamilyId>
        {
            private readonly IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> _inputFamilyIds;
            private readonly ConstantSet<FamilyFacadeId> _allowedFamilies;

            /// <summary>
            /// Position in the allowed set; MoveNext advances it only once the current facade's
            /// families are used up.
            /// </summary>
            private ConstantSet<FamilyFacadeId>.Enumerator _allowedFamiliesEnumerator;
            /// <summary>
            /// Enumerator over the current facade's families, which Current reads from.
            /// </summary>
            private ImmutableHashSet<FamilyId>.Enumerator _familiesEnumerator;

            public Enumerator(IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> inputFamilyIds, ConstantSet<FamilyFacadeId> allowedFamilies)
            {
                Guard.ThrowIf.Argument.IsStructNotInitialized(allowedFamilies.IsValid, nameof(allowedFamilies));
                Guard.ThrowIf.Argument.IsNull(inputFamilyIds, nameof(inputFamilyIds));

                _inputFamilyIds = inputFamilyIds;
                _allowedFamilies = allowedFamilies;

                _allowedFamiliesEnumerator = default;
                _familiesEnumerator = default;

                Reset();
            }

            /// <summary>
            /// Returns the next family of the current facade. Once that set is used up, it advances
            /// through the allowed set, skipping facades without a dictionary entry, until a set
            /// yields an element or the allowed set runs out. A facade with an empty set just sends
            /// the outer loop round again. Example: allowed {A, B, C} with entries A → {x} and C →
            /// {y} yields x, skips B, yields y, then returns false.
            /// </summary>
            public bool MoveNext()
            {
                while(!_familiesEnumerator.MoveNext()) 
                {
                    FamiliesImmutableCollection families;
                    do
                    {
                        if (!_allowedFamiliesEnumerator.MoveNext())
                            return false;
                    }
                    while (!_inputFamilyIds.TryGetValue(_allowedFamiliesEnumerator.Current, out families));

                    // The finished set enumerator is disposed before it is replaced; the first
                    // time it is the empty set's.
                    _familiesEnumerator.Dispose();
                    _familiesEnumerator = families.GetEnumerator();
                }

                return true;
            }

            /// <summary>
            /// Meaningful only after MoveNext has returned true.
            /// </summary>
            public FamilyId Current => _familiesEnumerator.Current;

            object IEnumerator.Current => Current;

            /// <summary>
            /// Releases both the allowed-set position and the current family-set enumerator.
            /// </summary>
            public void Dispose()
            {
                _allowedFamiliesEnumerator.Dispose();
                _familiesEnumerator.Dispose();
            }
        }
    }
}
