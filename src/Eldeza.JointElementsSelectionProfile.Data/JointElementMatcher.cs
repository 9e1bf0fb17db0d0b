/*
 * Holds an optional id and an ordered list of selection rules. The order is part of its identity:
 * equality requires the same id and the same rules in the same positions. The hash is recomputed
 * on every call.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    public sealed class JointElementMatcher : IEquatable<JointElementMatcher>
    {
        public JointElementMatcher(JointElementMatcherId? id, ConstantList<JointElementSelectionRule> orderedSelectionRules)
        {
            // A default ConstantList struct has IsValid false and is rejected here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(orderedSelectionRules.IsValid, nameof(orderedSelectionRules));

            Id = id;
            OrderedSelectionRules = orderedSelectionRules;
        }

        public JointElementMatcherId? Id { get; }

        public ConstantList<JointElementSelectionRule> OrderedSelectionRules { get; }

        public bool Equals(JointElementMatcher? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual means the same rules in a different order make the matchers unequal.
            // Two null ids compare equal.
            return Id == other.Id
                   && OrderedSelectionRules.SequenceEqual(other.OrderedSelectionRules);
        }

        public override bool Equals(object? obj)
            => ReferenceEquals(this, obj) || (obj is JointElementMatcher other && Equals(other));

        /// <summary>
        /// Not cached. Each call rehashes the whole rule list.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(Id, ConstantListUtils.GetHashCode(OrderedSelectionRules));
    }
}
