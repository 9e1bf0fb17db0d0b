using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Gives the nodes of the traces graph and their neighbors
    /// </summary>
    public interface ITracesGraphNodeProvider
    {
        /// <summary>
        /// Whether the node has neighbors
        /// </summary>
        bool HasNodeNeighbors(ITracesGraphNode node);

        /// <summary>
        /// Neighbors of the node
        /// </summary>
        IEnumerable<ITracesGraphNode> GetNeighbors(ITracesGraphNode node);

        /// <summary>
        /// Tries to get the node by its product instance id
        /// </summary>
        bool TryGetNode(ProductInstanceId id, [MaybeNullWhen(false)] out ITracesGraphNode result);

        /// <summary>
        /// Joints connected to the trace, with their connection positions
        /// </summary>
        ReadOnlyList<ConnectedTracesGraphNode<IJointNode>> GetNeighborsWithConnection(ITraceNode node);

        /// <summary>
        /// Traces connected to the joint, with their connection positions
        /// </summary>
        ReadOnlyList<ConnectedTracesGraphNode<ITraceNode>> GetNeighborsWithConnection(IJointNode node);
    }
}
