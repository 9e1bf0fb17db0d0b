using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using ReadOnlyList = Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.AssociativityObjects.ITracesGraphNode>;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Object for aggregating <see cref="ITracesGraphNode"/> instancies
    /// </summary>
    internal sealed class TracesGraphNodesAggregator
    {
        /// <summary>
        /// Set of joints which were aggregated
        /// </summary>
        private HashSet<IJointNode> _aggregatedJoints = new();

        /// <summary>
        /// Set of traces which were aggregated
        /// </summary>
        private HashSet<ITraceNode> _aggregatedTraces = new();

        /// <summary>
        /// Technical instances
        /// </summary>
        private readonly Stack<IJointNode> _jointsToBeProcessed = new();
        /// <summary>
        /// Maps a far joint to the first trace found that leads to it. A second trace to the same
        /// joint shows a closed loop between the two joints.
        /// </summary>
        private readonly Dictionary<IJointNode, ITraceNode> _candidatesForClosedTraces = new();

        /// <summary>
        /// Aggregates the collection of nodes
        /// We must keep joints on the one branch of neighboring nodes in the set,
        /// but the other joints must be changed by the trace.
        /// </summary>
        /// <param name="graph">Graph to aggregate nodes from</param>
        /// <param name="nonStretchableNode">Joint node to start aggregation from</param>
        /// <returns>Collection of traces to be changed</returns>
        public NonStretchableTracesGraphNodes AggregateNonStretchableNeighboringNodes(ITracesGraphNodeProvider graph, IJointNode nonStretchableNode)
        {
            Guard.ThrowIf.Argument.IsNull(graph, nameof(graph));
            Guard.ThrowIf.Argument.IsNull(nonStretchableNode, nameof(nonStretchableNode));

            // The aggregator's state is reused between calls, so it must be reset before each run.
            ClearState();
            AddJointsToBeProcessed(graph, nonStretchableNode);
            AggregateNodes(graph);

            // The returned struct wraps the aggregator's own sets, so a later call on this
            // instance clears them and changes this result.
            return new NonStretchableTracesGraphNodes(_aggregatedJoints, _aggregatedTraces);
        }

        /// <summary>
        /// Aggregates multiple nodes to one node which can scale trace to neighbors on both sides
        /// </summary>
        /// <param name="graph">Graph to aggregate nodes from</param>
        /// <param name="nonStretchableNodes">Nodes to start aggregation from</param>
        public IGroupedJointNode AggregateNonStretchableNeighboringNodesToGroupedNode(ITracesGraphNodeProvider graph, ReadOnlyList nonStretchableNodes)
        {
            Guard.ThrowIf.Argument.IsNull(graph, nameof(graph));
            Guard.ThrowIf.Argument.IsStructNotInitialized(nonStretchableNodes.IsValid, nameof(nonStretchableNodes));

            // The state is reset first; the sets from the previous grouped call were replaced, so
            // clearing here cannot touch a result already handed out.
            ClearState();
            AddJointsToBeProcessed(graph, nonStretchableNodes);
            AggregateNodes(graph);
            // Traces given directly as start nodes are added even when the flood fill did not
            // reach them, for example a trace with a single joint.
            AggregateNodesWhichAreTraces(nonStretchableNodes);

            var result = new GroupedJointNode(_aggregatedJoints, _aggregatedTraces);

            // New sets are needed because GroupedJointNode keeps the current sets by reference;
            // clearing them would empty the result already returned.
            _aggregatedJoints = new HashSet<IJointNode>(); //We cannot cleat because GroupedJointNode constructor holds a reference to those traces and sees them evaluated by enumeration itself as empty.
            _aggregatedTraces = new HashSet<ITraceNode>();

            return result;
        }

        /// <summary>
        /// Aggregates nodes which are traces
        /// </summary>
        /// <param name="nonStretchableNodes">Nodes collection</param>
        private void AggregateNodesWhichAreTraces(ReadOnlyList nonStretchableNodes)
        {
            // Any non-trace items in the list are ignored here; they were already handled as start
            // joints.
            foreach (var item in nonStretchableNodes)
            {
                AggregateNodeIfIsTrace(item);
            }
        }

        /// <summary>
        /// Aggregates node to a trace collection if it is a trace.
        /// </summary>
        /// <param name="node">Node to aggregate.</param>
        private void AggregateNodeIfIsTrace(ITracesGraphNode node)
        {
            if (node is ITraceNode traceNode)
            {
                _aggregatedTraces.Add(traceNode);
            }
        }

        /// <summary>
        /// Aggregates nodes
        /// </summary>
        /// <param name="graph">Graph to aggregate nodes from</param>
        private void AggregateNodes(ITracesGraphNodeProvider graph)
        {
            // Using flood fill algorithm to traverse and aggregate nodes
            while (_jointsToBeProcessed.Count != 0)
            {
                var jointNode = _jointsToBeProcessed.Pop();
                // A joint reached more than once is expanded only the first time it is popped.
                if (!_aggregatedJoints.Add(jointNode))
                    continue;

                foreach (var traceNode in graph.GetNeighborsWithConnection(jointNode))
                {
                    var (traceItem, _) = traceNode;
                    // A trace already taken is skipped, so it is not examined again from its other
                    // end.
                    if (_aggregatedTraces.Contains(traceItem))
                        continue;

                    var jointsConnected = graph.GetNeighborsWithConnection(traceItem);
                    //Добавляем в посещённые даже разомкнутые траектории, потому что при соединении могут образоваться замкнутые тректории,
                    //сдвинув обе вершины надо будет.
                    // But there may be open traces that we need to aggregate too
                    // because we need to move both points of the closed trace if connection creates closed trace.
                    if (jointsConnected.Count != 1)
                    {
                        // This compares references and picks the first joint that differs. A trace
                        // whose joints are all the current joint gives null.
                        var otherJoint = jointsConnected.FirstOrDefault(item => item.Node != jointNode)?.Node;
                        // A trace with no other joint, such as a self loop, belongs to this branch
                        // and is taken as it is.
                        if (otherJoint is null)
                        {
                            _aggregatedTraces.Add(traceItem);
                            continue;
                        }

                        // Both ends are already in the group, so the trace closes a loop inside it
                        // and must move with it.
                        if (_aggregatedJoints.Contains(otherJoint))
                        {
                            _aggregatedTraces.Add(traceItem);
                            continue;
                        }
                        // The first trace to an unvisited joint is only remembered; that joint is
                        // not expanded yet.
                        if (!_candidatesForClosedTraces.TryGetValue(otherJoint, out var closedTraceCandidate))
                        {
                            _candidatesForClosedTraces[otherJoint] = traceItem;
                            continue;
                        }

                        //We got a pair of traces connecting the same pair of joints,
                        //so we should decide whether or not to take the second trace into account
                        //considering if they are sufficient to identify edge properly.

                        var axis1 = closedTraceCandidate.GetNormalizedAxis(); //direction of the trace axis
                        var axis2 = traceItem.GetNormalizedAxis(); //direction of the trace axis
                        // Two parallel traces between the same pair of joints do not fix the edge,
                        // so the far joint is left out; 1e-5 is the tolerance.
                        if (axis1.IsParallel(axis2, 1e-5))
                        {
                            continue;
                        }

                        // Two non-parallel traces to the same joint pull that joint into the
                        // group. The traces themselves are added later, when both ends are
                        // aggregated.
                        _jointsToBeProcessed.Push(otherJoint);
                        continue;
                    }

                    _aggregatedTraces.Add(traceItem);
                }
            }
        }

        /// <summary>
        /// Adds joints from the collectin of nodes to be processed in to a stack
        /// </summary>
        /// <param name="graph">Graph to search neighbors from</param>
        /// <param name="nonStretchableNodes">Traces nodes collection</param>
        private void AddJointsToBeProcessed(ITracesGraphNodeProvider graph, ReadOnlyList nonStretchableNodes)
        {
            foreach (var nonStretchableNode in nonStretchableNodes)
            {
                AddJointsToBeProcessed(graph, nonStretchableNode);
            }
        }

        /// <summary>
        /// Adds node joints or self to be processed if is joint
        /// </summary>
        /// <param name="graph">Graph to search neighbors from</param>
        /// <param name="node">Trace or joint node</param>
        private void AddJointsToBeProcessed(ITracesGraphNodeProvider graph, ITracesGraphNode node)
        {
            switch (node)
            {
                case IJointNode jointNode:
                    {
                        // A start joint is pushed as it is; duplicates are dropped later by the
                        // aggregated set.
                        _jointsToBeProcessed.Push(jointNode);
                        break;
                    }

                case ITraceNode traceNode:
                    {
                        // A start trace contributes all of its joints as start points, while the
                        // trace itself is added only by the grouped path.
                        foreach (var item in graph.GetNeighborsWithConnection(traceNode))
                        {
                            var (jointItem, _) = item;
                            _jointsToBeProcessed.Push(jointItem);
                        }
                        break;
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(node), "Invalid traces graph node type");
                    }
            }
        }

        /// <summary>
        /// Clears the state
        /// </summary>
        private void ClearState()
        {
            // These are the same set instances the last NonStretchableTracesGraphNodes result
            // refers to, so that result becomes empty.
            _aggregatedJoints.Clear();
            _aggregatedTraces.Clear();

            _jointsToBeProcessed.Clear();
            _candidatesForClosedTraces.Clear();
        }

        /// <summary>
        /// Object node with grouped collection of joints and traces for them
        /// </summary>
        /// <remarks>May have more than one linked object as it groups multiple nodes into one</remarks>
        private sealed class GroupedJointNode : IGroupedJointNode
        {
            /// <summary>
            /// Joints
            /// </summary>
            private readonly HashSet<IJointNode> _joints;

            /// <summary>
            /// Traces
            /// </summary>
            private readonly HashSet<ITraceNode> _traces;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="joints">Nested joints</param>
            /// <param name="traces">Nested traces</param>
            internal GroupedJointNode(HashSet<IJointNode> joints, HashSet<ITraceNode> traces)
            {
                Guard.ThrowIf.Argument.IsNull(joints, nameof(joints));
                Guard.ThrowIf.Argument.IsNull(traces, nameof(traces));

                _joints = joints;
                _traces = traces;
            }

            /// <summary>
            /// All linked object identifiers
            /// </summary>
            public IEnumerable<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> LinkedObjects => _joints.Concat<ITracesGraphNode>(_traces).SelectMany(item => item.LinkedObjects);

            /// <inheritdoc/>
            public int LinkedObjectCount => _joints.Aggregate(0, (count, joint) => count + joint.LinkedObjectCount) + _traces.Count;

            /// <inheritdoc />
            public Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<IJointNode> Joints => _joints;

            /// <inheritdoc />
            public Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<ITraceNode> Traces => _traces;
        }
    }
}
