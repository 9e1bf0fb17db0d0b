/*
 * Identifies a joint element product by its product id together with its joint element type.
 * Equality and hashing both use those two values, so two instances with the same pair match as
 * keys in sets and dictionaries.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Geometry.Axes
{
    public sealed class JointElementProduct : IEquatable<JointElementProduct>
    {
        public JointElementProduct(ProductId id, JointElementType jointElementType)
        {
            Id = id;
            JointElementType = jointElementType;
        }

        public ProductId Id { get; }

        public JointElementType JointElementType { get; }

        public bool Equals(JointElementProduct? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id.Equals(other.Id) && JointElementType == other.JointElementType;
        }

        public override bool Equals(object? obj)
        {
            // The reference check and the type pattern make a null obj return false.
            return ReferenceEquals(this, obj) || obj is JointElementProduct other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The 397 multiplier spreads the id hash before the XOR with the type; unchecked
                // lets the product wrap instead of throwing on overflow.
                return (Id.GetHashCode() * 397) ^ (int)JointElementType;
            }
        }
    }
}
