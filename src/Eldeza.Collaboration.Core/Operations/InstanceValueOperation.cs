/*
 * Base for operations that write one instance field. Overlap depends only on FieldId, so any two
 * such operations on the same field overlap whatever values they carry, and the overlap hash is
 * the field id's own hash.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.Operations
{
    public abstract class InstanceValueOperation : Operation
    {
        public abstract InstanceFieldId FieldId { get; }

        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            if (other is InstanceValueOperation instanceValueOperation &&
                IsOverlaps(instanceValueOperation))
            {
                return true;
            }

            return false;
        }

        public sealed override int GetOverlapHashCode()
        {
            return FieldId.GetHashCode();
        }

        protected bool IsOverlaps(InstanceValueOperation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            return FieldId.Equals(other.FieldId);
        }
    }
}
