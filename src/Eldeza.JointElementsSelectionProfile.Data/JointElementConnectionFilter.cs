/*
 * Holds one connection filter: an optional id, the connection point tag it applies to, and a set
 * of family property filters, with value equality over all three. The constructor rejects an
 * uninitialized set and computes the hash once. Equals compares the ids and tags and checks that
 * the filter sets have the same members.
 */
using System;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    public sealed class JointElementConnectionFilter : IEquatable<JointElementConnectionFilter>
    {
        /// <summary>
        /// Cached at construction. This holds because every property is get-only and is assigned
        /// only in the constructor.
        /// </summary>
        private readonly int _hashCode;

        public JointElementConnectionFilter(
            JointElementConnectionFilterId? id,
            ConnectionPointTag connectionPointTag,
            ConstantSet<JointElementFamilyPropertyFilter> propertyFilters)
        {
            // A default ConstantSet struct has IsValid false and is rejected here, so
            // PropertyFilters is always a usable set.
            Guard.ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid, nameof(propertyFilters));

            Id = id;
            ConnectionPointTag = connectionPointTag;
            PropertyFilters = propertyFilters;
            _hashCode = HashCode.Combine(id, connectionPointTag, ConstantSetUtils.GetHashCode(propertyFilters));
        }

        public JointElementConnectionFilterId? Id { get; }

        public ConnectionPointTag ConnectionPointTag { get; }

        public ConstantSet<JointElementFamilyPropertyFilter> PropertyFilters { get; }

        public bool Equals(JointElementConnectionFilter? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Id is a nullable struct, so two filters with null ids count as equal here. SetEquals
            // makes the comparison depend on set membership, not on the order the filters were
            // added.
            return Id == other.Id
                   && ConnectionPointTag == other.ConnectionPointTag
                   && PropertyFilters.SetEquals(other.PropertyFilters);
        }

        /// <summary>
        /// Any object that is not a JointElementConnectionFilter, including null, gives false.
        /// </summary>
        public override bool Equals(object? obj)
            => ReferenceEquals(this, obj) || (obj is JointElementConnectionFilter other && Equals(other));

        public override int GetHashCode() => _hashCode;
    }
}
