/*
 * Holds a top's placement in a product together with the products that placement came from. The
 * origins are either given directly and must be non-empty, or, for a placement built by
 * CombinedFrom, united lazily from the coinciding placements the first time Origins is read, then
 * cached.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
    /// <summary>Location of the top in the product, plus its origins.</summary>
    internal sealed class TopPlacement
    {
        private static readonly IComparer<ProposedProduct> OriginsByNameOrder =
            Comparer<ProposedProduct>.Create((left, right) => left.NameOrder.CompareTo(right.NameOrder));

        /// <summary>
        /// Stays in its default, invalid state for a combined placement until Origins computes and
        /// stores it.
        /// </summary>
        private ConstantList<ProposedProduct> _origins;
        private readonly IReadOnlyList<TopPlacement>? _coincidingPlacements;

        internal TopPlacement(TransformationMatrix placement, ConstantList<ProposedProduct> origins)
        {
            Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
            Guard.ThrowIf.Argument.IsStructNotInitialized(origins.IsValid, nameof(origins));
            Guard.ThrowIf.Precondition.Failed(origins.Count > 0, "A placement has an origin");
            Placement = placement;
            _origins = origins;
        }

        private TopPlacement(TransformationMatrix placement, IReadOnlyList<TopPlacement> coincidingPlacements)
        {
            Placement = placement;
            _coincidingPlacements = coincidingPlacements;
        }

        internal TransformationMatrix Placement { get; }

        internal ConstantList<ProposedProduct> Origins
        {
            get
            {
                // Coinciding placements may themselves be combined, so this recursion continues
                // down to placements that hold their origins directly.
                if (!_origins.IsValid)
                    _origins = UniteOrigins(ReadOnlyListStatic.ToReadOnly(_coincidingPlacements!));
                return _origins;
            }
        }

        /// <summary>
        /// The caller supplies the shared placement; nothing here derives it from
        /// coincidingPlacements.
        /// </summary>
        internal static TopPlacement CombinedFrom(TransformationMatrix placement,
            IReadOnlyList<TopPlacement> coincidingPlacements)
        {
            Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
            Guard.ThrowIf.Argument.IsNull(coincidingPlacements, nameof(coincidingPlacements));
            Guard.ThrowIf.Precondition.Failed(coincidingPlacements.Count > 0, "A placement has an origin");
            return new TopPlacement(placement, coincidingPlacements);
        }

        /// <summary>
        /// Keeps the first occurrence of each origin across all placements, then sorts by
        /// NameOrder. For example, origins [B, A] and [A, C] give [A, B, C] when NameOrder follows
        /// the letters.
        /// </summary>
        private static ConstantList<ProposedProduct> UniteOrigins(ReadOnlyList<TopPlacement> placements)
        {
            var builder = ConstantList.CreateBuilder<ProposedProduct>(0);
            HashSet<ProposedProduct> seen = new();
            foreach (var placement in placements)
            {
                foreach (var origin in placement.Origins)
                {
                    if (seen.Add(origin))
                        builder.Add(origin);
                }
            }
            builder.Sort(OriginsByNameOrder);
            return builder.MoveToConstant();
        }
    }
}
