/*
 * Records two kinds of change per product instance: the family facades attached to it that
 * changed, and whether its product families changed. The two records are cleared separately.
 * ChangedOnlyByAttachedFamiliesNotMatching combines them and is true only for an instance with
 * recorded facade changes, no recorded product-families change, and no recorded facade accepted by
 * the caller's predicate.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Runtime.InteropServices;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ProductInstanceFamiliesChangesJournal
    {
        private readonly Dictionary<ProductInstanceId, AttachedFacades> _attachedFacadesByInstance = new();

        private readonly HashSet<ProductInstanceId> _instancesWithChangedProductFamilies = new();

        /// <summary>
        /// Holds an instance's distinct facades, the first inline and the rest in a list created on
        /// the second distinct one, so an instance with a single facade allocates no list.
        /// </summary>
        private struct AttachedFacades
        {
            private readonly FamilyFacadeId _first;
            private List<FamilyFacadeId>? _others;

            public AttachedFacades(FamilyFacadeId first)
            {
                Guard.ThrowIf.Argument.IsNull(first, nameof(first));

                _first = first;

                _others = null;
            }

            public void Add(FamilyFacadeId facadeId)
            {
                Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

                // Duplicates are dropped through Equals checks, and the list is scanned linearly.
                if (_first.Equals(facadeId)) return;

                if (_others == null)
                {
                    _others = new(1) { facadeId };
                }
                else if (!_others.Contains(facadeId))
                {
                    _others.Add(facadeId);
                }
            }

            public bool AnyMatches<TState>(Func<TState, FamilyFacadeId, bool> facadeMatches, TState state)
            {
                Guard.ThrowIf.Argument.IsNull(facadeMatches, nameof(facadeMatches));

                if (facadeMatches(state, _first)) return true;

                if (_others == null) return false;

                foreach (FamilyFacadeId other in _others)
                {
                    if (facadeMatches(state, other)) return true;
                }

                return false;
            }
        }

        public void ClearAttachedFamiliesChanges()
        {
            _attachedFacadesByInstance.Clear();
            // TrimExcess also releases the capacity the dictionary grew to, not only its entries.
            _attachedFacadesByInstance.TrimExcess();
        }

        public void RecordAttachedFamilyChange(ProductInstanceId instance, FamilyFacadeId facadeId)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

            // The ref points into the dictionary's slot, so Add mutates the stored struct instead
            // of a copy. A new key's slot holds default and is overwritten with a constructed
            // value so that _first is set.
            ref AttachedFacades attachedFacades = ref CollectionsMarshal.GetValueRefOrAddDefault(_attachedFacadesByInstance, instance, out bool exists);

            if (exists)
            {
                attachedFacades.Add(facadeId);
            }
            else
            {
                attachedFacades = new AttachedFacades(facadeId);
            }
        }

        public void ClearProductFamiliesChanges()
        {
            _instancesWithChangedProductFamilies.Clear();
            _instancesWithChangedProductFamilies.TrimExcess();
        }

        public void RecordProductFamiliesChange(ProductInstanceId instance)
        {
            _instancesWithChangedProductFamilies.Add(instance);
        }

        /// <summary>
        /// Example: an instance recorded with facades F1 and F2 and no product-families change
        /// returns true when the predicate rejects both and false if it accepts either. Any
        /// instance never recorded returns false.
        /// </summary>
        public bool ChangedOnlyByAttachedFamiliesNotMatching<TState>(ProductInstanceId instance, Func<TState, FamilyFacadeId, bool> facadeMatches, TState state)
        {
            Guard.ThrowIf.Argument.IsNull(facadeMatches, nameof(facadeMatches));

            if (_instancesWithChangedProductFamilies.Contains(instance)) return false;

            if (!_attachedFacadesByInstance.TryGetValue(instance, out AttachedFacades facades))
                return false;

            return !facades.AnyMatches(facadeMatches, state);
        }
    }
}
