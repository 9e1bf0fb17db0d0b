/*
 * A typed key for a matching condition that holds one FamilyId and bases its equality, hashing and
 * both operators on that value alone.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public readonly partial struct JointElementMasterProductMatchingConditionId :
        IEquatable<JointElementMasterProductMatchingConditionId>
    {
        /// <summary>
        /// The id wraps a FamilyId, and its equality follows that value.
        /// </summary>
        private readonly FamilyId _value;

        public JointElementMasterProductMatchingConditionId(in FamilyId value) => _value = value;

        /// <summary>
        /// Delegates to FamilyId's own Equals, so the result is only as exact as that type's
        /// equality.
        /// </summary>
        public bool Equals(JointElementMasterProductMatchingConditionId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();

        /// <summary>
        /// An argument of any other type fails the pattern test and yields false, even a different
        /// id struct holding the same FamilyId.
        /// </summary>
        public override bool Equals(object? obj)
            => obj is JointElementMasterProductMatchingConditionId other && Equals(other);

        /// <summary>
        /// Both operators route through Equals, so == and != always agree with it.
        /// </summary>
        public static bool operator ==(
            JointElementMasterProductMatchingConditionId left,
            JointElementMasterProductMatchingConditionId right)
            => left.Equals(right);

        /// <summary>
        /// Negates == rather than comparing again.
        /// </summary>
        public static bool operator !=(
            JointElementMasterProductMatchingConditionId left,
            JointElementMasterProductMatchingConditionId right)
            => !(left == right);
    }
}
