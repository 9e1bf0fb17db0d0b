using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JointConnections = System.Collections.Generic.IReadOnlyList<Eldeza.AssociativityObjects.ConnectedTracesGraphNode<Eldeza.AssociativityObjects.IJointNode>>;
using TraceConnections = System.Collections.Generic.IReadOnlyList<Eldeza.AssociativityObjects.ConnectedTracesGraphNode<Eldeza.AssociativityObjects.ITraceNode>>;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Class providing an abstraction over the associativity graph from shared elements
    /// </summary>
    public sealed class TracesGraph : ITracesGraphNodeProvider
    {
        /// <summary>
        /// Content holder
        /// </summary>
        private readonly Lazy<Content> _content;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nodes">
        /// Dictionary with product instance id as the key
        /// and traces or joints as the values
        /// </param>
        /// <param name="neighborsOfTraces">
        /// Dictionary with trace node as the key
        /// and one ore more joints as the values
        /// </param>
        /// <param name="neighborsOfJoints">
        /// Dictionary with joint node as the key
        /// and one ore more traces as the values
        /// </param>
        /// <param name="nonStretchableTraces">
        /// Dictionary with traces that cannot be used to link to others
        /// due to constraints on both of their joint nodes
        /// </param>
        public TracesGraph(
            ConstantDictionary<ProductInstanceId, ITracesGraphNode> nodes,
            ConstantDictionary<ITraceNode, JointConnections> neighborsOfTraces,
            ConstantDictionary<IJointNode, TraceConnections> neighborsOfJoints,
            ConstantDictionary<ProductInstanceId, ITraceNode> nonStretchableTraces)
        {
            // The guards run in reverse order of the parameters, so when several arguments are
            // uninitialized, the error names nonStretchableTraces first.
            Guard.ThrowIf.Argument.IsStructNotInitialized(nonStretchableTraces.IsValid, nameof(nonStretchableTraces));
            Guard.ThrowIf.Argument.IsStructNotInitialized(neighborsOfJoints.IsValid, nameof(neighborsOfJoints));
            Guard.ThrowIf.Argument.IsStructNotInitialized(neighborsOfTraces.IsValid, nameof(neighborsOfTraces));
            Guard.ThrowIf.Argument.IsStructNotInitialized(nodes.IsValid, nameof(nodes));

            // Wraps already built content in a Lazy so eager and deferred graphs share one access
            // path; reading Value here costs nothing.
            _content = new(new Content(nodes, neighborsOfTraces, neighborsOfJoints, nonStretchableTraces));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="createGraphOrEmpty">Function providing actual graph</param>
        private TracesGraph(Func<TracesGraph> createGraphOrEmpty)
        {
            // The factory runs only on first access to any dictionary, and only its content is
            // kept. Returning Empty or another deferred graph works, because reading its _content
            // forces that graph too.
            _content = new(() => createGraphOrEmpty()._content.Value);
        }

        /// <summary>
        /// Dictionary with trace node as the key
        /// and one ore more joints as the values
        /// </summary>
        internal ConstantDictionary<ITraceNode, JointConnections> NeighborsOfTraces => _content.Value.NeighborsOfTraces;

        /// <summary>
        /// Dictionary with joint node as the key
        /// and one ore more traces as the values
        /// </summary>
        internal ConstantDictionary<IJointNode, TraceConnections> NeighborsOfJoints => _content.Value.NeighborsOfJoints;

        /// <summary>
        /// Dictionary with product instance id as the key
        /// and traces or joints as the values
        /// </summary>
        internal ConstantDictionary<ProductInstanceId, ITracesGraphNode> Nodes => _content.Value.Nodes;

        /// <summary>
        /// Dictionary with traces that cannot be used to link to others
        /// due to constraints on both of their joint nodes
        /// </summary>
        internal ConstantDictionary<ProductInstanceId, ITraceNode> NonStretchableTraces => _content.Value.NonStretchableTraces;

        /// <summary>
        /// Creates the graph but without forcing its construction
        /// It will be constructed on first reference to it
        /// </summary>
        /// <param name="createGraphOrEmpty">Function providing actual graph</param>
        public static TracesGraph CreateDeferred(Func<TracesGraph> createGraphOrEmpty)
        {
            // The null check runs now rather than on first use, so a missing factory fails where
            // the graph is created.
            Guard.ThrowIf.Argument.IsNull(createGraphOrEmpty, nameof(createGraphOrEmpty));

            return new(createGraphOrEmpty);
        }

        /// <summary>
        /// Forces construction if created graph is deferred, otherwise does nothing.
        /// </summary>
        public void EnsureBuilt() => _ = _content.Value;

        /// <summary>
        /// Tries to get the non stretchable trace by its product instance id
        /// </summary>
        /// <param name="id">Product instance id</param>
        public bool TryGetNonStretchableTrace(ProductInstanceId id, [MaybeNullWhen(false)] out ITraceNode nonStretchableTrace)
        {
            // Forces a deferred graph to build; an unknown id returns false instead of throwing.
            return NonStretchableTraces.TryGetValue(id, out nonStretchableTrace);
        }

        /// <inheritdoc/>
        public bool HasNodeNeighbors(ITracesGraphNode node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // A node that is missing from the neighbour dictionaries makes the indexer throw here
            // instead of returning false.
            return GetNeighbors(node).Any();
        }

        /// <inheritdoc/>
        public IEnumerable<ITracesGraphNode> GetNeighbors(ITracesGraphNode node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // The indexers require the node to be a key in the graph; an unknown node throws
            // rather than giving an empty sequence.
            return node switch
            {
                IJointNode jointNode => NeighborsOfJoints[jointNode].Select(item => item.Node),
                ITraceNode traceNode => NeighborsOfTraces[traceNode].Select(item => item.Node),
                _ => throw new System.ArgumentOutOfRangeException(nameof(node), "Traces graph node has invalid type"),
            };
        }

        /// <inheritdoc/>
        public bool TryGetNode(ProductInstanceId id, [MaybeNullWhen(false)] out ITracesGraphNode result)
        {
            return Nodes.TryGetValue(id, out result);
        }

        /// <summary>
        /// Returns joints with connection type position connected to the given trace node
        /// </summary>
        /// <param name="node">Trace node to get neighbors</param>
        public ReadOnlyList<ConnectedTracesGraphNode<IJointNode>> GetNeighborsWithConnection(ITraceNode node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // Copies the connections into a read-only list, so callers get the connection
            // positions and not just the nodes.
            return NeighborsOfTraces[node].ToReadOnly();
        }

        /// <summary>
        /// Returns traces with connection type position connected to the given joint node
        /// </summary>
        /// <param name="node">Joint node to get neighbors</param>
        public ReadOnlyList<ConnectedTracesGraphNode<ITraceNode>> GetNeighborsWithConnection(IJointNode node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            return NeighborsOfJoints[node].ToReadOnly();
        }

        /// <summary>
        /// Empty graph
        /// </summary>
        public static TracesGraph Empty { get; } = new TracesGraph(
            ConstantDictionary<ProductInstanceId, ITracesGraphNode>.Empty,
            ConstantDictionary<ITraceNode, JointConnections>.Empty,
            ConstantDictionary<IJointNode, TraceConnections>.Empty,
            ConstantDictionary<ProductInstanceId, ITraceNode>.Empty);

        /// <summary>
        /// Content of the graph
        /// </summary>
        /// <param name="Nodes">
        /// Dictionary with product instance id as the key
        /// and traces or joints as the values
        /// </param>
        /// <param name="NeighborsOfTraces">
        /// Dictionary with trace node as the key
        /// and one ore more joints as the values
        /// </param>
        /// <param name="NeighborsOfJoints">
        /// Dictionary with joint node as the key
        /// and one ore more traces as the values
        /// </param>
        /// <param name="NonStretchableTraces">
        /// Dictionary with traces that cannot be used to link to others
        /// due to constraints on both of their joint nodes
        /// </param>
        private sealed record Content(
            ConstantDictionary<ProductInstanceId, ITracesGraphNode> Nodes,
            ConstantDictionary<ITraceNode, JointConnections> NeighborsOfTraces,
            ConstantDictionary<IJointNode, TraceConnections> NeighborsOfJoints,
            ConstantDictionary<ProductInstanceId, ITraceNode> NonStretchableTraces);
    }
}
