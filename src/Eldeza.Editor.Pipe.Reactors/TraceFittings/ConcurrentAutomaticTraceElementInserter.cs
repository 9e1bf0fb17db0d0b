/*
 * Inserts automatically routed trace elements into the repository through a RepositoryWriteAccess.
 * Each AutomaticTraceElement is treated as either a straight element or a joint element; any other
 * kind is rejected with false. A straight element becomes a linear trace segment from AxisStart to
 * AxisEnd. At a route endpoint, that new segment is merged with the existing trace behind each
 * supplied connection when the connection is movable and the geometry can connect directly, and
 * the id returned by the start merge is carried on into the end merge. A joint element at an
 * endpoint is inserted together with a victim connection looked up from the start or end
 * connection.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RouteTrace;
using Eldeza.ServerUtils.Trace;
using Eldeza.ServerUtils.Trace.Merge;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentAutomaticTraceElementInserter : IConcurrentAutomaticTraceElementInserter {
    /// <summary>
    /// This inserter places joint elements; inner joints get no victim connection, while endpoint
    /// joints get the one that GetJointElementVictimConnection finds.
    /// </summary>
    private readonly IConcurrentJointElementInserter _jointElementInserter;
    /// <summary>
    /// This inserter creates the linear segment for each straight element.
    /// </summary>
    private readonly IConcurrentTraceLinearSegmentInserter _traceLinearSegmentInserter;
    /// <summary>
    /// This provider supplies the geometry description of a freshly inserted trace, which is needed
    /// for the direct-connection check.
    /// </summary>
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentTraceConnectionsProvider _traceConnectionsProvider;
    /// <summary>
    /// This merger joins an existing trace with the new segment at a route endpoint.
    /// </summary>
    private readonly IConcurrentTraceMerger _traceMerger;

    public ConcurrentAutomaticTraceElementInserter(
        IConcurrentJointElementInserter jointElementInserter,
        IConcurrentTraceLinearSegmentInserter traceLinearSegmentInserter,
        IConcurrentTraceDescriptionProvider traceDescriptionProvider,
        IConcurrentTraceConnectionsProvider traceConnectionsProvider,
        IConcurrentTraceMerger traceMerger) {
        Guard.ThrowIf.Argument.IsNull(jointElementInserter);
        Guard.ThrowIf.Argument.IsNull(traceLinearSegmentInserter);
        Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);
        Guard.ThrowIf.Argument.IsNull(traceConnectionsProvider);
        Guard.ThrowIf.Argument.IsNull(traceMerger);

        _jointElementInserter = jointElementInserter;
        _traceLinearSegmentInserter = traceLinearSegmentInserter;
        _traceDescriptionProvider = traceDescriptionProvider;
        _traceConnectionsProvider = traceConnectionsProvider;
        _traceMerger = traceMerger;
    }

    /// <summary>
    /// Straight elements are tried before joint elements. A straight element is inserted without
    /// any merging, and the new trace id is discarded, since inner elements have no route
    /// connections.
    /// </summary>
    public bool TryInsertInnerElement(in AutomaticTraceElement traceElement, TargetProductInfo target,
        RepositoryWriteAccess writeAccess) {
        Guard.ThrowIf.Argument.IsNull(traceElement);
        Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);

        if (traceElement.TryGetStraightElement(out var straightElement)) {
            return TryInsertStraightElement(straightElement, target, writeAccess, out var insertedTraceId);
        }

        if (traceElement.TryGetJointElement(out var typedJointElement)) {
            // The null argument means no victim connection, so an inner joint is inserted without
            // attaching to an existing trace.
            return _jointElementInserter.TryInsert(target, writeAccess, typedJointElement.JointElement, null,
                out var jointElement);
        }

        // This is reached when the element is neither straight nor joint; nothing is written.
        return false;
    }

    /// <summary>
    /// Both connections may be null. A straight element then gets a plain insert and no merge, and
    /// a joint element gets a victim lookup with null.
    /// </summary>
    public bool TryInsertEndpointElement(in AutomaticTraceElement traceElement,
        ConnectionForJointElement? traceRouteStartConnection, ConnectionForJointElement? traceRouteEndConnection,
        TraceAxisKind traceAxisKind, TargetProductInfo target, RepositoryWriteAccess writeAccess) {
        Guard.ThrowIf.Argument.IsNull(traceElement);
        Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized);

        if (traceElement.TryGetStraightElement(out var straightElement)) {
            return TryInsertEndpointStraightElement(straightElement, traceRouteStartConnection, traceRouteEndConnection,
                traceAxisKind, target, writeAccess);
        }

        if (traceElement.TryGetJointElement(out var typedJointElement)) {
            return TryInsertEndpointJointElement(typedJointElement, traceRouteStartConnection, traceRouteEndConnection,
                target, writeAccess);
        }

        return false;
    }

    /// <summary>
    /// The method returns false only when the segment itself cannot be inserted. Merges are best
    /// effort, so it returns true even if neither merge takes place.
    /// </summary>
    private bool TryInsertEndpointStraightElement(StraightElement straightElement,
        ConnectionForJointElement? traceRouteStartConnection, ConnectionForJointElement? traceRouteEndConnection,
        TraceAxisKind traceAxisKind, TargetProductInfo target, RepositoryWriteAccess writeAccess) {
        if (!TryInsertStraightElement(straightElement, target, writeAccess, out var insertedTraceId)) {
            return false;
        }

        if (traceRouteStartConnection != null) {
            // The merged id replaces the inserted id so that the end merge works on the combined
            // trace. For example, new segment A merged at the start with trace T gives result R,
            // and the end merge then uses R instead of A.
            insertedTraceId = MergeTracesAtEndpoint(traceRouteStartConnection, insertedTraceId,
                straightElement.AxisStart, traceAxisKind, writeAccess);
        }

        if (traceRouteEndConnection != null) {
            // The return value is ignored because nothing uses the id after this point.
            MergeTracesAtEndpoint(traceRouteEndConnection, insertedTraceId, straightElement.AxisEnd, traceAxisKind,
                writeAccess);
        }

        return true;
    }

    private bool TryInsertEndpointJointElement(TypedJointElement typedJointElement,
        ConnectionForJointElement? traceRouteStartConnection, ConnectionForJointElement? traceRouteEndConnection,
        TargetProductInfo target, RepositoryWriteAccess writeAccess) {
        var jointElement = typedJointElement.JointElement;

        // The start connection takes priority; the end connection is used only when the start is
        // null, and null is passed on when both are missing.
        var victimTraceConnection = GetJointElementVictimConnection(
            traceRouteStartConnection ?? traceRouteEndConnection, jointElement, writeAccess.ReadAccess);

        return _jointElementInserter.TryInsert(target, writeAccess, jointElement, victimTraceConnection, out _);
    }

    private bool TryInsertStraightElement(StraightElement straightElement, TargetProductInfo target,
        RepositoryWriteAccess writeAccess, out ProductInstanceId insertedTraceId) {
        // The id is reset first so that every false return leaves it as Empty.
        insertedTraceId = ProductInstanceId.Empty;
        if (!writeAccess.TryGetProduct(straightElement.ProductId, out var traceProduct)) {
            return false;
        }

        // The segment is always placed on a MiddleCenter axis with zero roll, whatever
        // traceAxisKind the endpoint caller passes for the later connection check.
        var axis = new TraceAxisPlacement(straightElement.AxisStart, straightElement.AxisEnd, TraceAxisKind.MiddleCenter, null);
        if (!_traceLinearSegmentInserter.TryInsert(target, writeAccess, traceProduct, axis, TraceCenterAxisRoll.Zero,
            out var insertedTraceSegment)) {
            return false;
        }

        insertedTraceId = insertedTraceSegment.Id;
        return true;
    }

    /// <summary>
    /// Returns the id that later steps should use: the merged trace's id when a merge succeeds,
    /// otherwise the inserted id unchanged.
    /// </summary>
    private ProductInstanceId MergeTracesAtEndpoint(
        ConnectionForJointElement traceRouteEndpointConnection,
        ProductInstanceId insertedTraceId,
        Prisarix.Common.ValueObjects.Common.Position3D traceAxisPosition,
        TraceAxisKind traceAxisKind,
        RepositoryWriteAccess writeAccess) {
        // A connection that is not movable is never merged. The direct-connection check runs only
        // for movable connections because of the short-circuit.
        if (!traceRouteEndpointConnection.MovableConnection
            || !CanConnectDirectly(traceRouteEndpointConnection, insertedTraceId, traceAxisPosition, traceAxisKind,
                writeAccess)) {
            return insertedTraceId;
        }

        // A failed merge falls back to the inserted id, so the segment stays in the repository
        // unmerged.
        return _traceMerger.TryMerge(traceRouteEndpointConnection.TraceId, insertedTraceId, writeAccess, out var result)
            ? result.Id
            : insertedTraceId;
    }

    /// <summary>
    /// Returns false if the inserted instance or its trace description cannot be loaded; otherwise
    /// the connections provider decides.
    /// </summary>
    private bool CanConnectDirectly(ConnectionForJointElement traceRouteEndpointConnection,
        ProductInstanceId insertedTraceId, Prisarix.Common.ValueObjects.Common.Position3D traceAxisPosition,
        TraceAxisKind traceAxisKind, RepositoryWriteAccess writeAccess) {
        if (!writeAccess.TryGetProductInstance(insertedTraceId, out var instanceProduct)) {
            return false;
        }

        if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(instanceProduct.AsReadOnly(),
            writeAccess.ReadAccess, out var insertedTraceDescription)) {
            return false;
        }

        // The check uses the caller's axis kind and the endpoint position, passing false as the
        // last argument.
        return _traceConnectionsProvider.CanConnectDirectly(traceRouteEndpointConnection,
            insertedTraceDescription.Geometry, traceAxisKind, traceAxisPosition, false);
    }
}
