/*
 * Moves joints and traces of a mutable graph by an offset and spreads the motion breadth-first to
 * connected joints until the work queue empties or a loop guard trips. The static entry points
 * borrow a pooled State, wrap it with the graph in a Context, run one traversal, and return the
 * state in a finally block, where the pool policy clears it. State holds the work queue, the
 * offsets applied per joint, the joints pinned as not movable, and a count per (trace, joint)
 * pair. Each dequeued unit is dispatched by the joint's neighbor count. A joint with one trace
 * simply follows its offset, while a joint with several traces has its other traces sorted by
 * TracesOfJointAnalyzer into stretchable and non-stretchable groups, which decide how far the
 * joint moves and which neighbors are queued next.
 */
namespace Eldeza.AssociativityObjects.Services.Traverser;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using CollectionsObjectPools;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

using static Geometry.SpaceVectorExtensions;

internal sealed partial class TracesGraphTraverser
{
    #region Constant and Static Fields

    /// <summary>
    /// The pool is created on first use and shared by every traversal; its policy creates plain
    /// State objects and clears each one when it is returned.
    /// </summary>
    private static readonly Lazy<ObjectPool<State>> Lazy = new(static () =>
    {
        var poolProvider = new DefaultObjectPoolProvider();
        var policy = new StatePooledObjectPolicy();
        return poolProvider.Create(policy);
    });

    #endregion

    #region Fields

    /// <summary>
    /// Built once per traverser instance, pairing the graph being edited with the borrowed state
    /// that all nested helpers read and write.
    /// </summary>
    private readonly Context _traverserContext;

    #endregion

    #region Constructors and Destructors

    private TracesGraphTraverser(MutableTracesGraph tracesGraph, State traverserState)
    {
        _traverserContext = new Context(tracesGraph, traverserState);
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// The start joint moves by the full offset and is pinned as not movable, so no later unit can
    /// move it again; the opposite joints of its traces are queued, and then the queue is drained.
    /// </summary>
    private void TraverseFromJoint(IJointNode jointNode, in SpaceVector offset)
    {
        _traverserContext.ClearState();
        MoveJoint(jointNode, offset);
        MoveAllJointsAddedToState();
    }

    private void TraverseFromTrace(ITraceNode traceNode, in SpaceVector offset)
    {
        _traverserContext.ClearState();
        // Only the part of the offset perpendicular to the trace matters. For a trace along X, an
        // offset of (3,4,0) becomes (0,4,0), while (5,0,0) becomes zero and the method returns
        // without moving anything.
        SpaceVector offsetComponent = offset.GetPerpendicularComponentToAxis(traceNode.GetNormalizedAxis());
        if (offsetComponent.IsZero())
        {
            return;
        }

        IJointNode[] jointNeighbors = _traverserContext.Graph.GetNeighbors(traceNode).Select(static connectedNode => connectedNode.Node).ToArray();
        for (int i = 0; i < jointNeighbors.Length; i++)
        {
            // Both end joints are queued with excludeJoint true, so each is pinned once it has
            // been processed; the trace itself moves only through these joints.
            _traverserContext.AddJointToProcess(jointNeighbors[i], traceNode, offsetComponent, true);
        }

        MoveAllJointsAddedToState();
    }

    private void MoveAllJointsAddedToState()
    {
        State state = _traverserContext.State;
        // The loop also stops once any (trace, joint) pair has been queued more than
        // MaxNumberIterations times. Units left in the queue then are dropped by the next
        // ClearState or by the pool's Return.
        while (state.Count != 0 && !state.HasInfiniteLoop())
        {
            ProcessingUnit processingUnit = state.GetNextProcessingUnit();
            MoveJointByTrace(processingUnit);
        }
    }

    private void MoveJoint(IJointNode jointNode, in SpaceVector offset)
    {
        // For each trace at the joint, the joint's end moves by the full offset and the far side
        // gets only the component perpendicular to that trace. If the trace has an opposite joint,
        // that joint is queued with the perpendicular component instead of having its end moved
        // here.
        foreach (ConnectedTracesGraphNode<ITraceNode> tracesGraphNode in _traverserContext.Graph.GetNeighbors(jointNode))
        {
            SpaceVector perpendicularOffsetToTrace = offset.GetPerpendicularComponentToAxis(tracesGraphNode.Node.GetNormalizedAxis());
            _traverserContext.ApplyOffsetToTrace(tracesGraphNode, jointNode, offset, perpendicularOffsetToTrace);
        }

        // The joint moves only after all of its traces have been handled, and it is pinned with
        // excludeJoint true.
        _traverserContext.ApplyOffsetToJointWithTrace(offset, jointNode, true);
    }

    private void MoveJointByTrace(ProcessingUnit processingUnit)
    {
        // Units are only queued for joints reached through a trace, so a count of zero means the
        // graph and the queued unit disagree.
        switch (_traverserContext.Graph.GetNeighborCount(processingUnit.Joint))
        {
            case 0:
                throw new InvalidOperationException("Joint node must have at least one neighbor");
            case 1:
                JointWithOneTrace.MoveByTrace(_traverserContext, processingUnit);
                break;
            default:
                JointWithMultipleTraces.MoveByTrace(_traverserContext, processingUnit);
                break;
        }
    }

    #endregion

    #region Static Properties

    private static ObjectPool<State> StatesPool => Lazy.Value;

    #endregion

    #region Class Methods

    internal static void TraverseFromJoint(MutableTracesGraph tracesGraph, IJointNode jointNode, in SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(tracesGraph);
        Guard.ThrowIf.Argument.IsNull(jointNode);

        // The state comes from the shared pool and goes back in the finally block, so even a
        // traversal that throws leaves it cleared for the next caller.
        State state = StatesPool.Get();
        try
        {
            var traverser = new TracesGraphTraverser(tracesGraph, state);
            traverser.TraverseFromJoint(jointNode, offset);
        }
        finally
        {
            StatesPool.Return(state);
        }
    }

    public static void TraverseFromTrace(MutableTracesGraph tracesGraph, ITraceNode traceNode, in SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(tracesGraph);
        Guard.ThrowIf.Argument.IsNull(traceNode);

        // Same borrow-and-return pattern as TraverseFromJoint, but the traversal starts from a
        // trace.
        State state = StatesPool.Get();
        try
        {
            var traverser = new TracesGraphTraverser(tracesGraph, state);
            traverser.TraverseFromTrace(traceNode, offset);
        }
        finally
        {
            StatesPool.Return(state);
        }
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Context bundles the graph and the state so the nested helpers share one graph and one
    /// traversal's bookkeeping.
    /// </summary>
    private sealed record Context(MutableTracesGraph Graph, State State)
    {
        #region Instance Methods

        /// <summary>
        /// Returns true only when the trace has a joint on the other side of excludedNeighbor and
        /// that joint has already been pinned. A trace whose other end has no joint yields false.
        /// </summary>
        internal bool IsNeighborJointOfTraceNotMovable(ITraceNode traceNode, IJointNode excludedNeighbor)
        {
            Guard.ThrowIf.Argument.IsNull(traceNode);
            Guard.ThrowIf.Argument.IsNull(excludedNeighbor);

            return Graph.TryGetNeighborOfTrace(traceNode, excludedNeighbor, out ConnectedTracesGraphNode<IJointNode> neighbor) &&
                   State.IsNotMovable(neighbor.Node);
        }

        internal bool TryGetAppliedOffsetForOppositeJoint(ITraceNode trace, IJointNode joint, out SpaceVector appliedOffset)
        {
            Guard.ThrowIf.Argument.IsNull(trace);
            Guard.ThrowIf.Argument.IsNull(joint);

            // Pre-set so the out value is the default vector whenever the opposite joint is
            // missing or has no recorded offset.
            appliedOffset = default;
            return Graph.TryGetNeighborOfTrace(trace, joint, out ConnectedTracesGraphNode<IJointNode> neighbor) &&
                   State.TryGetAppliedOffset(neighbor.Node, out appliedOffset);
        }

        internal bool TryGetAppliedOffset(IJointNode joint, out SpaceVector appliedOffset)
        {
            Guard.ThrowIf.Argument.IsNull(joint);

            return State.TryGetAppliedOffset(joint, out appliedOffset);
        }

        /// <summary>
        /// Steps run in a fixed order: the offset is recorded in the state, the joint moves in the
        /// graph, and the joint is optionally pinned. Only then, if a trace is given, does that
        /// trace's end follow the joint.
        /// </summary>
        internal void ApplyOffsetToJointWithTrace(in SpaceVector offset,
                                                  IJointNode jointNode,
                                                  bool excludeJointFromTraversing,
                                                  ConnectedTracesGraphNode<ITraceNode>? trace = null)
        {
            Guard.ThrowIf.Argument.IsNull(jointNode);

            State.AddOffset(jointNode, offset);
            Graph.ChangeJoint(jointNode, offset);
            if (excludeJointFromTraversing)
            {
                State.SetAsNotMovable(jointNode);
            }

            if (trace is null)
            {
                return;
            }

            // A count of one means this joint is the trace's only neighbor. This is the same
            // pairing ApplyOffsetToTrace uses for a trace with no opposite joint: first a call
            // with false and the perpendicular component, then a call with the full offset.
            if (Graph.GetNeighborCount(trace.Node) == 1)
            {
                SpaceVector offsetComponent = offset.GetPerpendicularComponentToAxis(trace.Node.GetNormalizedAxis());
                Graph.MoveEndOfTrace(trace, offsetComponent, false);
            }

            Graph.MoveEndOfTrace(trace, offset);
        }

        internal void ApplyOffsetToTrace(ConnectedTracesGraphNode<ITraceNode> trace,
                                         IJointNode connectedJoint,
                                         in SpaceVector offsetForJointSide,
                                         in SpaceVector offsetForOppositeJointSide)
        {
            Guard.ThrowIf.Argument.IsNull(trace);
            Guard.ThrowIf.Argument.IsNull(connectedJoint);

            // With no joint on the other side, both ends of the trace are moved directly and
            // nothing is queued.
            if (!Graph.TryGetNeighborOfTrace(trace.Node, connectedJoint, out ConnectedTracesGraphNode<IJointNode> oppositeJoint))
            {
                Graph.MoveEndOfTrace(trace, offsetForOppositeJointSide, false);
                Graph.MoveEndOfTrace(trace, offsetForJointSide);
                return;
            }

            Graph.MoveEndOfTrace(trace, offsetForJointSide);
            // The opposite joint is queued with excludeJoint false, so it stays movable and later
            // units may move it again, subject to the loop counter.
            State.AddJointToProcess(oppositeJoint.Node, trace.Node, offsetForOppositeJointSide, false);
        }

        internal void AddJointToProcess(IJointNode joint, ITraceNode trace, in SpaceVector offset, bool excludeJoint = false)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            Guard.ThrowIf.Argument.IsNull(trace);

            State.AddJointToProcess(joint, trace, offset, excludeJoint);
        }

        internal void ClearState()
        {
            State.Clear();
        }

        #endregion
    }

    private static partial class JointWithMultipleTraces
    {
        #region Class Methods

        internal static void MoveByTrace(Context traverserContext, ProcessingUnit processingUnit)
        {
            Guard.ThrowIf.Argument.IsNull(traverserContext);
            Guard.ThrowIf.Argument.IsNull(processingUnit);

            (IJointNode joint, ITraceNode trace, SpaceVector perpendicularToTraceOffset, bool excludeJoint) = processingUnit;
            // The queued perpendicular offset is adjusted against the state first. If the result
            // is zero, the joint and its traces stay put and nothing is queued.
            SpaceVector offset = OffsetAdjuster.Adjust(traverserContext, joint, trace, perpendicularToTraceOffset);
            if (offset.Equals(SpaceVector.Zero))
            {
                return;
            }

            using TracesOfJoint tracesOfJoint = TracesOfJointAnalyzer.AnalyzeTraces(traverserContext, joint, trace);
            SpaceVector jointOffset = TransformTracesWithoutTargetAndEvaluateJointOffset(traverserContext, joint, tracesOfJoint, offset);
            // The trace the unit arrived through follows the joint with the computed jointOffset;
            // the other traces were already handled in the transform step.
            traverserContext.ApplyOffsetToJointWithTrace(jointOffset, joint, excludeJoint, tracesOfJoint.ExcludedTrace.Trace);
        }

        private static SpaceVector TransformTracesWithoutTargetAndEvaluateJointOffset(Context traverserContext,
                                                                                      IJointNode jointNode,
                                                                                      TracesOfJoint tracesOfJoint,
                                                                                      in SpaceVector offset)
        {
            ITraceNode excludedTrace = tracesOfJoint.ExcludedTrace.Trace.Node;
            // When the other traces cannot be modified, the joint stays where it is (zero is
            // returned). The motion is pushed back instead: the joint at the far end of the
            // arrival trace is queued with the negated offset.
            if (tracesOfJoint.Status == TracesOfJointStatus.TracesCannotBeModified)
            {
                ConnectedTracesGraphNode<IJointNode> excludedJoint = traverserContext.Graph.GetNeighborOfTrace(excludedTrace, jointNode);
                traverserContext.AddJointToProcess(excludedJoint.Node, excludedTrace, -offset);

                return SpaceVector.Zero;
            }

            SpaceVector affectedOffsetComponent = TransformTracesWithStretchingAndEvaluateJointOffset(traverserContext,
                                                                                                      jointNode,
                                                                                                      tracesOfJoint,
                                                                                                      offset);

            return TransformTracesWithoutStretching(traverserContext, jointNode, tracesOfJoint, affectedOffsetComponent);
        }

        private static SpaceVector TransformTracesWithoutStretching(Context traverserContext,
                                                                   IJointNode jointNode,
                                                                   TracesOfJoint tracesOfJoint,
                                                                   in SpaceVector offset)
        {
            // Non-stretchable traces translate with the joint: the joint side takes the full
            // offset and the far side takes only the component perpendicular to each trace's own
            // axis.
            foreach ((ConnectedTracesGraphNode<ITraceNode> trace, Vector3 normalizedAxis) in tracesOfJoint.NonStretchableTraces)
            {
                SpaceVector perpendicularOffsetToTrace = offset.GetPerpendicularComponentToAxis(normalizedAxis);
                traverserContext.ApplyOffsetToTrace(trace, jointNode, offset, perpendicularOffsetToTrace);
            }

            return offset;
        }

        #endregion
    }

    private static class JointWithOneTrace
    {
        #region Class Methods

        internal static void MoveByTrace(Context traverserContext, ProcessingUnit processingUnit)
        {
            Guard.ThrowIf.Argument.IsNull(traverserContext);
            Guard.ThrowIf.Argument.IsNull(processingUnit);

            (IJointNode joint, _, SpaceVector perpendicularToTraceOffset, bool excludeJoint) = processingUnit;
            // Single succeeds here because MoveJointByTrace dispatches to this class only when the
            // neighbor count is exactly one.
            ConnectedTracesGraphNode<ITraceNode> neighbor = traverserContext.Graph.GetNeighbors(joint).Single();

            // The joint moves by the perpendicular offset it was queued with, and its only trace
            // follows through ApplyOffsetToJointWithTrace.
            traverserContext.ApplyOffsetToJointWithTrace(perpendicularToTraceOffset, joint, excludeJoint, neighbor);
        }

        #endregion
    }

    /// <summary>
    /// Owns two lists rented from ListPool; disposing returns both, and the guarded members throw
    /// once the object has been disposed.
    /// </summary>
    private sealed class PooledTracesLists : Disposable, IReadOnlyTracesLists
    {
        #region Fields

        private readonly List<TraceWithAxis> _stretchableTraces;
        private readonly List<TraceWithAxis> _nonStretchableTraces;

        #endregion

        #region Constructors and Destructors

        internal PooledTracesLists()
        {
            _stretchableTraces = ListPool<TraceWithAxis>.Instance.Get();
            _nonStretchableTraces = ListPool<TraceWithAxis>.Instance.Get();
        }

        #endregion

        #region Properties

        internal int StretchableTraceCount => _stretchableTraces.Count;

        internal int NonStretchableTraceCount => _nonStretchableTraces.Count;

        #endregion

        #region IReadOnlyTracesLists Members

        public ReadOnlyList<TraceWithAxis> StretchableTraces
        {
            get
            {
                ThrowIfDisposed();
                return _stretchableTraces;
            }
        }

        public ReadOnlyList<TraceWithAxis> NonStretchableTraces
        {
            get
            {
                ThrowIfDisposed();
                return _nonStretchableTraces;
            }
        }

        #endregion

        #region Instance Methods

        protected override void FreeManagedResources()
        {
            ListPool<TraceWithAxis>.Instance.Return(_nonStretchableTraces);
            ListPool<TraceWithAxis>.Instance.Return(_stretchableTraces);
        }

        internal void AddStretchableTrace(in TraceWithAxis traceWithAxis)
        {
            ThrowIfDisposed();
            _stretchableTraces.Add(traceWithAxis);
        }

        internal void AddNonStretchableTrace(in TraceWithAxis traceWithAxis)
        {
            ThrowIfDisposed();
            _nonStretchableTraces.Add(traceWithAxis);
        }

        /// <summary>
        /// Moves every stretchable entry to the end of the non-stretchable list, leaving the
        /// stretchable list empty.
        /// </summary>
        internal void ConvertStretchableTracesToNonStretchable()
        {
            ThrowIfDisposed();
            _nonStretchableTraces.AddRange(_stretchableTraces);
            _stretchableTraces.Clear();
        }

        /// <summary>
        /// The reverse of the conversion above: the non-stretchable list ends up empty.
        /// </summary>
        internal void ConvertNonStretchableTracesToStretchable()
        {
            ThrowIfDisposed();
            _stretchableTraces.AddRange(_nonStretchableTraces);
            _nonStretchableTraces.Clear();
        }

        /// <summary>
        /// The entry is read before removal and returned to the caller, which moves it into the
        /// stretchable list.
        /// </summary>
        internal TraceWithAxis UnorderedRemoveNonStretchableTrace(int index)
        {
            TraceWithAxis traceWithAxis = _nonStretchableTraces[index];
            _nonStretchableTraces.UnorderedRemove(ref index);
            return traceWithAxis;
        }

        #endregion
    }

    /// <summary>
    /// One queued move: the joint, the trace it was reached through, the offset perpendicular to
    /// that trace, and whether to pin the joint after it moves.
    /// </summary>
    private sealed record ProcessingUnit(IJointNode Joint, ITraceNode Trace, SpaceVector PerpendicularToTraceOffset, bool ExcludeJoint);

    private sealed partial class State
    {
        #region Constant and Static Fields

        /// <summary>
        /// Limits how often a single (trace, joint) pair may be queued. The counts seen before each
        /// call are 0 through 19 for the first 20 calls, and the 21st call sees 20, which sets the
        /// loop flag.
        /// </summary>
        private const int MaxNumberIterations = 20;

        #endregion

        #region Fields

        private readonly Queue<ProcessingUnit> _queue = new();
        private readonly Dictionary<IJointNode, SpaceVector> _appliedOffsetByJoint = new();
        /// <summary>
        /// Checked with a linear Contains on every queue attempt and every pin check.
        /// </summary>
        private readonly List<IJointNode> _notMovableJoints = new();
        /// <summary>
        /// Keyed by the pair, not by the joint alone, so a joint reached through several traces has
        /// a separate count for each.
        /// </summary>
        private readonly Dictionary<(ITraceNode trace, IJointNode joint), int> _callCount = new();
        private bool _hasInfiniteLoop;

        #endregion

        #region Properties

        internal int Count => _queue.Count;

        #endregion

        #region Instance Methods

        internal void Clear()
        {
            _queue.Clear();
            _appliedOffsetByJoint.Clear();
            _notMovableJoints.Clear();
            _callCount.Clear();
            _hasInfiniteLoop = false;
        }

        internal bool TryGetAppliedOffset(IJointNode joint, out SpaceVector appliedOffset)
        {
            Guard.ThrowIf.Argument.IsNull(joint);

            return _appliedOffsetByJoint.TryGetValue(joint, out appliedOffset);
        }

        internal bool IsNotMovable(IJointNode joint)
        {
            Guard.ThrowIf.Argument.IsNull(joint);

            return _notMovableJoints.Contains(joint);
        }

        internal void AddJointToProcess(IJointNode joint, ITraceNode trace, in SpaceVector offset, bool excludeJoint = false)
        {
            Guard.ThrowIf.Argument.IsNull(joint);
            Guard.ThrowIf.Argument.IsNull(trace);

            // Zero offsets are dropped before counting, so they never advance the loop guard.
            if (offset.Equals(SpaceVector.Zero))
            {
                return;
            }

            var traceJointPair = (trace, joint);
            int callCount = _callCount.GetValueOrDefault(traceJointPair);
            // The count rises even when the joint is pinned and the unit is discarded, so repeated
            // attempts on a pinned joint can still trip the guard.
            _hasInfiniteLoop |= callCount >= MaxNumberIterations;
            _callCount[traceJointPair] = callCount + 1;
            if (_notMovableJoints.Contains(joint))
            {
                return;
            }

            // FIFO order makes the spread breadth-first: joints near the start are processed
            // before joints farther away.
            _queue.Enqueue(new ProcessingUnit(joint, trace, offset, excludeJoint));
        }

        internal ProcessingUnit GetNextProcessingUnit()
        {
            return _queue.Dequeue();
        }

        internal void SetAsNotMovable(IJointNode jointNode)
        {
            Guard.ThrowIf.Argument.IsNull(jointNode);

            _notMovableJoints.Add(jointNode);
        }

        internal bool HasInfiniteLoop()
        {
            return _hasInfiniteLoop;
        }

        #endregion
    }

    private sealed class StatePooledObjectPolicy : IPooledObjectPolicy<State>
    {
        #region IPooledObjectPolicy<State> Members

        public State Create()
        {
            return new State();
        }

        /// <summary>
        /// The state is cleared and true is returned, so the pool keeps it for reuse.
        /// </summary>
        public bool Return(State state)
        {
            Guard.ThrowIf.Argument.IsNull(state);

            state.Clear();
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Result of analyzing one joint: the arrival trace with its axis, the grouped other traces,
    /// and a status. Disposing it disposes the lists it owns.
    /// </summary>
    private sealed class TracesOfJoint : Disposable
    {
        #region Fields

        private readonly IReadOnlyTracesLists _tracesLists;

        #endregion

        #region Constructors and Destructors

        internal TracesOfJoint(TraceWithAxis excludedTrace, IReadOnlyTracesLists tracesLists, TracesOfJointStatus status)
        {
            Guard.ThrowIf.Argument.IsNull(tracesLists);
            ExcludedTrace = excludedTrace;
            _tracesLists = tracesLists;
            Status = status;
        }

        #endregion

        #region Properties

        internal TraceWithAxis ExcludedTrace { get; }

        internal ReadOnlyList<TraceWithAxis> StretchableTraces => _tracesLists.StretchableTraces;

        internal ReadOnlyList<TraceWithAxis> NonStretchableTraces => _tracesLists.NonStretchableTraces;

        internal TracesOfJointStatus Status { get; }

        #endregion

        #region Instance Methods

        protected override void FreeManagedResources()
        {
            _tracesLists.Dispose();
        }

        #endregion
    }

    private static class TracesOfJointAnalyzer
    {
        #region Constant and Static Fields

        /// <summary>
        /// Absolute tolerance passed to every IsParallel check on normalized axes in this analyzer.
        /// </summary>
        private const double Tolerance = 0.00001;

        #endregion

        #region Class Methods

        /// <summary>
        /// On success the pooled lists pass to the returned TracesOfJoint, which disposes them. If
        /// grouping or status fails, they are disposed here before the exception is rethrown.
        /// </summary>
        internal static TracesOfJoint AnalyzeTraces(Context traverserContext, IJointNode jointNode, ITraceNode excludedTrace)
        {
            Guard.ThrowIf.Argument.IsNull(traverserContext);
            Guard.ThrowIf.Argument.IsNull(jointNode);
            Guard.ThrowIf.Argument.IsNull(excludedTrace);

            var tracesLists = new PooledTracesLists();
            try
            {
                (TraceWithAxis excludedTraceWithAxis, bool hasStretchableTracesWithFixedAxis) = GroupTracesIntoStretchableAndNon(traverserContext,
                    jointNode,
                    excludedTrace,
                    tracesLists);

                TracesOfJointStatus status = DetermineStatus(traverserContext,
                    jointNode,
                    excludedTraceWithAxis,
                    hasStretchableTracesWithFixedAxis,
                    tracesLists);

                return new TracesOfJoint(excludedTraceWithAxis, tracesLists, status);
            }
            catch
            {
                tracesLists.Dispose();
                throw;
            }
        }

        /// <summary>
        /// This step can rewrite the groups. If the grouping step found fixed-axis traces, the
        /// status becomes TracesCanOnlyStretch, unless those traces are not all parallel or are
        /// parallel to the arrival trace; in that case they become non-stretchable and the status
        /// becomes TracesCannotBeModified.
        /// </summary>
        private static TracesOfJointStatus DetermineStatus(Context traverserContext,
                                                           IJointNode jointNode,
                                                           in TraceWithAxis excludedTrace,
                                                           bool hasStretchableTracesWithFixedAxis,
                                                           PooledTracesLists tracesLists)
        {
            TracesOfJointStatus result = TracesOfJointStatus.TracesCanMoveAndStretch;
            if (hasStretchableTracesWithFixedAxis)
            {
                result = TracesOfJointStatus.TracesCanOnlyStretch;
                // Index 0 is safe here: each fixed-axis trace is added to the stretchable list,
                // and once the flag is set nothing moves traces out of that list.
                if (!AreAllTracesParallel(tracesLists.StretchableTraces) ||
                    tracesLists.StretchableTraces[0].NormalizedAxis.IsParallel(excludedTrace.NormalizedAxis, Tolerance))
                {
                    tracesLists.ConvertStretchableTracesToNonStretchable();
                    result = TracesOfJointStatus.TracesCannotBeModified;
                }

                // If the arrival trace's own far joint is pinned, the status becomes
                // TracesCanMoveAndStretch, even though the groups may already have been converted
                // above.
                return HasTraceFixedAxis(traverserContext, excludedTrace.Trace, jointNode) ? TracesOfJointStatus.TracesCanMoveAndStretch : result;
            }

            // Without fixed-axis traces, a single other trace that is not parallel to the arrival
            // trace becomes stretchable. For example, an arrival trace along X with one other
            // trace along Y moves that trace into the stretchable list.
            if (tracesLists.StretchableTraceCount is 0 &&
                tracesLists.NonStretchableTraceCount is 1 &&
                !tracesLists.NonStretchableTraces[0].NormalizedAxis.IsParallel(excludedTrace.NormalizedAxis, Tolerance))
            {
                tracesLists.ConvertNonStretchableTracesToStretchable();
            }

            return result;
        }

        /// <summary>
        /// Traces are sorted in neighbor order, skipping the arrival trace. Fixed-axis traces
        /// always become stretchable, and the first one pushes any earlier stretchable traces to
        /// non-stretchable. After that, and after the flag at 694 is set, every non-fixed trace is
        /// non-stretchable; traces parallel to the arrival trace are non-stretchable too. Otherwise
        /// two parallel traces form the stretchable group.
        /// </summary>
        private static (TraceWithAxis excludedTraceWithAxis, bool hasStretchableTracesWithFixedAxis) GroupTracesIntoStretchableAndNon(
            Context traverserContext,
            IJointNode jointNode,
            ITraceNode excludedTrace,
            PooledTracesLists tracesLists)
        {
            TraceWithAxis? excludedTraceWithAxis = null;
            Vector3 normalizedExcludedAxis = excludedTrace.GetNormalizedAxis();
            bool hasParallelTracesToExcludedTrace = false;
            bool hasStretchableTracesWithFixedAxis = false;
            foreach (ConnectedTracesGraphNode<ITraceNode> trace in traverserContext.Graph.GetNeighbors(jointNode))
            {
                if (trace.Node == excludedTrace)
                {
                    excludedTraceWithAxis = new TraceWithAxis(trace, normalizedExcludedAxis);
                    continue;
                }

                Vector3 normalizedAxis = trace.Node.GetNormalizedAxis();
                var traceWithAxis = new TraceWithAxis(trace, normalizedAxis);
                if (HasTraceFixedAxis(traverserContext, trace, jointNode))
                {
                    if (!hasStretchableTracesWithFixedAxis)
                    {
                        tracesLists.ConvertStretchableTracesToNonStretchable();
                        hasStretchableTracesWithFixedAxis = true;
                    }

                    tracesLists.AddStretchableTrace(traceWithAxis);
                    continue;
                }

                if (hasStretchableTracesWithFixedAxis ||
                    hasParallelTracesToExcludedTrace ||
                    normalizedExcludedAxis.IsParallel(normalizedAxis, Tolerance))
                {
                    tracesLists.AddNonStretchableTrace(traceWithAxis);
                    continue;
                }

                // A trace parallel to the current stretchable group joins it.
                if (tracesLists.StretchableTraceCount is not 0 && tracesLists.StretchableTraces[0].NormalizedAxis.IsParallel(normalizedAxis, Tolerance))
                {
                    tracesLists.AddStretchableTrace(traceWithAxis);
                    continue;
                }

                if (!TryGetIndexOfParallelTrace(tracesLists.NonStretchableTraces, normalizedAxis, out int index))
                {
                    tracesLists.AddNonStretchableTrace(traceWithAxis);
                    continue;
                }

                // A parallel partner exists, but a stretchable group with another axis is already
                // present. This trace goes to non-stretchable, the group is demoted, and the flag
                // keeps all later non-fixed traces non-stretchable.
                if (tracesLists.StretchableTraceCount is not 0)
                {
                    hasParallelTracesToExcludedTrace = true;
                    tracesLists.AddNonStretchableTrace(traceWithAxis);
                    tracesLists.ConvertStretchableTracesToNonStretchable();
                    continue;
                }

                // The first parallel pair becomes the stretchable group. With an arrival trace
                // along X and traces Y1, Z, Y2: Y1 and Z go to non-stretchable, then Y2 finds Y1
                // at index 0, so the stretchable list is [Y2, Y1] and the non-stretchable list is
                // [Z].
                tracesLists.AddStretchableTrace(traceWithAxis);
                TraceWithAxis secondTraceWithAxis = tracesLists.UnorderedRemoveNonStretchableTrace(index);
                tracesLists.AddStretchableTrace(secondTraceWithAxis);
            }

            // Throws if the arrival trace is not among the joint's neighbors.
            Guard.ThrowIf.Variable.IsNull(excludedTraceWithAxis);
            return (excludedTraceWithAxis.Value, hasStretchableTracesWithFixedAxis);
        }

        private static bool AreAllTracesParallel(ReadOnlyList<TraceWithAxis> traces)
        {
            // An empty list counts as not parallel, so DetermineStatus would treat an empty group
            // as mixed.
            if (traces.Count is 0)
            {
                return false;
            }

            Vector3 axis = traces[0].NormalizedAxis;
            for (int i = 1; i < traces.Count; ++i)
            {
                if (!axis.IsParallel(traces[i].NormalizedAxis, Tolerance))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A trace's axis counts as fixed when the joint at its other end, seen from excludedJoint,
        /// has been pinned as not movable.
        /// </summary>
        private static bool HasTraceFixedAxis(Context traverserContext, ConnectedTracesGraphNode<ITraceNode> trace, IJointNode excludedJoint) =>
            traverserContext.IsNeighborJointOfTraceNotMovable(trace.Node, excludedJoint);

        /// <summary>
        /// On failure the index is left equal to traces.Count, and callers ignore it.
        /// </summary>
        private static bool TryGetIndexOfParallelTrace(ReadOnlyList<TraceWithAxis> traces, in Vector3 axis, out int index)
        {
            for (index = 0; index < traces.Count; ++index)
            {
                if (traces[index].NormalizedAxis.IsParallel(axis, Tolerance))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// Stores the axis next to the trace so each axis is computed once per analysis and then reused
    /// in every parallel check.
    /// </summary>
    private readonly record struct TraceWithAxis(ConnectedTracesGraphNode<ITraceNode> Trace, Vector3 NormalizedAxis);

    /// <summary>
    /// TracesCannotBeModified leads MoveByTrace to leave the joint in place and push the motion
    /// back along the arrival trace.
    /// </summary>
    private enum TracesOfJointStatus
    {
        TracesCanOnlyStretch,
        TracesCannotBeModified,
        TracesCanMoveAndStretch
    }

    private interface IReadOnlyTracesLists : IDisposable
    {
        #region Properties

        ReadOnlyList<TraceWithAxis> StretchableTraces { get; }

        ReadOnlyList<TraceWithAxis> NonStretchableTraces { get; }

        #endregion
    }

    #endregion
}
