using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Extension methods for <see cref="ITracesGraphNodeProvider"/> interface
    /// </summary>
    public static class TracesGraphNodeProviderExtensions
    {
        /// <summary>
        /// Gets trace neighbors from graph for specified collection of joints
        /// </summary>
        /// <param name="graph">Graph to search in</param>
        /// <param name="jointNodes">Joints collection</param>
        /// <param name="excludedTraceNodes">Traces to be excluded from result collection</param>
        public static IEnumerable<ConnectedTracesGraphNode<ITraceNode>> GetTraceNeighborsForJoints(
            this ITracesGraphNodeProvider graph,
            IReadOnlySet<IJointNode> jointNodes,
            IReadOnlySet<ITraceNode> excludedTraceNodes)
        {
            // The arguments are checked only when enumeration starts, because this is an iterator
            // method.
            Guard.ThrowIf.Argument.IsNull(graph, nameof(graph));
            Guard.ThrowIf.Argument.IsNull(jointNodes, nameof(jointNodes));
            Guard.ThrowIf.Argument.IsNull(excludedTraceNodes, nameof(excludedTraceNodes));

            // A trace touching two joints in the set is yielded once per joint, so the result can
            // hold duplicates.
            foreach (var jointNode in jointNodes)
            {
                foreach (var connectedTraceNode in graph.GetNeighborsWithConnection(jointNode))
                {
                    // Excluded traces are filtered, but the other traces are not deduplicated.
                    if (!excludedTraceNodes.Contains(connectedTraceNode.Node))
                    {
                        yield return connectedTraceNode;
                    }
                }
            }
        }
    }
}
