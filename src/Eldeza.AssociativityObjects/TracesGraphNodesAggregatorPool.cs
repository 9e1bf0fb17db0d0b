using Microsoft.Extensions.ObjectPool;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Pool of <see cref="TracesGraphNodesAggregator"/>: an aggregator keeps its sets between runs,
    /// so one is rented for a scope and handed back when the scope is disposed.
    /// </summary>
    internal static class TracesGraphNodesAggregatorPool
    {
        /// <summary>
        /// Aggregators; each run clears an aggregator's state itself, so a returned one is kept as it is.
        /// </summary>
        private static readonly ObjectPool<TracesGraphNodesAggregator> Pool =
            new DefaultObjectPoolProvider().Create<TracesGraphNodesAggregator>();

        /// <summary>
        /// Rents an aggregator for the scope returned.
        /// </summary>
        public static TracesGraphNodesAggregatorScope Get() => new(Pool.Get());

        /// <summary>
        /// An aggregator rented from the pool; disposing the scope returns it.
        /// </summary>
        public readonly struct TracesGraphNodesAggregatorScope : IDisposable
        {
            /// <summary>
            /// The rented aggregator
            /// </summary>
            private readonly TracesGraphNodesAggregator _aggregator;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="aggregator">Rented aggregator</param>
            internal TracesGraphNodesAggregatorScope(TracesGraphNodesAggregator aggregator)
            {
                Guard.ThrowIf.Argument.IsNull(aggregator, nameof(aggregator));
                _aggregator = aggregator;
            }

            /// <inheritdoc cref="TracesGraphNodesAggregator.AggregateNonStretchableNeighboringNodes"/>
            public NonStretchableTracesGraphNodes AggregateNonStretchableNeighboringNodes(ITracesGraphNodeProvider graph, IJointNode nonStretchableNode) =>
                _aggregator.AggregateNonStretchableNeighboringNodes(graph, nonStretchableNode);

            /// <inheritdoc cref="TracesGraphNodesAggregator.AggregateNonStretchableNeighboringNodesToGroupedNode"/>
            public IGroupedJointNode AggregateNonStretchableNeighboringNodesToGroupedNode(ITracesGraphNodeProvider graph, ReadOnlyList<ITracesGraphNode> nonStretchableNodes) =>
                _aggregator.AggregateNonStretchableNeighboringNodesToGroupedNode(graph, nonStretchableNodes);

            /// <summary>
            /// Returns the aggregator to the pool.
            /// </summary>
            public void Dispose() => Pool.Return(_aggregator);
        }
    }
}
