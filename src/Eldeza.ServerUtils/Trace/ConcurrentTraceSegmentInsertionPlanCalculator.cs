/*
 * Builds the plan for inserting one trace segment. It loads the product by id, gets its trace
 * description, works out the connection to the previous trace, then computes the placement along
 * the axis, packing the last two into a TraceSegmentInsertionPlan. Each stage is a Try call, and
 * the first failure ends with false and a default plan, so later stages run only on data the
 * earlier ones produced. The connection comes before placement because the placement calculator
 * uses its joint element and victim connection to shift the start point and choose the roll.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RouteTrace;

namespace Eldeza.ServerUtils.Trace;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTraceSegmentInsertionPlanCalculator : IConcurrentTraceSegmentInsertionPlanCalculator
{
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentTraceSegmentConnectionCalculator _traceSegmentConnectionCalculator;
    private readonly IConcurrentTraceSegmentPlacementCalculator _traceSegmentPlacementCalculator;

    public ConcurrentTraceSegmentInsertionPlanCalculator(IConcurrentTraceDescriptionProvider traceDescriptionProvider,
        IConcurrentTraceSegmentConnectionCalculator traceSegmentConnectionCalculator,
        IConcurrentTraceSegmentPlacementCalculator traceSegmentPlacementCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);
        Guard.ThrowIf.Argument.IsNull(traceSegmentConnectionCalculator);
        Guard.ThrowIf.Argument.IsNull(traceSegmentPlacementCalculator);

        _traceDescriptionProvider = traceDescriptionProvider;
        _traceSegmentConnectionCalculator = traceSegmentConnectionCalculator;
        _traceSegmentPlacementCalculator = traceSegmentPlacementCalculator;
    }

    public bool TryPlanSegmentInsertion(IRepositoryReadAccess readAccess, ModelId traceToInsertId,
        TraceAxisPlacement traceAxis, TraceConnectionPointParameters previousTraceConnection,
        JointElementProductsWhitelist jointElementProductsWhitelist,
        out TraceSegmentInsertionPlan traceSegmentInsertionPlan)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist);

        // The plan is set before any lookup so the out value is defined on every false return; a
        // missing product or description is reported as false, not as an exception.
        traceSegmentInsertionPlan = default;
        if (!readAccess.TryGetProduct(traceToInsertId, out var traceToInsert))
        {
            return false;
        }

        if (!_traceDescriptionProvider.TryGetTraceProductDescription(traceToInsert, readAccess,
                out var traceDescription))
        {
            return false;
        }

        // Both this step and placement receive the raw description geometry; each callee fits it
        // to the axis itself.
        if (!TryCalculateConnectionToPreviousTrace(readAccess, traceDescription.Geometry, traceAxis,
                previousTraceConnection, jointElementProductsWhitelist, out var connectionToPreviousTrace))
        {
            return false;
        }

        // Placement can succeed with a null placement when a joint element fully absorbs the
        // segment, so the plan may carry a connection but no placement.
        if (!_traceSegmentPlacementCalculator.TryCalculatePlacement(traceDescription.Geometry, traceAxis,
                connectionToPreviousTrace, out var traceSegmentPlacement))
        {
            return false;
        }

        traceSegmentInsertionPlan = new TraceSegmentInsertionPlan(traceSegmentPlacement, connectionToPreviousTrace);
        return true;
    }

    /// <summary>
    /// No previous connection, or one whose ConnectionForJointElement is null, is not an error:
    /// true is returned with a null connection, and the placement calculator then has no joint
    /// element or victim, so the start roll falls back to zero.
    /// </summary>
    private bool TryCalculateConnectionToPreviousTrace(IRepositoryReadAccess readAccess,
        TraceGeometry productGeometry, TraceAxisPlacement traceAxis,
        TraceConnectionPointParameters? previousTraceConnection, JointElementProductsWhitelist jointElementProductsWhitelist,
        out TraceSegmentConnection? connectionToPreviousTrace)
    {
        connectionToPreviousTrace = null;
        // The null-conditional covers an absent previous connection, so both cases reach the same
        // null check below.
        var victimConnection = previousTraceConnection?.ConnectionForJointElement;
        if (victimConnection is null)
        {
            return true;
        }

        if (!_traceSegmentConnectionCalculator.TryCalculateConnection(
                readAccess, productGeometry, traceAxis, victimConnection, jointElementProductsWhitelist,
                out var connection))
        {
            return false;
        }

        connectionToPreviousTrace = connection;
        return true;
    }
}
