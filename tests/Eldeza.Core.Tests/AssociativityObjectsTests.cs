/*
 * Builds small TracesGraphs by hand from test Joint and Trace nodes and checks
 * TracesGraphNodesAggregator. Every trace runs from the origin to its given point, so _straight
 * points along X, _bent along the X-Y diagonal and _open along Y. Two joints joined by traces of
 * different directions are gathered together with every trace at the start joint, while joints
 * joined only by parallel traces are not. The grouped-node test uses a deferred graph and checks
 * both the group's traces and its linked-object count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.AssociativityObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The traces graph (Eldeza.AssociativityObjects): joints that must move together are gathered from a non-stretchable one.
/// </summary>
public sealed class AssociativityObjectsTests
{
    private readonly Joint _start = new(), _far = new();
    /// <summary>
    /// _open is joined to _start only, so it is an open trace hanging off the start joint.
    /// </summary>
    private readonly Trace _straight = new(P(1, 0)), _bent = new(P(1, 1)), _open = new(P(0, 1));

    [Fact]
    public void Joints_joined_by_two_traces_of_different_directions_move_together_with_their_open_traces()
    {
        var graph = Graph((_straight, new[] { _start, _far }), (_bent, new[] { _start, _far }), (_open, new[] { _start }));

        // Starting from _start, the aggregator is expected to return both joints and all three
        // traces.
        var nodes = new TracesGraphNodesAggregator().AggregateNonStretchableNeighboringNodes(graph, _start);

        Assert.True(nodes.Joints.SetEquals(new IJointNode[] { _start, _far }));
        Assert.True(nodes.Traces.SetEquals(new ITraceNode[] { _straight, _bent, _open }));
    }

    [Fact]
    public void Joints_joined_by_parallel_traces_only_do_not_move_together()
    {
        var longer = new Trace(P(2, 0));
        // longer points the same way as _straight but twice as far, so the two traces are parallel
        // and differ only in length.
        var graph = Graph((_straight, new[] { _start, _far }), (longer, new[] { _start, _far }));

        var nodes = new TracesGraphNodesAggregator().AggregateNonStretchableNeighboringNodes(graph, _start);

        // Only the start joint comes back and no trace, so parallel traces alone do not tie _far
        // to _start.
        Assert.True(nodes.Joints.SetEquals(new IJointNode[] { _start }));
        Assert.True(nodes.Traces.IsEmpty);
    }

    [Fact]
    public void A_grouped_node_takes_the_given_traces_and_keeps_its_nodes_after_the_next_grouping()
    {
        // CreateDeferred takes a factory lambda instead of a ready graph.
        var graph = TracesGraph.CreateDeferred(() => Graph((_straight, new[] { _start, _far }), (_bent, new[] { _start, _far }), (_open, new[] { _start })));
        var aggregator = new TracesGraphNodesAggregator();

        var group = aggregator.AggregateNonStretchableNeighboringNodesToGroupedNode(graph, new List<ITracesGraphNode> { _open });
        // A second grouping starting from _far follows; the first group is checked afterwards to
        // show it keeps its nodes.
        aggregator.AggregateNonStretchableNeighboringNodesToGroupedNode(graph, new List<ITracesGraphNode> { _far });

        Assert.True(group.Traces.SetEquals(new ITraceNode[] { _straight, _bent, _open }));
        // 2 joints × LinkedObjectCount 2 + 3 traces × LinkedObjectCount 1 = 4 + 3 = 7.
        Assert.Equal(2 * 2 + 3, group.LinkedObjectCount);
        // A new Joint that is not in the graph makes GetNeighbors throw KeyNotFoundException
        // rather than return no neighbours.
        Assert.Throws<KeyNotFoundException>(() => graph.GetNeighbors(new Joint()));
    }

    /// <summary>
    /// Builds a point in the z = 0 plane from metre values.
    /// </summary>
    private static Position3D P(double x, double y) => new(x.FromMeter(), y.FromMeter(), 0.0.FromMeter());

    /// <summary>
    /// The first and last arguments are empty id maps. The second maps each trace to its joints,
    /// and the third inverts that by grouping (trace, joint) pairs by joint; in the first test this
    /// gives _start → [_straight, _bent, _open] and _far → [_straight, _bent]. Every connection
    /// position is Position3D.Zero, so only the traces' axes carry geometry.
    /// </summary>
    private static TracesGraph Graph(params (Trace Trace, Joint[] Joints)[] edges) => new(
        ConstantDictionary<ProductInstanceId, ITracesGraphNode>.Empty,
        edges.ToConstantDictionary(edge => (ITraceNode)edge.Trace,
            edge => (IReadOnlyList<ConnectedTracesGraphNode<IJointNode>>)edge.Joints.Select(joint => new ConnectedTracesGraphNode<IJointNode>(joint, Position3D.Zero)).ToList()),
        edges.SelectMany(edge => edge.Joints, (edge, joint) => (edge.Trace, Joint: joint)).GroupBy(pair => pair.Joint).ToConstantDictionary(group => (IJointNode)group.Key,
            group => (IReadOnlyList<ConnectedTracesGraphNode<ITraceNode>>)group.Select(pair => new ConnectedTracesGraphNode<ITraceNode>(pair.Trace, Position3D.Zero)).ToList()),
        ConstantDictionary<ProductInstanceId, ITraceNode>.Empty);

    private sealed class Joint : IJointNode
    {
        public IEnumerable<ProductInstanceId> LinkedObjects => Array.Empty<ProductInstanceId>();
        /// <summary>
        /// Two linked objects per joint, a value the count test relies on.
        /// </summary>
        public int LinkedObjectCount => 2;
    }

    /// <summary>
    /// The axis runs from the origin to end, and TryGetId returns false, so the trace has no
    /// product id.
    /// </summary>
    private sealed class Trace(Position3D end) : ITraceNode
    {
        public IEnumerable<ProductInstanceId> LinkedObjects => Array.Empty<ProductInstanceId>();
        public int LinkedObjectCount => 1;
        public Eldeza.ModelsRepository.BasicData.ConnectionPointParameters BeginTrace => default;
        public Eldeza.ModelsRepository.BasicData.ConnectionPointParameters EndTrace => default;
        public Position3D BeginAxis => Position3D.Zero;
        public Position3D EndAxis => end;
        public bool TryGetId(out ProductInstanceId id)
        {
            id = default;
            return false;
        }
    }
}
