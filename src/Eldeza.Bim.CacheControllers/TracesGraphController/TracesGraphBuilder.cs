/*
 * Builds a two-sided graph of joints and traces. _nodes maps each product instance id to the node
 * that owns it; after joints are merged, several ids map to the same joint. Two adjacency builders
 * hold, for each joint, its traces and, for each trace, its joints, each entry with the connection
 * position; AddEdge writes both directions so the two sides stay symmetric.
 * CombineTwoJointsWithoutTraces and CombineNodes fold joints and non-stretchable traces into one
 * owner joint and repoint ids and edges to it. MoveToTracesGraph turns the collected dictionaries
 * into a TracesGraph.
 */
namespace Eldeza.Bim.CacheControllers.TracesGraphController;

using Eldeza.AssociativityObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

internal sealed class TracesGraphBuilder : ITracesGraphNodeProvider
{
    internal TracesGraphBuilder()
    {
        _nodes = ConstantDictionary.CreateBuilder<ProductInstanceId, ITracesGraphNode>(capacity: 0);
        _nonStretchableNodes = ConstantDictionary.CreateBuilder<ProductInstanceId, ITraceNode>(capacity: 0);
    }

    internal void AddNode<T>(ProductInstanceId id, T node) where T : ITracesGraphNode
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // Registers the id, then makes sure the node has an adjacency entry; TryAdd keeps any
        // existing list, so a node registered under several ids still has a single list.
        _nodes.Add(id, node);

        switch (node)
        {
            // Joints are tested first, so a node matching both interfaces would be treated as a
            // joint.
            case IJointNode jointNode:
                _neighborsOfJointsBuilder.TryAdd(jointNode);
                break;

            case ITraceNode traceNode:
                _neighborsOfTracesBuilder.TryAdd(traceNode);
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(node), "Traces graph node has invalid type");
        }
    }

    /// <summary>
    /// Registers the node under each of its linked object ids; a trace part node links none, so it
    /// never enters _nodes this way.
    /// </summary>
    private void AddNode(ITracesGraphNode node)
    {
        foreach (var id in node.LinkedObjects)
        {
            AddNode(id, node);
        }
    }

    internal bool TryGetNode<T>(
        ProductInstanceId id,
#nullable disable
        [MaybeNullWhen(false)] out T result)
#nullable restore
        where T : class, ITracesGraphNode
    {
        if (_nodes.TryGetValue(id, out var node))
        {
            // An id held by a node of another type yields false with a null result, the same as a
            // missing id.
            result = node as T;
            return result is not null;
        }
        result = null;
        return false;
    }

    internal void TryAddNode<T>(ProductInstanceId id, Func<ProductInstanceId, T> createNode)
        where T : ITracesGraphNode
    {
        Guard.ThrowIf.Argument.IsNull(createNode);

        // The factory runs only for a new id, so no node is built for an id that is already
        // registered.
        if (!_nodes.ContainsKey(id))
        {
            AddNode(id, createNode(id));
        }
    }

    internal void CombineTwoJointsWithoutTraces(JointNode victim, JointNode owner)
    {
        Guard.ThrowIf.Argument.IsNull(victim);
        Guard.ThrowIf.Argument.IsNull(owner);
        // Both joints must still have no traces attached.
        Guard.ThrowIf.Invariant.Failed(_neighborsOfJointsBuilder[victim].Count == 0, "_neighborsBuilder[victim].Count == 0");
        Guard.ThrowIf.Invariant.Failed(_neighborsOfJointsBuilder[owner].Count == 0, "_neighborsBuilder[owner].Count == 0");

        if (victim == owner)
        {
            return;
        }

        // Every id of the victim is pointed at the owner before the victim's objects are moved
        // over, and the victim's adjacency entry is dropped.
        foreach(var id in victim.LinkedObjects)
        {
            _nodes[id] = owner;
        }
        owner.AddObjects(victim);

        _neighborsOfJointsBuilder.Remove(victim);
    }

    internal void CombineNodes(NonStretchableTracesGraphNodes nonStretchableNodes)
    {
        // Outside trace neighbors are gathered first, while the adjacency still holds every joint
        // and trace of the group.
        var neighbors = this.GetTraceNeighborsForJoints(nonStretchableNodes.Joints.AsReadOnly(), nonStretchableNodes.Traces.AsReadOnly()).ToList();
        // The group's first joint becomes the owner; the cast requires it to be a JointNode.
        var owner = (JointNode)nonStretchableNodes.Joints.First();
        foreach (var otherJoint in nonStretchableNodes.Joints)
        {
            if (otherJoint != owner)
            {
                owner.AddObjects(otherJoint);
                _neighborsOfJointsBuilder.Remove(otherJoint);
            }
        }

        foreach (var trace in nonStretchableNodes.Traces)
        {
            // Each trace's objects are absorbed into the owner; only traces with an id are
            // recorded as non-stretchable, so trace part nodes are not.
            owner.AddObjects(trace.LinkedObjects);
            _neighborsOfTracesBuilder.Remove(trace);
            if (trace.TryGetId(out var id))
            {
                _nonStretchableNodes[id] = trace;
            }
        }

        // After merging, every id in the owner, including former trace ids, resolves to the owner
        // joint.
        foreach (var id in owner.LinkedObjects)
        {
            _nodes[id] = owner;
        }

        // The owner's adjacency is replaced by the outside neighbors found before merging.
        _neighborsOfJointsBuilder[owner] = neighbors;
        var removedJoints = nonStretchableNodes.Joints.AsReadOnly();

        foreach (var neighbor in neighbors)
        {
            var neighborsOfTrace = _neighborsOfTracesBuilder[neighbor.Node];
            // removedJoints includes the owner itself, so an old edge to the owner is replaced as
            // well, and the new edge keeps the original connection position.
            neighborsOfTrace.UnorderedRemove(item => removedJoints.Contains(item.Node));
            neighborsOfTrace.Add(new(owner, neighbor.ConnectionPosition));
        }
    }

    internal T GetNode<T>(ProductInstanceId id) where T : ITracesGraphNode
    {
        // A node of another type fails the cast with InvalidCastException; TryGetNode is the
        // non-throwing form.
        return (T)_nodes[id];
    }

    internal void AddEdge(
        ITraceNode trace,
        IJointNode joint,
        Position3D connectionPosition)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        Guard.ThrowIf.Argument.IsNull(joint);

        // Writing both directions keeps the edge visible from the trace and from the joint, with
        // the same position.
        AddNeighbors(_neighborsOfTracesBuilder, trace, joint, connectionPosition);
        AddNeighbors(_neighborsOfJointsBuilder, joint, trace, connectionPosition);
    }

    internal TracesGraph MoveToTracesGraph() =>
        new(
            _nodes.MoveToConstant(),
            _neighborsOfTracesBuilder.MoveToNeighbors(),
            _neighborsOfJointsBuilder.MoveToNeighbors(),
            _nonStretchableNodes.MoveToConstant());

    public bool TryGetNode(ProductInstanceId id, [MaybeNullWhen(false)] out ITracesGraphNode result) =>
        _nodes.TryGetValue(id, out result);

    public bool HasNodeNeighbors(ITracesGraphNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return GetNeighbors(node).Any();
    }

    public IEnumerable<ITracesGraphNode> GetNeighbors(ITracesGraphNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // The node must be a joint or a trace; any other type is rejected.
        return node switch
        {
            IJointNode jointNode => _neighborsOfJointsBuilder[jointNode].Select(item => (ITracesGraphNode)item.Node),
            ITraceNode traceNode => _neighborsOfTracesBuilder[traceNode].Select(item => (ITracesGraphNode)item.Node),
            _ => throw new ArgumentOutOfRangeException(nameof(node), "Traces graph node has invalid type"),
        };
    }

    public ReadOnlyList<ConnectedTracesGraphNode<IJointNode>> GetNeighborsWithConnection(ITraceNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return (ReadOnlyList<ConnectedTracesGraphNode<IJointNode>>)_neighborsOfTracesBuilder[node];
    }

    public ReadOnlyList<ConnectedTracesGraphNode<ITraceNode>> GetNeighborsWithConnection(IJointNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return (ReadOnlyList<ConnectedTracesGraphNode<ITraceNode>>)_neighborsOfJointsBuilder[node];
    }

    internal bool IsTraceClosedByNeighbors(ITraceNode trace)
    {
        Guard.ThrowIf.Argument.IsNull(trace);

        // A trace counts as closed once it has exactly two joints, one for each end.
        return _neighborsOfTracesBuilder[trace].Count == 2;
    }

    internal bool TryGetNeighborByPosition(
        ITraceNode trace,
        in Position3D neighborPosition,
        [MaybeNullWhen(false)] out IJointNode result)
    {
        Guard.ThrowIf.Argument.IsNull(trace);

        var neighbors = _neighborsOfTracesBuilder[trace];
        foreach (var neighbor in neighbors)
        {
            // Positions match within Meter.Epsilon, so small numeric differences still count as
            // the same point; the first match wins.
            if (neighbor.ConnectionPosition.Equals(neighborPosition, Meter.Epsilon))
            {
                result = neighbor.Node;

                return true;
            }
        }

        result = null;

        return false;
    }

    internal bool ContainsNode(IJointNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return _neighborsOfJointsBuilder.ContainsNode(node);
    }

    private void AddNeighbors<TTarget, TNeighbor>(
        TracesGraphNeighborsBuilder<TTarget, TNeighbor> neighborsOfTarget,
        TTarget targetNode,
        TNeighbor neighborNode,
        in Position3D connectionPosition)
        where TTarget : ITracesGraphNode
        where TNeighbor : ITracesGraphNode
    {
        // The first edge for a node creates its list and registers the node in _nodes under its
        // ids; later edges only append.
        if (!neighborsOfTarget.TryGetNeighbors(targetNode, out var neighbors))
        {
            neighbors = new();
            // The list is stored before AddNode runs, so the TryAdd inside AddNode finds it and
            // keeps it instead of adding an empty one.
            neighborsOfTarget[targetNode] = neighbors;
            AddNode(targetNode);
        }

        neighbors.Add(new(neighborNode, connectionPosition));
    }

    private readonly TracesGraphNeighborsBuilder<IJointNode, ITraceNode> _neighborsOfJointsBuilder = new();

    private readonly TracesGraphNeighborsBuilder<ITraceNode, IJointNode> _neighborsOfTracesBuilder = new();

    private ConstantDictionary<ProductInstanceId, ITracesGraphNode>.Builder _nodes;

    /// <summary>
    /// Maps the id of each trace merged by CombineNodes to its trace node.
    /// </summary>
    private ConstantDictionary<ProductInstanceId, ITraceNode>.Builder _nonStretchableNodes;
}
