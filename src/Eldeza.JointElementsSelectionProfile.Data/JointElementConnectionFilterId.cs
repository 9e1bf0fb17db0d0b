/*
 * Wraps a FamilyId in its own struct type for connection filter ids. Equality and hashing pass
 * straight through to the wrapped value.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public readonly partial struct JointElementConnectionFilterId : IEquatable<JointElementConnectionFilterId>
    {
        /// <summary>
        /// A default instance wraps a default FamilyId, and nothing here rejects it.
        /// </summary>
        private readonly FamilyId _value;

        public JointElementConnectionFilterId(in FamilyId value) => _value = value;

        public bool Equals(JointElementConnectionFilterId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();

        /// <summary>
        /// A boxed bare FamilyId is not this type, so it compares unequal even when it holds the
        /// same value.
        /// </summary>
        public override bool Equals(object? obj)
            => obj is JointElementConnectionFilterId other && Equals(other);

        public static bool operator ==(JointElementConnectionFilterId left, JointElementConnectionFilterId right)
            => left.Equals(right);

        /// <summary>
        /// Defined through == so the two operators cannot disagree.
        /// </summary>
        public static bool operator !=(JointElementConnectionFilterId left, JointElementConnectionFilterId right)
            => !(left == right);
    }
}
