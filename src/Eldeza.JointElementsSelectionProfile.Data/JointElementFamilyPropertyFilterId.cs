/*
 * Same shape as JointElementConnectionFilterId, but as a separate type for property filter ids.
 * Equality and hashing delegate to the wrapped FamilyId.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public readonly partial struct JointElementFamilyPropertyFilterId : IEquatable<JointElementFamilyPropertyFilterId>
    {
        /// <summary>
        /// Nothing stops a default instance from wrapping a default FamilyId.
        /// </summary>
        private readonly FamilyId _value;

        public JointElementFamilyPropertyFilterId(in FamilyId value) => _value = value;

        public bool Equals(JointElementFamilyPropertyFilterId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();

        /// <summary>
        /// A boxed FamilyId or any other type gives false, even with the same underlying value.
        /// </summary>
        public override bool Equals(object? obj)
            => obj is JointElementFamilyPropertyFilterId other && Equals(other);

        public static bool operator ==(JointElementFamilyPropertyFilterId left, JointElementFamilyPropertyFilterId right)
            => left.Equals(right);

        /// <summary>
        /// Defined as the negation of ==.
        /// </summary>
        public static bool operator !=(JointElementFamilyPropertyFilterId left, JointElementFamilyPropertyFilterId right)
            => !(left == right);
    }
}
