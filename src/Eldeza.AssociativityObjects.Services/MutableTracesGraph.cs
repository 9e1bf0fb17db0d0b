/*
 * Holds a TracesGraph together with one target node and records pending offsets for traces and
 * joints, so that a move can be worked out and checked before it is applied. TryCreate picks the
 * target. For a single selected product instance it uses that object's node, or a non-stretchable
 * trace with an end at the origin. For several selected objects it folds their nodes into one
 * grouped joint and keeps the objects that have no graph node. Neighbor queries map joints
 * belonging to the group onto the target and shift connection positions by any recorded joint
 * offset. GetTransformedObjects reports the recorded offsets, and IsGraphConsistent checks that
 * the joint offsets and trace end offsets agree.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects.Services;

internal sealed partial class MutableTracesGraph
{
    /// <summary>
    /// Accumulated displacement of a trace's two ends; both start at zero, so an end that never
    /// moves keeps a zero offset.
    /// </summary>
    private sealed class TraceOffsets
    {
        internal TraceOffsets() 
        {
            BeginOffset = SpaceVector.Zero;
            EndOffset = SpaceVector.Zero;
        }

        internal SpaceVector BeginOffset { get; set; }
        
        internal SpaceVector EndOffset { get; set; }
    }

    private readonly TracesGraph _graph;
    /// <summary>
    /// Traces with at least one moved end, keyed by node; IsGraphConsistent checks its entries
    /// against _changedJoints.
    /// </summary>
    private readonly Dictionary<ITraceNode, TraceOffsets> _changedTraces = new();
    /// <summary>
    /// Selected objects with no node in the graph; they are reported with the target joint's
    /// offset.
    /// </summary>
    private readonly ConstantList<ProductInstanceOrFamilyId> _objectsWithoutConnections;
    /// <summary>
    /// Offset recorded for each moved joint; GetNeighbors(IJointNode) adds it to every connection
    /// position of that joint.
    /// </summary>
    private readonly Dictionary<IJointNode, SpaceVector> _changedJoints = new();
    /// <summary>
    /// Cached in the constructor because TargetNode never changes; it lets
    /// GetTargetNodeIfJointIsPartOfGroup return early.
    /// </summary>
    private readonly bool _targetNodeIsGrouped;

    private MutableTracesGraph(TracesGraph graph, ITracesGraphNode targetNode)
        : this(graph, targetNode, ConstantList<ProductInstanceOrFamilyId>.Empty)
    {
    }
    
    private MutableTracesGraph(TracesGraph graph, ITracesGraphNode targetNode,
        ConstantList<ProductInstanceOrFamilyId> objectsWithoutConnections)
    {
        TargetNode = targetNode;
        _graph = graph;
        _targetNodeIsGrouped = TargetNode is IGroupedJointNode;
        _objectsWithoutConnections = objectsWithoutConnections;
    }
    
    internal ITracesGraphNode TargetNode { get; }

    internal IEnumerable<ConnectedTracesGraphNode<IJointNode>> GetNeighbors(ITraceNode trace)
    {
        // Each joint that belongs to the grouped target is reported as the group itself. The
        // connection position is passed through without any offset.
        foreach (var (node, connectionPosition) in _graph.GetNeighborsWithConnection(trace))
        {
            yield return new ConnectedTracesGraphNode<IJointNode>(GetTargetNodeIfJointIsPartOfGroup(node),
                connectionPosition);
        }
    }

    /// <summary>
    /// Функция используется в обработке узлов, когда в запросе указан не сам целевой узел, а его часть.
    /// Возвращает в этом случае целевой узел, иначе переданный node.
    /// </summary>
    /// <param name="node">Текущий рассматриваемый узел.</param>
    /// <returns>Возвращается узел, полученный после агрегации.</returns>
    private IJointNode GetTargetNodeIfJointIsPartOfGroup(IJointNode node)
    {
        if (!_targetNodeIsGrouped)
            return node;
        var groupedTargetNode = (IGroupedJointNode)TargetNode;
        // Example: if the group holds joints A and B and a trace connects to B, the trace's
        // neighbor is reported as the group node rather than B.
        return groupedTargetNode.Joints.Contains(node) ? groupedTargetNode : node;
    }

    internal IEnumerable<ConnectedTracesGraphNode<ITraceNode>> GetNeighbors(IJointNode joint)
    {
        Guard.ThrowIf.Argument.IsNull(joint);
        // A joint with no recorded offset returns its stored connection positions; a moved joint
        // returns them shifted by its offset.
        if (!_changedJoints.TryGetValue(joint, out var offsetToMove))
            return GetNeighborsOfJointWithoutChanges(joint);
        return ApplyOffsetToNeighbors(GetNeighborsOfJointWithoutChanges(joint), offsetToMove);
    }

    private IEnumerable<ConnectedTracesGraphNode<ITraceNode>> GetNeighborsOfJointWithoutChanges(IJointNode jointNode)
    {
        // Only the grouped target is expanded, through the provider, into the traces around all of
        // its joints. Any other joint, or a target that is not grouped, is looked up in the graph
        // directly.
        if (jointNode != TargetNode || TargetNode is not IGroupedJointNode jointGroup)
            return _graph.GetNeighborsWithConnection(jointNode).AsEnumerable();
        
        return ((ITracesGraphNodeProvider)_graph).GetTraceNeighborsForJoints(jointGroup.Joints.AsReadOnly(),
            jointGroup.Traces.AsReadOnly());
    }

    private static IEnumerable<ConnectedTracesGraphNode<T>> ApplyOffsetToNeighbors<T>(
        IEnumerable<ConnectedTracesGraphNode<T>> neighbors, SpaceVector offset) 
        where T : ITracesGraphNode
    {
        foreach (var (connectedNode, connectionPosition) in neighbors)
        {
            // Example: a connection at (1, 0, 0) with offset (0, 0, 2) is reported at (1, 0, 2).
            // The sequence is lazy, so the shift happens as the caller enumerates.
            yield return new ConnectedTracesGraphNode<T>(connectedNode, connectionPosition + offset);
        }
    }

    internal int GetNeighborCount(ITraceNode trace)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        // Counts raw graph neighbors; joints are not merged into the group here, unlike in
        // GetNeighbors(ITraceNode).
        return _graph.GetNeighborsWithConnection(trace).Count;
    }

    internal int GetNeighborCount(IJointNode joint)
    {
        Guard.ThrowIf.Argument.IsNull(joint);
        // Offsets change only positions, never which neighbors exist, so the count uses the
        // unshifted list; Count() enumerates it in full.
        return GetNeighborsOfJointWithoutChanges(joint).Count();
    }

    internal void MoveEndOfTrace(ConnectedTracesGraphNode<ITraceNode> connectedTrace, in SpaceVector offset,
        bool movePassedConnection)
    {
        Guard.ThrowIf.Argument.IsNull(connectedTrace);
        var traceNode = connectedTrace.Node;
        var connectionPosition = connectedTrace.ConnectionPosition;
        MoveEndOfTrace(traceNode, connectionPosition, offset, movePassedConnection);
    }

    internal ConnectedTracesGraphNode<IJointNode> GetNeighborOfTrace(ITraceNode traceNode,
        IJointNode excludedNeighbor)
    {
        Guard.ThrowIf.Argument.IsNull(traceNode);
        Guard.ThrowIf.Argument.IsNull(excludedNeighbor);
        // First throws InvalidOperationException when every neighbor equals excludedNeighbor, for
        // example on a trace connected at only one end.
        return GetNeighbors(traceNode).First(item => item.Node != excludedNeighbor);
    }

    internal bool TryGetNeighborOfTrace(ITraceNode traceNode,
        IJointNode excludedNeighbor, [NotNullWhen(true)] out ConnectedTracesGraphNode<IJointNode>? neighbor)
    {
        Guard.ThrowIf.Argument.IsNull(traceNode);
        Guard.ThrowIf.Argument.IsNull(excludedNeighbor);
        // Same search as GetNeighborOfTrace; instead of throwing, the return value tells whether a
        // neighbor was found.
        neighbor = GetNeighbors(traceNode).FirstOrDefault(item => item.Node != excludedNeighbor);
        return neighbor is not null;
    }

    internal TransformedObjects GetTransformedObjects()
    {
        return new TransformedObjects(GetTransformedTraces(), GetTransformedJoints());
    }

    /// <summary>
    /// The trace checks run first; because &amp;&amp; short-circuits, the joint checks are skipped
    /// once a trace fails.
    /// </summary>
    internal bool IsGraphConsistent() => AreChangedTraceAxesConsistent() && AreChangedJointsConsistent();

    private bool AreChangedJointsConsistent()
    {
        foreach (var (joint, offset) in _changedJoints)
        {
            foreach (var (neighborTrace, _) in GetNeighborsOfJointWithoutChanges(joint))
            {
                // && binds tighter than ||, so a neighboring trace fails when it has no recorded
                // offsets, or when neither end offset matches the joint's offset within
                // Meter.Epsilon. Example: a joint offset of (0, 0, 1) and a trace begin offset of
                // (0, 0, 1) pass.
                if (!_changedTraces.TryGetValue(neighborTrace, out var traceOffset) ||
                    !offset.Equals(traceOffset.BeginOffset, Meter.Epsilon) &&
                    !offset.Equals(traceOffset.EndOffset, Meter.Epsilon))
                {
                    return false;
                }
            }
        }

        return true;
    }

    private bool AreChangedTraceAxesConsistent()
    {
        foreach (var (trace, offsets) in _changedTraces)
        {
            // Every changed trace must pass both checks; the first trace that fails makes the
            // whole graph inconsistent.
            if (!IsTraceAndOffsetsCoplanar(trace, offsets) ||
                !IsTraceDirectionPreservedAfterOffset(trace, offsets))
            {
                return false;
            }
        }

        return true;
    }

    private IEnumerable<TransformedJoint> GetTransformedJointsWithConnections()
    {
        foreach (var (joint, offset) in _changedJoints)
        {
            // A moved joint yields one TransformedJoint for each object linked to it, all with the
            // same offset.
            foreach (var linkedObject in ((ITracesGraphNode)joint).LinkedObjects)
            {
                yield return new TransformedJoint(new ProductInstanceOrFamilyId(linkedObject), offset);
            }
        }
    }

    private IEnumerable<TransformedJoint> GetTransformedJointsWithoutConnections()
    {
        // Unmapped selected objects follow the target joint. They get a zero offset when the
        // target is a trace or when the target joint has not been moved.
        var offset = TargetNode is IJointNode targetJoint && _changedJoints.TryGetValue(targetJoint, out var targetOffset)
            ? targetOffset
            : SpaceVector.Zero;
        foreach (var item in _objectsWithoutConnections)
            yield return new TransformedJoint(item, offset);
    }

    internal static bool TryCreate(TracesGraph graph, 
        ReadOnlyList<ProductInstanceOrFamilyId> selectedObjects, in Position3D origin,
        [NotNullWhen(true)] out MutableTracesGraph? result)
    {
        Guard.ThrowIf.Argument.IsNull(graph);
        // selectedObjects must be an initialized struct; an uninitialized one is rejected before
        // it is used.
        Guard.ThrowIf.Argument.IsStructNotInitialized(selectedObjects.IsValid, nameof(selectedObjects));
        result = null;
        
        // An empty selection yields false with result left null.
        if (selectedObjects.IsEmpty)
            return false;

        if (selectedObjects.Count == 1)
        {
            var selectedObject = selectedObjects.First();
            // A single object that is not a product instance fails at once; it is not sent through
            // the grouping path.
            if (!selectedObject.TryGetProductInstanceId(out var selectedObjectId))
                return false;
            
            if (!TryGetSelectedNode(selectedObjectId, graph, origin, out var node))
                return false;

            // With one selection there are no unmapped objects, so the chained constructor
            // supplies an empty list.
            result = new MutableTracesGraph(graph, node);
            return true;
        }
        
        // Cобираются все узлы, на которых может строиться перспектива, в один узел типа "joint group"
        // для дальнейшей работы с графом
        if (!TryGroupSelectedNodesToOne(graph, selectedObjects, out var groupedJoint,
                out var objectsWithoutConnections))
            return false;

        // Here the target is the grouped joint, and the unmapped objects are kept so they move
        // with it.
        result = new MutableTracesGraph(graph, groupedJoint, objectsWithoutConnections);
        return true;
    }

    private static bool TryGetSelectedNode(in ProductInstanceId id, TracesGraph graph, in Position3D origin,
        [NotNullWhen(true)] out ITracesGraphNode? result)
    {
        // Если предполагаемый целевой объект является непродляемым участком трубы, начинающимся или оканчивающимся в
        // точке origin, то ему будет соответствовать этот участок.
        if (graph.TryGetNonStretchableTrace(id, out var traceNode) && (traceNode.BeginAxis.Equals(origin, Meter.Epsilon) || traceNode.EndAxis.Equals(origin, Meter.Epsilon)))
        {
            result = traceNode;
            return true;
        }

        // Otherwise the node is looked up by id alone, without regard to the origin.
        return graph.TryGetNode(id, out result);
    }

    private static bool TryConvertToNodes(TracesGraph graph, ReadOnlyList<ProductInstanceOrFamilyId> ids,
        [NotNullWhen(true)] out List<ITracesGraphNode>? nodes, out ConstantList<ProductInstanceOrFamilyId> objectsWithoutConnections)
    {
        // objectsWithoutConnections is set to default here, not Empty; the false result stops the
        // caller from using it.
        if (ids.IsEmpty)
        {
            nodes = null;
            objectsWithoutConnections = default;
            return false;
        }
        
        nodes = new List<ITracesGraphNode>(ids.Count);
        var objectsWithoutConnectionsBuilder = ConstantList.CreateBuilder<ProductInstanceOrFamilyId>();
        foreach (var item in ids)
        {
            // Items that are not product instances, or that have no graph node, are set aside
            // instead of failing the call. Example: three ids, one of them a family id, give two
            // nodes and one unmapped object.
            if (!item.TryGetProductInstanceId(out var id) || !graph.TryGetNode(id, out var node))
            {
                objectsWithoutConnectionsBuilder.Add(item);
                continue;
            }
            nodes.Add(node);
        }

        objectsWithoutConnections = objectsWithoutConnectionsBuilder.MoveToConstant();
        // False when nothing mapped to a node, even though the unmapped list is filled; TryCreate
        // then fails.
        return nodes.Count != 0;
    }

    private static bool TryGroupSelectedNodesToOne(TracesGraph graph,
        ReadOnlyList<ProductInstanceOrFamilyId> selectedObjects,
        [NotNullWhen(true)] out IGroupedJointNode? groupedJoint, out ConstantList<ProductInstanceOrFamilyId> objectsWithoutConnections)
    {
        if (!TryConvertToNodes(graph, selectedObjects, out var selectedNodes, out objectsWithoutConnections))
        {
            groupedJoint = null;
            return false;
        }

        // Disposing the scope at method exit returns the aggregator to the pool.
        using var scope = TracesGraphNodesAggregatorPool.Get();
        groupedJoint = scope.AggregateNonStretchableNeighboringNodesToGroupedNode(graph, selectedNodes);
        return true;
    }
}
