/*
 * A typed key for a matcher that wraps one FamilyId and equates, hashes and compares instances
 * through that value alone.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public readonly partial struct JointElementMatcherId : IEquatable<JointElementMatcherId>
    {
        /// <summary>
        /// The id wraps a FamilyId, and its equality follows that value.
        /// </summary>
        private readonly FamilyId _value;

        public JointElementMatcherId(in FamilyId value) => _value = value;

        public bool Equals(JointElementMatcherId other) => _value.Equals(other._value);

        /// <summary>
        /// Equal ids share a FamilyId and therefore a hash code, which lets the id serve as a
        /// dictionary or set key.
        /// </summary>
        public override int GetHashCode() => _value.GetHashCode();

        /// <summary>
        /// Returns false for null, because the pattern test fails.
        /// </summary>
        public override bool Equals(object? obj)
            => obj is JointElementMatcherId other && Equals(other);

        public static bool operator ==(JointElementMatcherId left, JointElementMatcherId right)
            => left.Equals(right);

        public static bool operator !=(JointElementMatcherId left, JointElementMatcherId right)
            => !(left == right);
    }
}
