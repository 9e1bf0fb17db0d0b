/*
 * Base for operations that act on one element of a reference collection. Two such operations
 * overlap only when the owner, the collection field and the referenced object all match. The
 * overlap hash mixes exactly those three values, so operations that overlap also share a hash, as
 * OverlappedOperationComparer needs.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.Operations
{
    public abstract class CollectionElementOperation : Operation
    {
        public abstract RepositoryObjectId CollectionOwnerId { get; }

        public abstract DataReferenceCollectionFieldId CollectionFieldId { get; }

        public abstract RepositoryObjectId ReferencedId { get; }

        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            if (other is CollectionElementOperation collectionElementOperation &&
                CollectionOwnerId.Equals(collectionElementOperation.CollectionOwnerId) &&
                CollectionFieldId.Equals(collectionElementOperation.CollectionFieldId) &&
                ReferencedId.Equals(collectionElementOperation.ReferencedId))
            {
                return true;
            }

            return false;
        }

        public sealed override int GetOverlapHashCode()
        {
            unchecked
            {
                int hash = 17;
                // Uses seed 17 and multiplier 23. The unchecked block lets the products wrap
                // instead of throwing on overflow.
                hash = hash * 23 + CollectionOwnerId.GetHashCode();
                hash = hash * 23 + CollectionFieldId.GetHashCode();
                hash = hash * 23 + ReferencedId.GetHashCode();
                return hash;
            }
        }
    }
}
