/*
 * Holds one host view's outgoing clip reference edges, which the structure collector builds only
 * for non-empty lists. The edges are checked once in the constructor and exposed through the
 * get-only Edges.
 */
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
    internal sealed class ViewClipReferenceStructureData : IViewClipReferenceStructureData
    {
        public ViewClipReferenceStructureData(ConstantList<ViewClipReferenceEdge> edges)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(edges.IsValid, nameof(edges));

            Edges = edges;
        }

        /// <inheritdoc />
        public ConstantList<ViewClipReferenceEdge> Edges { get; }
    }
}
