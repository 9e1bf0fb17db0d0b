/*
 * Works out and performs the automatic routing of traces in a project. The read handler asks a
 * planner for a placement of the trace to insert. It then asks the connector whether the planned
 * segment can meet the end trace directly and which joint element products would fit. The write
 * handler resolves the target product and view and configures the view with the command's system
 * and construction. It then lets the route inserter place the route's elements in order: the
 * first, then the inner ones, then the last. The connector's TryConnect later closes an inserted
 * trace, either through a chosen joint element or by a direct connection and merge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Editor.Pipe.Reactors.Resources;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RouteTrace;
using Eldeza.ServerUtils.Trace;
using Eldeza.ServerUtils.Trace.Merge;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Read-side handler whose only failure path is argument guards; a route that cannot be closed is
/// reported through ClosingTraceSegmentConnectionsData.NoConnections, not through error messages.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetClosingTraceSegmentConnectionsCommandHandler(
    IConcurrentRepository repository,
    IConcurrentTraceSegmentInsertionPlanCalculator traceSegmentInsertionPlanCalculator,
    IConcurrentClosingTraceSegmentConnector closingTraceSegmentConnector)
    : ConcurrentFallibleReadCommandHandler<ClosingTraceSegmentConnectionsData, GetClosingTraceSegmentConnectionsCommand>(Guard.ThrowIf.Argument.IsNull(repository))
{
    /// <summary>
    /// Produces the insertion plan whose placement and previous-trace connection the connector then
    /// evaluates.
    /// </summary>
    private readonly IConcurrentTraceSegmentInsertionPlanCalculator _traceSegmentInsertionPlanCalculator
        = Guard.ThrowIf.Argument.IsNull(traceSegmentInsertionPlanCalculator);

    private readonly IConcurrentClosingTraceSegmentConnector _closingTraceSegmentConnector
        = Guard.ThrowIf.Argument.IsNull(closingTraceSegmentConnector);


    /// <summary>
    /// Always returns true with null error messages, so callers must inspect the output data to
    /// learn that no closing connection exists.
    /// </summary>
    protected override bool TryExecute(
        GetClosingTraceSegmentConnectionsCommand command,
        IRepositoryReadAccess readConnection,
        [NotNullWhen(true)] out ClosingTraceSegmentConnectionsData? output,
        [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(readConnection);

        output = GetClosingConnections(command, readConnection);
        errorMessages = null;

        return true;
    }


    /// <summary>
    /// The start side of the segment is planned from PreviousTraceConnection and the whitelist,
    /// while the end side is judged from EndTraceConnection; a failed plan short-circuits to
    /// NoConnections without calling the connector.
    /// </summary>
    private ClosingTraceSegmentConnectionsData GetClosingConnections(GetClosingTraceSegmentConnectionsCommand command,
                                                                     IRepositoryReadAccess readConnection)
        => TryPlanSegmentInsertion(command, readConnection, out var segmentInsertionPlan)
            ? _closingTraceSegmentConnector.GetConnections(readConnection, command.TraceToInsertId,
                                                           command.TraceAxis, segmentInsertionPlan,
                                                           command.EndTraceConnection)
            : ClosingTraceSegmentConnectionsData.NoConnections;


    private bool TryPlanSegmentInsertion(GetClosingTraceSegmentConnectionsCommand command,
                                         IRepositoryReadAccess readConnection,
                                         out TraceSegmentInsertionPlan plan)
        => _traceSegmentInsertionPlanCalculator.TryPlanSegmentInsertion(readConnection, command.TraceToInsertId,
            command.TraceAxis, command.PreviousTraceConnection, command.JointElementProductsWhitelist, out plan);
}


/// <summary>
/// Write-side handler that runs its work under a transaction described as RoutingPipe in default
/// mode; each failing step returns false with a single message naming that step.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertAutomaticTraceRouteCommandHandler(
    IConcurrentRepository repository,
    IConcurrentViewForTraceRoutingConfigurator viewForTraceRoutingConfigurator,
    IConcurrentAutomaticTraceRouteInserter traceRouteInserter)
    : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, InsertAutomaticTraceRouteCommand>(Guard.ThrowIf.Argument.IsNull(repository),
                                                                                                new TransactionInfo(TransactionDescription.RoutingPipe,
                                                                                                                    TransactionMode.Default))
{
    private readonly IConcurrentViewForTraceRoutingConfigurator _viewForTraceRoutingConfigurator
        = Guard.ThrowIf.Argument.IsNull(viewForTraceRoutingConfigurator);

    private readonly IConcurrentAutomaticTraceRouteInserter _traceRouteInserter
        = Guard.ThrowIf.Argument.IsNull(traceRouteInserter);


    /// <summary>
    /// Steps run in a fixed order and stop at the first failure: resolve product and view,
    /// configure the view, then insert the route. The view is configured before the route's
    /// elements are inserted into it.
    /// </summary>
    protected override bool TryExecute(InsertAutomaticTraceRouteCommand command,
                                       RepositoryWriteAccess writeAccess,
                                       out EmptyOutput output,
                                       [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // Assigned up front so every early return leaves the out parameter set, as C# requires.
        output = default;

        // A failure here means neither the view configuration nor the insertion is attempted.
        if (!writeAccess.TryResolveProductAndView(command.ProductId, command.ViewId, out var product, out var view))
        {
            errorMessages = [Strings.CanNotAccessTheTraceProduct];
            return false;
        }

        if (!_viewForTraceRoutingConfigurator.TryConfigureView(product, view, command.SystemAndConstruction, writeAccess))
        {
            errorMessages = [Strings.CanNotApplyTheTraceSystemAndConstruction];
            return false;
        }

        if (!_traceRouteInserter.TryInsertTraceRoute(command.TraceRoute, new TargetProductInfo(product, view), writeAccess))
        {
            errorMessages = [Strings.CanNotInsertTheTraceRoute];
            return false;
        }

        output = default;
        errorMessages = null;

        return true;
    }
}


[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentAutomaticTraceRouteInserter : IConcurrentAutomaticTraceRouteInserter
{
    /// <summary>
    /// Places one route element at a time, either an endpoint element carrying terminal connections
    /// or an inner element without them.
    /// </summary>
    private readonly IConcurrentAutomaticTraceElementInserter _traceElementInserter;
    /// <summary>
    /// Kept alongside the other collaborators for the endpoint adjustments made before insertion.
    /// </summary>
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentTraceAdjuster _traceAdjuster;


    public ConcurrentAutomaticTraceRouteInserter(IConcurrentAutomaticTraceElementInserter traceElementInserter,
                                                 IConcurrentTraceDescriptionProvider traceDescriptionProvider,
                                                 IConcurrentTraceAdjuster traceAdjuster)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);
        Guard.ThrowIf.Argument.IsNull(traceAdjuster);
        Guard.ThrowIf.Argument.IsNull(traceElementInserter);

        _traceElementInserter = traceElementInserter;
        _traceDescriptionProvider = traceDescriptionProvider;
        _traceAdjuster = traceAdjuster;
    }


    /// <summary>
    /// An empty route succeeds without any repository change. Otherwise both terminal endpoints are
    /// adjusted before any element is placed. The route is then dispatched by element count, so a
    /// single element receives both terminal connections at once.
    /// </summary>
    public bool TryInsertTraceRoute(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
    {
        Guard.ThrowIf.Argument.IsNull(traceRoute);

        // TargetProductInfo is a struct, so a default instance is rejected here rather than
        // failing deep inside element insertion.
        Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);

        if (traceRoute.Elements.IsEmpty)
        {
            return true;
        }

        // These adjustments happen before insertion and are not reverted here if a later insertion
        // returns false.
        AdjustOwningTraceEndpoint(traceRoute.TerminalConnections.StartConnection, writeAccess);
        AdjustOwningTraceEndpoint(traceRoute.TerminalConnections.EndConnection, writeAccess);

        // With exactly one element the route is both first and last element. With two or more, the
        // start connection goes only to the first and the end connection only to the last.
        return traceRoute.Elements.Count == 1
            ? TryInsertSingleElementTraceRoute(traceRoute, target, writeAccess)
            : TryInsertMultiElementTraceRoute(traceRoute, target, writeAccess);
    }

    /// <summary>
    /// Passes both terminal connections to the same element, so it is attached at both ends in one
    /// call.
    /// </summary>
    private bool TryInsertSingleElementTraceRoute(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
        => _traceElementInserter.TryInsertEndpointElement(traceRoute.FirstElement, traceRoute.TerminalConnections.StartConnection,
                                                          traceRoute.TerminalConnections.EndConnection, traceRoute.TraceAxisKind,
                                                          target, writeAccess);

    /// <summary>
    /// The &amp;&amp; chain stops at the first failing step; elements already inserted by earlier
    /// steps are not removed by this method.
    /// </summary>
    private bool TryInsertMultiElementTraceRoute(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
    {
        return TryInsertFirstElement(traceRoute, target, writeAccess)
            && TryInsertInnerElements(traceRoute, target, writeAccess)
            && TryInsertLastElement(traceRoute, target, writeAccess);
    }

    /// <summary>
    /// The null end connection leaves the far side of the first element to be joined by the
    /// following element rather than a terminal trace.
    /// </summary>
    private bool TryInsertFirstElement(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
        => _traceElementInserter.TryInsertEndpointElement(traceRoute.FirstElement, traceRoute.TerminalConnections.StartConnection, null,
                                                          traceRoute.TraceAxisKind, target, writeAccess);

    /// <summary>
    /// Walks indices 1 through Count - 2. For 4 elements it inserts indices 1 and 2; for 2 elements
    /// the loop body never runs, because the first and last elements are handled separately.
    /// </summary>
    private bool TryInsertInnerElements(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
    {
        var elements = traceRoute.Elements;

        for (int lastElementIdx = elements.Count - 1, elementIdx = 1; elementIdx < lastElementIdx; ++elementIdx)
        {
            if (!_traceElementInserter.TryInsertInnerElement(elements[elementIdx], target, writeAccess))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Mirrors the first-element call: no start connection, only the route's end connection.
    /// </summary>
    private bool TryInsertLastElement(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess)
        => _traceElementInserter.TryInsertEndpointElement(traceRoute.LastElement, null, traceRoute.TerminalConnections.EndConnection,
                                                          traceRoute.TraceAxisKind, target, writeAccess);


    /// <summary>
    /// The begin point is checked before the end point, so when both are codirectional with the
    /// reference the begin point wins. When neither is, an InvalidOperationException is thrown
    /// instead of returning null.
    /// </summary>
    [return: NotNull]
    private static ConnectionPointParameters SelectCodirectionalEndpointConnectionOrThrow(TraceGeometry traceGeometry,
                                                                                          in ConnectionPointParameters reference)
    {
        if (reference.Direction.IsCodirectional(traceGeometry.BeginConnectionPoint.Direction))
        {
            return traceGeometry.BeginConnectionPoint;
        }

        if (reference.Direction.IsCodirectional(traceGeometry.EndConnectionPoint.Direction))
        {
            return traceGeometry.EndConnectionPoint;
        }

        throw new InvalidOperationException("Unable to select codirectional endpoint connection");
    }
}


/// <summary>
/// Serves two phases with the same alignment logic. GetConnections evaluates a planned, not yet
/// inserted segment against the end trace. TryConnect later joins an existing trace instance to
/// that end trace.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClosingTraceSegmentConnector(
    IConcurrentTraceConnectionsProvider traceConnectionsProvider,
    IConcurrentTraceDescriptionProvider traceDescriptionProvider,
    IConcurrentTraceSegmentPlacementCalculator traceSegmentPlacementCalculator,
    IConcurrentTraceConnectionPointProvider traceConnectionPointProvider,
    IConcurrentJointElementInserter jointElementInserter,
    IConcurrentTraceMerger traceMerger,
    IConcurrentParametricUpdater parametricUpdater) : IConcurrentClosingTraceSegmentConnector
{
    private readonly IConcurrentTraceConnectionsProvider _traceConnectionsProvider
        = Guard.ThrowIf.Argument.IsNull(traceConnectionsProvider);

    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider
        = Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);

    private readonly IConcurrentTraceSegmentPlacementCalculator _traceSegmentPlacementCalculator
        = Guard.ThrowIf.Argument.IsNull(traceSegmentPlacementCalculator);

    private readonly IConcurrentTraceConnectionPointProvider _traceConnectionPointProvider
        = Guard.ThrowIf.Argument.IsNull(traceConnectionPointProvider);

    private readonly IConcurrentJointElementInserter _jointElementInserter
        = Guard.ThrowIf.Argument.IsNull(jointElementInserter);

    private readonly IConcurrentTraceMerger _traceMerger
        = Guard.ThrowIf.Argument.IsNull(traceMerger);

    private readonly IConcurrentParametricUpdater _parametricUpdater
        = Guard.ThrowIf.Argument.IsNull(parametricUpdater);


    /// <summary>
    /// Builds the segment geometry the plan would produce, aligns the end trace's joint connection
    /// against it, and then asks the connections provider two questions with the same
    /// direct-connect flag. It asks whether a direct connection works and which joint element
    /// products are feasible.
    /// </summary>
    public ClosingTraceSegmentConnectionsData GetConnections(IRepositoryReadAccess readAccess, ModelId traceToInsertId,
                                                             TraceAxisPlacement traceAxis, TraceSegmentInsertionPlan plan,
                                                             TraceConnectionPointParameters endTraceConnection)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(endTraceConnection);

        // Without a joint-element connection on the end trace or a computed placement there is
        // nothing to evaluate, so no connections are reported.
        if (endTraceConnection.ConnectionForJointElement is null || !plan.Placement.HasValue)
        {
            return ClosingTraceSegmentConnectionsData.NoConnections;
        }

        if (!TryBuildPlannedSegmentGeometry(readAccess, traceToInsertId, plan.Placement.Value, out var segmentGeometry))
        {
            return ClosingTraceSegmentConnectionsData.NoConnections;
        }

        // The end connection is realigned with a reference derived from the planned geometry near
        // the axis end; a null result means no usable victim connection.
        var victimConnection = AlignVictimConnection(endTraceConnection, segmentGeometry, traceAxis.Kind, traceAxis.End);

        if (victimConnection is null)
        {
            return ClosingTraceSegmentConnectionsData.NoConnections;
        }

        // Direct connection is allowed only when the plan has no connection to a previous trace
        // and the axis permits rotating the trace. For example, a plan attached to a previous
        // trace yields false even when CanRotateTrace is true.
        var canConnectDirectly = !plan.ConnectionToPreviousTrace.HasValue && traceAxis.CanRotateTrace;

        return new ClosingTraceSegmentConnectionsData(
            _traceConnectionsProvider.CanConnectDirectly(victimConnection, segmentGeometry,
                                                         traceAxis.Kind, traceAxis.End,
                                                         canConnectDirectly),
            GetFeasibleJointElementIds(readAccess, segmentGeometry, victimConnection, traceAxis, canConnectDirectly));
    }


    /// <summary>
    /// Unlike GetConnections, this works from the actual geometry of the trace instance in the
    /// repository, so any placement already applied to it is taken into account.
    /// </summary>
    public bool TryConnect(TargetProductInfo target, RepositoryWriteAccess writeAccess, IProductInstance traceToClose,
                           TraceAxisPlacement traceAxis, TraceConnectionPointParameters endTraceConnection,
                           ModelId? endJointElementId, bool canRotateTrace)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(traceToClose);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(endTraceConnection);

        if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(traceToClose.AsReadOnly(),
                writeAccess.ReadAccess, out var traceDescription))
        {
            return false;
        }

        var segmentGeometry = traceDescription.Geometry;
        // Same alignment as in GetConnections, now against the real geometry rather than the
        // planned one.
        var victimConnection = AlignVictimConnection(endTraceConnection, segmentGeometry, traceAxis.Kind, traceAxis.End);

        if (victimConnection is null)
        {
            return false;
        }

        // When a joint element id is supplied, the outcome depends only on that joint element
        // path; a failure there does not fall back to a direct connection.
        if (endJointElementId.HasValue)
        {
            return TryConnectByJointElement(target, writeAccess, traceToClose, segmentGeometry, traceAxis,
                                            victimConnection, endJointElementId.Value, canRotateTrace);
        }

        if (!_traceConnectionsProvider.CanConnectDirectly(victimConnection, segmentGeometry, traceAxis.Kind,
                                                          traceAxis.End, canRotateTrace))
        {
            return false;
        }

        // A merge is attempted only for a movable victim connection. Its result is discarded, so
        // once CanConnectDirectly has passed the method returns true whether or not a merge took
        // place.
        if (victimConnection.MovableConnection)
        {
            _traceMerger.TryMerge(victimConnection.TraceId, traceToClose.Id, writeAccess, out _);
        }

        return true;
    }


    /// <summary>
    /// Selects a placement for exactly the requested joint element, rolls the trace if allowed,
    /// rereads the trace's end connection, and inserts the joint element between the two
    /// connections.
    /// </summary>
    private bool TryConnectByJointElement(TargetProductInfo target, RepositoryWriteAccess writeAccess,
                                          IProductInstance traceToClose, TraceGeometry segmentGeometry,
                                          TraceAxisPlacement traceAxis, ConnectionForJointElement victimConnection,
                                          ModelId endJointElementId, bool canRotateTrace)
    {
        if (!_traceConnectionsProvider.TrySelectJointElement(
                writeAccess.ReadAccess,
                victimConnection,
                segmentGeometry,
                traceAxis.Kind,
                traceAxis.End,
                JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet.Create(endJointElementId)),
                canRotateTrace,
                out var jointElement))
        {
            return false;
        }

        // The roll and parametric update happen before the end connection point is read below, so
        // that read sees the trace after rotation.
        ApplyEndpointRoll(traceToClose, segmentGeometry, traceAxis, jointElement, victimConnection, canRotateTrace);

        if (!_traceConnectionPointProvider.TryGetFromLinearSegment(traceToClose, traceAxis.Kind, traceAxis.End, writeAccess.ReadAccess,
                                                                   out var endSegmentConnection))
        {
            return false;
        }

        var endConnectionVictimInfo = endSegmentConnection.ConnectionForJointElement;

        if (endConnectionVictimInfo is null)
        {
            return false;
        }

        // The joint element sits between the end trace's victim connection and the closing trace's
        // own end connection; the inserted element id is discarded.
        return _jointElementInserter.TryInsertBetween(
            target, writeAccess, jointElement.JointElement, victimConnection, endConnectionVictimInfo, out _);
    }


    /// <summary>
    /// Mutates traceToClose in place when rotation is allowed, then runs the parametric update on
    /// it; with canRotateTrace false the trace is left untouched.
    /// </summary>
    private void ApplyEndpointRoll(
        IProductInstance traceToClose,
        TraceGeometry segmentGeometry,
        TraceAxisPlacement traceAxis,
        JointElementPlacement jointElement,
        ConnectionForJointElement victimConnection,
        bool canRotateTrace)
    {
        if (!canRotateTrace)
        {
            return;
        }

        _traceSegmentPlacementCalculator
            .GetEndpointRoll(segmentGeometry, traceAxis, jointElement, victimConnection)
            .ApplyTo(traceToClose, segmentGeometry);

        _parametricUpdater.Update(traceToClose);
    }


    /// <summary>
    /// Uses the product description because the trace is not inserted yet. The product geometry is
    /// first fitted to the planned axis placement and the planned roll is applied afterwards, so
    /// the roll acts on the fitted geometry.
    /// </summary>
    private bool TryBuildPlannedSegmentGeometry(IRepositoryReadAccess readAccess, ModelId traceToInsertId, TraceSegmentPlacement placement,
                                                [NotNullWhen(true)] out TraceGeometry? segmentGeometry)
    {
        segmentGeometry = null;

        if (!readAccess.TryGetProduct(traceToInsertId, out var traceToInsert))
        {
            return false;
        }

        if (!_traceDescriptionProvider.TryGetTraceProductDescription(traceToInsert, readAccess, out var traceDescription))
        {
            return false;
        }

        segmentGeometry = placement.Roll.ApplyTo(traceDescription.Geometry.FitToAxis(placement.AxisPlacement));

        return true;
    }


    /// <summary>
    /// Returns only the joint-element part of the aligned connection, which is null when alignment
    /// yields none.
    /// </summary>
    private static ConnectionForJointElement? AlignVictimConnection(
        TraceConnectionPointParameters endTraceConnection,
        TraceGeometry segmentGeometry,
        TraceAxisKind traceAxisKind,
        Position3D endTraceAxisPosition)
        => endTraceConnection.AlignOrientationToFindTraceAxis(
            BuildAlignmentReference(segmentGeometry, traceAxisKind, endTraceAxisPosition),
            traceAxisKind).ConnectionForJointElement;


    /// <summary>
    /// Builds a reference connection from the segment end closest to the end axis position. That
    /// point's connection is adjusted to the fixed axis position, and the two points are wrapped
    /// with the distances from the nearest point to the segment's begin and end points. For
    /// example, when the nearest point is the begin point, the first distance is 0.
    /// </summary>
    private static TraceConnectionPointParameters BuildAlignmentReference(
        TraceGeometry segmentGeometry,
        TraceAxisKind traceAxisKind,
        Position3D endTraceAxisPosition)
    {
        var nearestConnection = segmentGeometry.GetNearestConnectionPoint(endTraceAxisPosition);
        var connectionToAlign = segmentGeometry.GetConnectionPointToFindTraceAxisPosition(nearestConnection)
            .AdjustConnectionByFixedTraceAxisPosition(endTraceAxisPosition, traceAxisKind);

        // ProductInstanceId.Empty is used because this reference does not describe a repository
        // instance, only geometry.
        return new TraceConnectionPointParameters(
            new ConnectionForJointElement(
                ProductInstanceId.Empty,
                in nearestConnection,
                in connectionToAlign,
                nearestConnection.Position.DistanceTo(segmentGeometry.BeginConnectionPoint.Position),
                nearestConnection.Position.DistanceTo(segmentGeometry.EndConnectionPoint.Position),
                null,
                true));
    }


    /// <summary>
    /// Reduces each feasible joint element placement to its product's model id; collecting into a
    /// set collapses placements that share the same product.
    /// </summary>
    private ConstantSet<ModelId> GetFeasibleJointElementIds(
        IRepositoryReadAccess readAccess,
        TraceGeometry segmentGeometry,
        ConnectionForJointElement victimConnection,
        TraceAxisPlacement traceAxis,
        bool canRotateTrace)
        => _traceConnectionsProvider.GetFeasibleJointElements(readAccess, victimConnection, segmentGeometry,
                                                              traceAxis.Kind, traceAxis.End, canRotateTrace)
            .ToConstantSet(jointElement => jointElement.JointElement.ProductId.ModelId);
}
