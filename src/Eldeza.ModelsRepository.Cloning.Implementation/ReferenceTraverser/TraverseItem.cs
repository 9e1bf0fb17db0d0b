/*
 * Pairs a traversal node, which must not be null, with caller-chosen extra data of any type; the
 * extra data is not checked and may be its default value.
 */
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser
{
    internal readonly struct TraverseItem<TAdditionalData>
    {
        internal TraverseItem(
            ITraverseNode node,
            TAdditionalData additionalData)
        {
            ThrowIf.Argument.IsNull(node, nameof(node));
            Node = node;
            AdditionalData = additionalData;
        }

        public ITraverseNode Node { get; }
        public TAdditionalData AdditionalData { get; }
    }
}
