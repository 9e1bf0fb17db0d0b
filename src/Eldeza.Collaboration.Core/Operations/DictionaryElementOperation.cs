/*
 * Base for operations on one keyed entry of a reference dictionary. Overlap means the same owner,
 * dictionary field and key, with the key compared by its own Equals. The overlap hash combines the
 * same three values, so overlapping operations hash alike.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.Operations
{
    public abstract class DictionaryElementOperation : Operation
    {
        public abstract RepositoryObjectId DictionaryOwnerId { get; }

        public abstract DataReferenceDictionaryFieldId FieldId { get; }

        public abstract object Key { get; }

        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            if (other is DictionaryElementOperation dictionaryElementOperation &&
                IsOverlaps(dictionaryElementOperation))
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
                hash = hash * 23 + DictionaryOwnerId.GetHashCode();
                hash = hash * 23 + FieldId.GetHashCode();
                // Key is held as object, so two keys hash alike only if their own GetHashCode
                // implementations agree.
                hash = hash * 23 + Key.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Lets subclasses that already hold a typed dictionary operation, such as the generic
        /// SameAs checks, test owner, field and key without repeating the type test.
        /// </summary>
        protected bool IsOverlaps(DictionaryElementOperation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            return
                DictionaryOwnerId.Equals(other.DictionaryOwnerId) &&
                FieldId.Equals(other.FieldId) &&
                Key.Equals(other.Key);
        }
    }
}
