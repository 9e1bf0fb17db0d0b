/*
 * Identifies a selection by the set of instance ids it contains, so two tuples holding the same
 * ids in any order are equal and produce the same hash. The ids are validated as an initialized
 * struct at construction.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.PropertyPage
{
    public sealed class SelectionSetTuple : IEquatable<SelectionSetTuple>
    {
        public SelectionSetTuple(ConstantSet<InstanceId> propertyGroupIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(propertyGroupIds.IsValid);
            PropertyGroupIds = propertyGroupIds;
        }

        public ConstantSet<InstanceId> PropertyGroupIds { get; }

        public bool Equals(SelectionSetTuple other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares membership only, so the order in which ids were added does not matter.
            return PropertyGroupIds.SetEquals(other.PropertyGroupIds);
        }
            
        public override int GetHashCode()
        {
            var hashCode = 0;
            foreach (var instanceId in PropertyGroupIds)
            {
                // XOR does not depend on order, which matches SetEquals: {a,b} and {b,a} give the
                // same hash. Multiplying each hash by 397 first keeps that property, and an empty
                // set hashes to 0.
                hashCode ^= instanceId.GetHashCode() * 397;
            }
            return hashCode;
        }
    }
}
