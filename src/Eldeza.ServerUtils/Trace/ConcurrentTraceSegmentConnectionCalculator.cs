/*
 * Decides how a new trace segment attaches to an existing victim connection. It fits the product
 * geometry to the requested axis, then asks the connections provider whether the two can join
 * directly. Only if they cannot does it ask the provider to pick a joint element from the
 * whitelist. The result pairs the victim connection with no joint element or the selected one, and
 * failure of both paths returns false.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.Trace;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTraceSegmentConnectionCalculator : IConcurrentTraceSegmentConnectionCalculator
{
    private readonly IConcurrentTraceConnectionsProvider _traceConnectionsProvider;

    public ConcurrentTraceSegmentConnectionCalculator(IConcurrentTraceConnectionsProvider traceConnectionsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(traceConnectionsProvider);

        _traceConnectionsProvider = traceConnectionsProvider;
    }

    public bool TryCalculateConnection(IRepositoryReadAccess readAccess, TraceGeometry productGeometry,
        TraceAxisPlacement traceAxis, ConnectionForJointElement victimConnection,
        JointElementProductsWhitelist jointElementProductsWhitelist, out TraceSegmentConnection connection)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(productGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsNull(victimConnection);
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist);

        // The out value stays default on every false return, so callers may read it only after
        // true.
        connection = default;

        // Both provider calls get the same axis-fitted geometry, so the direct check and the
        // joint-element selection judge the segment as it lies on the axis rather than as stored
        // in the product.
        var fittedGeometry = productGeometry.FitToAxis(traceAxis);
        if (_traceConnectionsProvider.CanConnectDirectly(
                victimConnection, fittedGeometry, traceAxis.Kind,
                traceAxis.Start, traceAxis.CanRotateTrace))
        {
            // A null joint element marks a direct joint; the victim connection is still kept so
            // that the placement roll can be computed against it.
            connection = new TraceSegmentConnection(victimConnection, null);
            return true;
        }

        if (!_traceConnectionsProvider.TrySelectJointElement(
                readAccess, victimConnection, fittedGeometry, traceAxis.Kind,
                traceAxis.Start, jointElementProductsWhitelist, traceAxis.CanRotateTrace, out var jointElement))
        {
            return false;
        }

        connection = new TraceSegmentConnection(victimConnection, jointElement);
        return true;
    }
}
