/*
 * Describes the root of a construction tree by its owning product and its local placement, both
 * set once in the constructor. Equality and hashing use exactly these two values, so two roots
 * with the same product and equal placements compare as equal.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.Constructions
{
    /// <summary>
    /// Represents a construction tree root.
    /// </summary>
    public sealed class RootConstructionData : IEquatable<RootConstructionData>
    {
        public RootConstructionData(ModelId product, TransformationMatrix placement)
        {
            // Only the placement is checked for null; the product identifier is stored as given.
            Guard.ThrowIf.Argument.IsNull(placement);

            Product = product;
            Placement = placement;
        }

        /// <summary>
        /// Identifies the product that owns the root construction.
        /// </summary>
        public ModelId Product { get; }

        /// <summary>
        /// The local placement of the root construction.
        /// </summary>
        public TransformationMatrix Placement { get; }

        public bool Equals(RootConstructionData? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Product == other.Product && Placement.Equals(other.Placement);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as RootConstructionData);
        }

        public override int GetHashCode()
        {
            // Combines the same two values that Equals compares, so roots that compare as equal
            // get the same hash.
            return HashCode.Combine(Product, Placement);
        }
    }
}
