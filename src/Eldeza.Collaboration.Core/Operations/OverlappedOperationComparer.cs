/*
 * Treats operations as equal when they overlap, so a hash set or dictionary using it holds at most
 * one entry per overlap group. Two nulls count as equal, and null never equals a non-null
 * operation.
 */
using System.Collections.Generic;

namespace Eldeza.Collaboration.Core.Operations
{
    public sealed class OverlappedOperationComparer : IEqualityComparer<Operation>
    {
        public bool Equals(Operation? left, Operation? right)
        {
            return
                ReferenceEquals(left, right) ||
                left != null && right != null && left.IsOverlaps(right);
        }

        public int GetHashCode(Operation operation)
        {
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            return operation.GetOverlapHashCode();
        }
    }
}
