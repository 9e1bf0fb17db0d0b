/*
 * Searches for sequences of joint elements that link a route's start and end connection points,
 * using a breadth-first search from both ends with a depth limit on each side. Available product
 * ids are matched against the joint element catalog, deduplicated by geometry and split into
 * linear and branching elements. Branching elements are used only for one first step away from a
 * terminal that is a transverse incut point; linear elements are used for all later steps. Two
 * frontier traversers, one per terminal, hold the current nodes, and each step expands one
 * frontier and pairs every newly attached node with each opposite frontier node it can connect to.
 * Results are produced lazily and the traversers change only as enumeration runs, so each inner
 * sequence must be enumerated to its end before the next step reads them.
 */
using System.Collections.Generic;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.Geometry.ConnectionPointsHelper;
using static Prisarix.Collections.WriteProtected.Constant.List.ConstantList;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerRequest (typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSequencesFinder : IConcurrentJointElementsSequencesFinder
{
    internal const uint SequenceLengthLimit = 5;

    /// <summary>
    /// Drops joint elements of one catalog entry that share geometry before they are offered to the
    /// search.
    /// </summary>
    private readonly IConcurrentJointElementSelector _jointElementSelector;
    /// <summary>
    /// Read once from the route trace info; both selection methods walk its JointElementInfos and
    /// keep only ids found in the available set.
    /// </summary>
    private readonly JointElementsCatalog            _jointElementsCatalog;

    public ConcurrentJointElementsSequencesFinder (
        IConcurrentJointElementSelector jointElementSelector,
        RouteTraceInfo                  routeTraceInfo
    )
    {
        Guard.ThrowIf.Argument.IsNull (jointElementSelector);
        Guard.ThrowIf.Argument.IsNull (routeTraceInfo);

        _jointElementSelector = jointElementSelector;
        _jointElementsCatalog = routeTraceInfo.JointElementsCatalog;
    }

    /// <summary>
    /// The guards run as soon as this is called, while the search is deferred until the result is
    /// enumerated. Each enumeration repeats the search with fresh traversers. Element selection for
    /// the mixed case also runs at call time.
    /// </summary>
    public IEnumerable<JointElementsSequence> FindSequences (
        AutomaticTraceRouteTerminalConnections terminalConnections,
        ConstantSet<ProductId>                 availableJointElementIds,
        CancellationToken                      cancellationToken
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized (availableJointElementIds.IsValid);

        Guard.ThrowIf.Argument.IsNull (terminalConnections);

        // With no transverse incut terminal, branching elements are never used, so only linear
        // elements are selected.
        if (!terminalConnections.StartConnection.IsTransverseIncutPoint() && !terminalConnections.EndConnection.IsTransverseIncutPoint())
            return FindSequencesOfOnlyLinearJointElements (in terminalConnections, availableJointElementIds, cancellationToken);

        return FindSequencesOfLinearAndBranchingJointElements (in terminalConnections, availableJointElementIds, cancellationToken);
    }

    /// <summary>
    /// One catalog pass fills both lists, so geometry deduplication runs once per entry whatever
    /// its type.
    /// </summary>
    private IEnumerable<JointElementsSequence> FindSequencesOfLinearAndBranchingJointElements (
        in AutomaticTraceRouteTerminalConnections terminalConnections,
        ConstantSet<ProductId>                    availableJointElementIds,
        CancellationToken                         cancellationToken
    )
    {
        (ConstantList<TypedJointElement> linearJointElements, ConstantList<TypedJointElement> branchingJointElements) =
            SelectLinearAndBranchingJointElements (availableJointElementIds);

        return SearchForJointElementsSequences (
            terminalConnections,
            linearJointElementVariationsAttacher:   new JointElementGeometryVariationsAttacher (linearJointElements),
            branchingJointElementVariationsAttacher: new JointElementGeometryVariationsAttacher (branchingJointElements),
            cancellationToken
        );
    }

    private IEnumerable<JointElementsSequence> FindSequencesOfOnlyLinearJointElements (
        in AutomaticTraceRouteTerminalConnections terminalConnections,
        ConstantSet<ProductId>                    availableJointElementIds,
        CancellationToken                         cancellationToken
    )
    {
        // Neither terminal is a transverse incut point here, so the initial branching phase yields
        // nothing and leaves both frontiers at depth zero. The empty branching list only fills the
        // parameter.
        return SearchForJointElementsSequences (
            terminalConnections,
            linearJointElementVariationsAttacher:    new JointElementGeometryVariationsAttacher (SelectOnlyLinearJointElements (availableJointElementIds)),
            branchingJointElementVariationsAttacher: new JointElementGeometryVariationsAttacher (ConstantList<TypedJointElement>.Empty),
            cancellationToken
        );
    }

    /// <summary>
    /// Results come in this order: the direct connection if there is one, then matches made through
    /// branching elements at a transverse incut terminal, then matches from the step-by-step linear
    /// expansion.
    /// </summary>
    private static IEnumerable<JointElementsSequence> SearchForJointElementsSequences (
        AutomaticTraceRouteTerminalConnections terminalConnections,
        JointElementGeometryVariationsAttacher linearJointElementVariationsAttacher,
        JointElementGeometryVariationsAttacher branchingJointElementVariationsAttacher,
        CancellationToken                      cancellationToken
    )
    {
        (ConnectionForJointElement startConnection, ConnectionForJointElement endConnection) = terminalConnections;

        ConnectionPointNode nodeFromStart = new (startConnection.ConnectionPoint);
        ConnectionPointNode nodeFromEnd   = new (endConnection.ConnectionPoint);

        // When a terminal is a transverse incut point, every later result passes through a
        // branching element attached to it, so the zero-element sequence is offered only when
        // neither terminal is one.
        if (!startConnection.IsTransverseIncutPoint() &&
            !endConnection.IsTransverseIncutPoint() &&
            AreConnectable (nodeFromStart, nodeFromEnd)
        )
            yield return JointElementsSequence.Empty (startConnection.ConnectionPoint);

        // The limits 2 and 3 cap how many times the start and end frontiers can each be advanced.
        ConnectionPointNodeFrontiersTraverser traverserFromStart = new (2, nodeFromStart);
        ConnectionPointNodeFrontiersTraverser traverserFromEnd   = new (3, nodeFromEnd);

        // This must be fully enumerated before the next phase. The frontiers advance only as a
        // side effect of enumeration, and the traverser getters read next throw while a next
        // frontier is half built.
        IEnumerable<JointElementsSequence> founded = AdvanceInitialFrontiersOnceVerifyingTransverseIncutPossibility (
            terminalConnections,
            traverserFromStart,
            traverserFromEnd,
            branchingJointElementVariationsAttacher,
            cancellationToken
        );

        foreach (JointElementsSequence joints in founded)
            yield return joints;

        // Continues from whatever depths the initial phase left, using only linear elements.
        founded = AdvanceFrontiersStepByStep (terminalConnections, traverserFromStart, traverserFromEnd, linearJointElementVariationsAttacher, cancellationToken);

        foreach (JointElementsSequence joints in founded)
            yield return joints;
    }

    /// <summary>
    /// Geometry deduplication is called only for linear entries, because this path never uses
    /// branching ones.
    /// </summary>
    private ConstantList<TypedJointElement> SelectOnlyLinearJointElements (ConstantSet<ProductId> availableJointElementIds)
    {
        ConstantList<TypedJointElement>.Builder builder = CreateBuilder<TypedJointElement> (0);

        foreach ((ProductId jointElementId, JointElementInfo jointElementCache) in _jointElementsCatalog.JointElementInfos)
        {
            if (availableJointElementIds.Contains (jointElementId))
            {
                JointElementType jointElementType = jointElementCache.JointElementType;

                if (jointElementType.IsLinear())
                {
                    ConstantList<Geometry.Axes.JointElement> distinctJointElementsFromCache = _jointElementSelector.SelectDistinctByGeometry (jointElementCache.JointElements);

                    builder.AddRange (SelectTypedJointElements (distinctJointElementsFromCache, jointElementType));
                }
            }
        }

        return builder.MoveToConstant();
    }

    private (
        ConstantList<TypedJointElement> linearJointElements,
        ConstantList<TypedJointElement> branchingJointElements
    ) SelectLinearAndBranchingJointElements (ConstantSet<ProductId> availableJointElementIds)
    {
        ConstantList<TypedJointElement>.Builder linearJointElements   = CreateBuilder<TypedJointElement> (0);
        ConstantList<TypedJointElement>.Builder branchingJointElements = CreateBuilder<TypedJointElement> (0);

        foreach ((ProductId jointElementId, JointElementInfo jointElementCache) in _jointElementsCatalog.JointElementInfos)
        {
            if (availableJointElementIds.Contains (jointElementId))
            {
                JointElementType jointElementType = jointElementCache.JointElementType;
                // Deduplication runs before the type test because both kinds are kept here.
                ConstantList<Geometry.Axes.JointElement> distinctJointElementsFromCache = _jointElementSelector.SelectDistinctByGeometry (jointElementCache.JointElements);

                if (jointElementType.IsLinear())
                    linearJointElements.AddRange (SelectTypedJointElements (distinctJointElementsFromCache, jointElementType));
                else
                    branchingJointElements.AddRange (SelectTypedJointElements (distinctJointElementsFromCache, jointElementType));
            }
        }

        return (linearJointElements.MoveToConstant(), branchingJointElements.MoveToConstant());
    }

    /// <summary>
    /// Advances each transverse incut terminal's frontier exactly once. It attaches only branching
    /// elements whose trunk fits that terminal's movable trace length. When both terminals are
    /// transverse incut points, the start side is expanded first without yielding. Results then
    /// come only from the end side's expansion matched against the start's new depth-1 nodes, so
    /// each such result carries a branching element at both ends.
    /// </summary>
    private static IEnumerable<JointElementsSequence> AdvanceInitialFrontiersOnceVerifyingTransverseIncutPossibility (
        AutomaticTraceRouteTerminalConnections terminalConnections,
        ConnectionPointNodeFrontiersTraverser  traverserFromStart,
        ConnectionPointNodeFrontiersTraverser  traverserFromEnd,
        JointElementGeometryVariationsAttacher jointElementsAttacher,
        CancellationToken                      cancellationToken
    )
    {
        // Both traversers must still be at depth zero, because this phase makes the first step
        // from each transverse incut terminal.
        Guard.ThrowIf.Precondition.Failed (
            traverserFromStart.CurrentFrontierDepth == 0 && traverserFromEnd.CurrentFrontierDepth == 0,
            "The frontier traversers don't correspond to initial frontiers: they have already been advanced"
        );

        bool                       isStartTransverseIncutPoint = terminalConnections.StartConnection.IsTransverseIncutPoint();
        bool                       isEndTransverseIncutPoint   = terminalConnections.EndConnection.IsTransverseIncutPoint();
        ConnectionPointParameters  startConnectionPoint        = terminalConnections.StartConnection.ConnectionPoint;

        if (isStartTransverseIncutPoint)
        {
            IEnumerable<(ConnectionPointNodeInfo nodeFromStart, ConnectionPointNodeInfo nodeFromEnd)> connectedNodeInfoPairs =
                AdvanceFrontierAndSelectConnectableNodeInfoPairs (
                    traverserFromStart,
                    traverserFromEnd,
                    nextNodesProvider: node => jointElementsAttacher.AttachViaFromSide (node, jointElement => CanTransverselyIncut (jointElement, terminalConnections.StartConnection)),
                    cancellationToken
                );

            // The loop runs even when nothing is yielded, because enumerating it is what dequeues
            // the root and builds the start frontier's depth-1 nodes.
            foreach ((ConnectionPointNodeInfo nodeFromStart, ConnectionPointNodeInfo nodeFromEnd) in connectedNodeInfoPairs)
            {
                // A start-side branching node paired with the bare end terminal is dropped when
                // the end is also a transverse incut point. Results for that case come from the
                // end-side expansion below.
                if (!isEndTransverseIncutPoint)
                    yield return new JointElementsSequence (startConnectionPoint, nodeFromStart, nodeFromEnd);
            }
        }

        if (isEndTransverseIncutPoint)
        {
            // The roles swap here: the end frontier is advanced and matched against the start
            // frontier, which may already be at depth 1 from the block above. Pairs come back as
            // (advanced, opposite), hence the end-first names.
            IEnumerable<(ConnectionPointNodeInfo nodeFromEnd, ConnectionPointNodeInfo nodeFromStart)> connectedNodeInfoPairs =
                AdvanceFrontierAndSelectConnectableNodeInfoPairs (
                    traverserFromEnd,
                    traverserFromStart,
                    nextNodesProvider: node => jointElementsAttacher.AttachViaFromSide (node, jointElement => CanTransverselyIncut (jointElement, terminalConnections.EndConnection)),
                    cancellationToken
                );

            foreach ((ConnectionPointNodeInfo nodeFromEnd, ConnectionPointNodeInfo nodeFromStart) in connectedNodeInfoPairs)
                yield return new JointElementsSequence (startConnectionPoint, nodeFromStart, nodeFromEnd);
        }
    }

    /// <summary>
    /// Repeatedly expands the smaller frontier with linear elements until either frontier is empty
    /// or both have reached their limits. Example: with counts start 1 and end 1, start advances
    /// because ties go to start. If start then holds 4 nodes against end's 1, end advances next.
    /// Once one side is at its limit, the other side is advanced regardless of counts.
    /// </summary>
    private static IEnumerable<JointElementsSequence> AdvanceFrontiersStepByStep (
        AutomaticTraceRouteTerminalConnections terminalConnections,
        ConnectionPointNodeFrontiersTraverser  traverserFromStart,
        ConnectionPointNodeFrontiersTraverser  traverserFromEnd,
        JointElementGeometryVariationsAttacher jointElementsAttacher,
        CancellationToken                      cancellationToken
    )
    {
        // An empty frontier means nothing more can be reached from that side, so no further pairs
        // are possible.
        while (
            traverserFromStart.NodesInCurrentFrontierCount > 0 &&
            traverserFromEnd.NodesInCurrentFrontierCount > 0 &&
            !(traverserFromStart.MaxFrontierDepthIsReached && traverserFromEnd.MaxFrontierDepthIsReached)
        )
        {
            bool advanceFrontierFromStart =
                traverserFromStart.NodesInCurrentFrontierCount <= traverserFromEnd.NodesInCurrentFrontierCount ||
                traverserFromEnd.MaxFrontierDepthIsReached;

            // If start was chosen but is already at its limit, end is advanced instead. The loop
            // condition ensures end is then below its limit.
            bool advanceFrontierFromStartIsAvailable =
                advanceFrontierFromStart &&
                !traverserFromStart.MaxFrontierDepthIsReached;

            // Start-side nodes grow through AttachViaToSide, and end-side nodes through
            // AttachViaFromSide with no element filter.
            IEnumerable<(ConnectionPointNodeInfo fromStart, ConnectionPointNodeInfo fromEnd)> connectedNodeInfoPairs =
                advanceFrontierFromStartIsAvailable
                    ? AdvanceFrontierAndSelectConnectableNodeInfoPairs (
                        traverserFromStart,
                        traverserFromEnd,
                        nextNodesProvider: jointElementsAttacher.AttachViaToSide,
                        cancellationToken
                    )
                    : AdvanceFrontierAndSelectConnectableNodeInfoPairs (
                        traverserFromEnd,
                        traverserFromStart,
                        nextNodesProvider: node => jointElementsAttacher.AttachViaFromSide (node, null),
                        cancellationToken
                    );

            // The tuple names follow the start-advanced case. When end was advanced, the first
            // element is the end-side node, and the two conditionals below swap the pair so the
            // start-side node is always passed first.
            foreach ((ConnectionPointNodeInfo fromStart, ConnectionPointNodeInfo fromEnd) in connectedNodeInfoPairs)
            {
                ConnectionPointParameters startConnectionPoint = terminalConnections.StartConnection.ConnectionPoint;
                ConnectionPointNodeInfo nodeInfo = advanceFrontierFromStartIsAvailable ? fromStart : fromEnd;
                ConnectionPointNodeInfo oppositeNodeInfo = advanceFrontierFromStartIsAvailable ? fromEnd : fromStart;
                
                yield return new JointElementsSequence (startConnectionPoint, nodeInfo, oppositeNodeInfo);
            }
        }
    }

    /// <summary>
    /// Tags each raw pair with depths: the advanced node gets one level beyond its traverser's
    /// current depth, and the opposite node gets the opposite traverser's current depth. Both
    /// depths and the opposite node collection are read before the inner sequence starts, while no
    /// next frontier holds nodes; the getters would throw otherwise.
    /// </summary>
    private static IEnumerable<(ConnectionPointNodeInfo advancedFrontierInfo, ConnectionPointNodeInfo oppositeFrontierInfo)>
        AdvanceFrontierAndSelectConnectableNodeInfoPairs (
        ConnectionPointNodeFrontiersTraverser                  advanceableFrontierTraverser,
        ConnectionPointNodeFrontiersTraverser                  oppositeFrontierTraverser,
        Func<ConnectionPointNode, IEnumerable<ConnectionPointNode>> nextNodesProvider,
        CancellationToken                                         cancellationToken
    )
    {
        IEnumerable<(ConnectionPointNode fromAdvancedFrontier, ConnectionPointNode fromOppositeFrontier)> connectedNodePairs =
            AdvanceFrontierAndSelectConnectableNodePairs (
                advanceableFrontierTraverser,
                oppositeFrontierTraverser.CurrentFrontierNodes,
                nextNodesProvider,
                cancellationToken
            );

        uint nextDepthOfAdvancedFrontier = advanceableFrontierTraverser.CurrentFrontierDepth + 1;
        uint depthOfOppositeFrontier     = oppositeFrontierTraverser.CurrentFrontierDepth;

        foreach ((ConnectionPointNode fromAdvancedFrontier, ConnectionPointNode fromOppositeFrontier) in connectedNodePairs)
        {
            ConnectionPointNodeInfo advancedFrontierInfo  = new (fromAdvancedFrontier, nextDepthOfAdvancedFrontier);
            ConnectionPointNodeInfo oppositeFrontierInfo = new (fromOppositeFrontier, depthOfOppositeFrontier);

            yield return (advancedFrontierInfo, oppositeFrontierInfo);
        }
    }

    /// <summary>
    /// Drains the advanceable traverser's current frontier and expands each node through the
    /// provider. It yields every pair of a new node and an opposite node it connects to. Depth
    /// advances only after the last node, so stopping enumeration early leaves the traverser with a
    /// half-filled next frontier.
    /// </summary>
    private static IEnumerable<(ConnectionPointNode advancedFrontier, ConnectionPointNode oppositeFrontier)>
        AdvanceFrontierAndSelectConnectableNodePairs (
        ConnectionPointNodeFrontiersTraverser        advanceableFrontierTraverser,
        IReadOnlyCollection<ConnectionPointNode>     oppositeFrontierNodes,
        Func<ConnectionPointNode, IEnumerable<ConnectionPointNode>> nextNodesProvider,
        CancellationToken                            cancellationToken
    )
    {
        // A traverser at its limit can't take nodes for a further frontier.
        Guard.ThrowIf.Precondition.Failed (!advanceableFrontierTraverser.MaxFrontierDepthIsReached, "Max frontier depth is reached");

        while (advanceableFrontierTraverser.TryDequeueFromCurrentFrontier (out ConnectionPointNode? currentNode))
        {
            foreach (ConnectionPointNode nextNode in nextNodesProvider (currentNode))
            {
                IEnumerable<ConnectionPointNode> connectableNodes = SelectConnectableNodes (nextNode, oppositeFrontierNodes, cancellationToken);

                foreach (ConnectionPointNode connectableNode in connectableNodes)
                    yield return (nextNode, connectableNode);

                // Queued after its matches are yielded, whether or not any matched, so later steps
                // can extend it.
                advanceableFrontierTraverser.EnqueueToNextFrontier (nextNode);
            }
        }

        // If nothing was queued, the traverser keeps its depth with an empty current frontier,
        // which ends the step-by-step loop.
        advanceableFrontierTraverser.AdvanceToNextFrontierIfAnyNodeEnqueued();
    }

    /// <summary>
    /// Filtering is lazy, and cancellation is checked once per candidate, so an empty opposite
    /// frontier makes no check.
    /// </summary>
    private static IEnumerable<ConnectionPointNode> SelectConnectableNodes (
        ConnectionPointNode                   target,
        IEnumerable<ConnectionPointNode>      candidates,
        CancellationToken                     cancellationToken
    )
    {
        foreach (ConnectionPointNode candidate in candidates)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (AreConnectable (target, candidate))
                yield return candidate;
        }
    }

    private static bool AreConnectable (ConnectionPointNode first, ConnectionPointNode second)
    {
        // CanConnect takes the orientations by ref, so they are read into locals and the nodes
        // themselves are not passed by reference.
        UnitQuaternion firstOrientation  = first.Orientation;
        UnitQuaternion secondOrientation = second.Orientation;

        return CanConnect (first.ConnectionPoint, ref firstOrientation, second.ConnectionPoint, ref secondOrientation);
    }

    /// <summary>
    /// A branching element qualifies for a transverse incut only if its trunk length is above zero
    /// and below the connection's movable trace length, with Distance.Epsilon as tolerance in both
    /// comparisons. Example: a trunk of length zero is rejected.
    /// </summary>
    private static bool CanTransverselyIncut (in Geometry.Axes.JointElement jointElement, ConnectionForJointElement connectionForJointElement)
    {
        Distance trunkLength = jointElement.TrunkLength;

        return trunkLength.GreaterThan (Distance.Zero, Distance.Epsilon) &&
               trunkLength.LessThan (connectionForJointElement.MovableTraceLength, Distance.Epsilon);
    }

    /// <summary>
    /// Lazily pairs each geometry with the type of the catalog entry it came from.
    /// </summary>
    private static IEnumerable<TypedJointElement> SelectTypedJointElements (
        ConstantList<Geometry.Axes.JointElement> jointElements,
        JointElementType                         jointElementType
    )
    {
        foreach (Geometry.Axes.JointElement jointElement in jointElements)
            yield return new TypedJointElement (jointElementType, jointElement);
    }

    /// <summary>
    /// A level-by-level breadth-first queue. One Queue holds the current frontier at its front and
    /// the next frontier behind it, and two counters mark where each ends.
    /// </summary>
    private sealed class ConnectionPointNodeFrontiersTraverser
    {
        /// <summary>
        /// Example: the current frontier is [a, b] with count 2. Dequeuing a and enqueuing a1 and
        /// a2 gives the queue [b, a1, a2], with current count 1 and next count 2. After b is
        /// dequeued, advancing makes a1 and a2 the current frontier one level deeper.
        /// </summary>
        private readonly Queue<ConnectionPointNode> _nodesQueue = new();

        /// <summary>
        /// The number of advances allowed; the constructor rejects zero.
        /// </summary>
        private readonly uint _maxFrontierDepth;

        private uint _nodesInCurrentFrontierCount;
        private uint _nodesInNextFrontierCount;
        private uint _currentFrontierDepth;
        /// <summary>
        /// Set once depth reaches the limit. From then on, nodes can't be queued for a further
        /// frontier.
        /// </summary>
        private bool _maxFrontierDepthIsReached;

        public ConnectionPointNodeFrontiersTraverser (uint maxFrontierDepth, ConnectionPointNode initialNode)
        {
            Guard.ThrowIf.Argument.IsNull (initialNode);
            Guard.ThrowIf.Argument.IsZero (maxFrontierDepth);

            _nodesQueue.Enqueue (initialNode);

            _maxFrontierDepth              = maxFrontierDepth;
            _nodesInCurrentFrontierCount   = 1;
            _nodesInNextFrontierCount      = 0;
            _currentFrontierDepth          = 0;
            _maxFrontierDepthIsReached     = false;
        }

        /// <summary>
        /// These getters throw while the next frontier holds nodes, because the queue then mixes
        /// two frontiers.
        /// </summary>
        public uint NodesInCurrentFrontierCount
        {
            get
            {
                ThrowIfNextFrontierIsNotEmpty();

                return _nodesInCurrentFrontierCount;
            }
        }

        public uint CurrentFrontierDepth
        {
            get
            {
                ThrowIfNextFrontierIsNotEmpty();

                return _currentFrontierDepth;
            }
        }

        public bool MaxFrontierDepthIsReached
        {
            get
            {
                ThrowIfNextFrontierIsNotEmpty();

                return _maxFrontierDepthIsReached;
            }
        }

        /// <summary>
        /// Returns the live queue itself. It equals the current frontier only while the next
        /// frontier is empty, and its contents change when this traverser is advanced later.
        /// </summary>
        public IReadOnlyCollection<ConnectionPointNode> CurrentFrontierNodes
        {
            get
            {
                ThrowIfNextFrontierIsNotEmpty();

                return _nodesQueue;
            }
        }

        /// <summary>
        /// Called after the current frontier is drained. When nothing was queued, depth, count and
        /// the flag stay as they are. With a limit of 2, the second advance that finds queued nodes
        /// sets the flag.
        /// </summary>
        public void AdvanceToNextFrontierIfAnyNodeEnqueued()
        {
            Guard.ThrowIf.Precondition.Failed (_nodesInCurrentFrontierCount == 0, "The current frontier is not empty");

            if (_nodesInNextFrontierCount is 0)
                return;

            _nodesInCurrentFrontierCount = _nodesInNextFrontierCount;
            _nodesInNextFrontierCount    = 0;
            _currentFrontierDepth++;
            _maxFrontierDepthIsReached = _currentFrontierDepth >= _maxFrontierDepth;
        }

        public bool TryDequeueFromCurrentFrontier ([System.Diagnostics.CodeAnalysis.NotNullWhen (true)] out ConnectionPointNode? node)
        {
            // Checking the counter instead of the queue keeps next-frontier nodes queued behind
            // from being taken as current ones.
            if (_nodesInCurrentFrontierCount == 0)
            {
                node = null;
                return false;
            }

            _nodesInCurrentFrontierCount--;
            node = _nodesQueue.Dequeue();

            return true;
        }

        public void EnqueueToNextFrontier (ConnectionPointNode node)
        {
            Guard.ThrowIf.Argument.IsNull (node);
            Guard.ThrowIf.Precondition.Failed (!_maxFrontierDepthIsReached, "Max frontier depth is reached");

            _nodesInNextFrontierCount++;
            _nodesQueue.Enqueue (node);
        }

        private void ThrowIfNextFrontierIsNotEmpty() =>
            Guard.ThrowIf.Precondition.Failed (_nodesInNextFrontierCount == 0, "The next frontier is not empty");
    }
}
