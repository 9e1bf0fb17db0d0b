/*
 * Resolves the connection a trace can use on a product instance at a target position. Traces found
 * inside the instance are tried first, one at a time. A target on a non-nested trace's begin–end
 * segment gives a movable connection, snapped to an end or placed at the target. Otherwise the
 * trace's own connection points are searched for one at the target, and failing that a target on
 * the trace surface is accepted as a bare position. Only when no trace answers is the instance's
 * own connection point at the target used, with positions compared within Meter.Epsilon.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentTraceConnectionPointParametersProvider : IConcurrentTraceConnectionPointParametersProvider
{
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentConnectionPointInstanceFromRepositoryProvider _connectionPointInstanceProvider;

    public ConcurrentTraceConnectionPointParametersProvider( IConcurrentTraceDescriptionProvider traceDescriptionProvider,
                                                             IConcurrentConnectionPointInstanceFromRepositoryProvider connectionPointInstanceProvider )
    {
        Guard.ThrowIf.Argument.IsNull( traceDescriptionProvider );
        Guard.ThrowIf.Argument.IsNull( connectionPointInstanceProvider );

        _traceDescriptionProvider = traceDescriptionProvider;
        _connectionPointInstanceProvider = connectionPointInstanceProvider;
    }

    /// <summary>
    /// Returns false when the id is unknown or when neither a trace nor the instance offers a point
    /// at the target; result stays null on every false path.
    /// </summary>
    public bool TryGetConnectionPointForProductInstance( IRepositoryReadAccess readAccess,
                                                         ProductInstanceId productInstanceId,
                                                         Position3D targetPosition,
                                                         [MaybeNullWhen( returnValue: false )]
                                                         out TraceConnectionPointParameters result )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );

        // Preset so the null-on-false contract declared by MaybeNullWhen holds.
        result = null;

        if ( !readAccess.TryGetProductInstance( productInstanceId, out var productInstance ) )
        {
            return false;
        }

        // Trace-based resolution takes priority, so a direct connection point at the same position
        // is only used when no contained trace answers.
        if ( TryGetConnectionPointForTraces( readAccess, productInstance, targetPosition, out result ) )
        {
            return true;
        }

        if ( !TryGetConnectionPoint( readAccess,
                                     productInstanceId,
                                     targetPosition,
                                     out var connectionPoint ) )
        {
            return false;
        }

        // A direct match carries only the instance id and the point, without the trace distances
        // or axis data.
        result = new TraceConnectionPointParameters(
            new ConnectionForJointElement( productInstanceId, ref connectionPoint ) );

        return true;
    }

    private bool TryGetConnectionPointForTraces( IRepositoryReadAccess readAccess,
                                                 IReadOnlyProductInstance productInstance,
                                                 Position3D targetPosition,
                                                 [MaybeNullWhen( returnValue: false )]
                                                 out TraceConnectionPointParameters result )
    {
        result = null;

        // Descriptions come from a preorder walk of the instance tree; nodes below a trace node
        // are not visited from it.
        var traceInstancesDescriptions = _traceDescriptionProvider.GetTraceInstanceDescriptions( productInstance, readAccess );

        foreach ( var traceProduct in traceInstancesDescriptions )
        {
            // When no connection point fits, a target lying on the trace surface still succeeds,
            // but the result carries only the raw position and the search ends there.
            if ( !TryGetConnectionPointForTrace( readAccess, traceProduct, targetPosition, out var connectionPoint, out var movableConnection ) )
            {
                if ( !traceProduct.ContainsPointOnSurface( ref targetPosition ) )
                {
                    continue;
                }

                result = new TraceConnectionPointParameters( targetPosition );

                return true;
            }

            var connectionPointToFindTraceAxisPosition = traceProduct.GetConnectionPointToFindTraceAxisPosition( ref connectionPoint );

            // Both distances stay Zero for fixed connections; only movable ones record how far the
            // target lies from the begin and end points.
            var distanceToBeginPoint = Distance.Zero;

            var distanceToGetPoint = Distance.Zero;

            if ( movableConnection )
            {
                var geometry = traceProduct.Geometry;
                distanceToBeginPoint = targetPosition.DistanceTo( geometry.BeginConnectionPoint.Position );
                // For example, a trace from (0,0,0) to (10,0,0) with target (4,0,0) gives 4 to the
                // begin point and 6 to the end point, which this variable holds.
                distanceToGetPoint = targetPosition.DistanceTo( geometry.EndConnectionPoint.Position );
            }

            // The connection is tied to the trace's id, not the outer product instance, together
            // with the structure axis position computed from the connection point.
            var connection = new ConnectionForJointElement( traceProduct.Id, ref connectionPoint, ref connectionPointToFindTraceAxisPosition, distanceToBeginPoint, distanceToGetPoint,
                                                            traceProduct.GetStructureAxisPosition( ref connectionPoint ),
                                                            movableConnection: movableConnection );

            result = new TraceConnectionPointParameters( connection );

            return true;
        }

        return false;
    }

    private bool TryGetConnectionPointForTrace( IRepositoryReadAccess readAccess,
                                                TraceInstanceDescription traceInstance,
                                                Position3D targetPosition,
                                                out ConnectionPointParameters connectionPoint,
                                                out bool movableConnection )
    {
        var geometry = traceInstance.Geometry;

        var firstPoint = geometry.BeginConnectionPoint.Position;
        var lastPoint = geometry.EndConnectionPoint.Position;

        // A connection is movable only on a trace that is not nested and when the target lies on
        // its begin–end segment line.
        movableConnection = !traceInstance.NestedTrace && targetPosition.IsOnSegmentLine( ref firstPoint, ref lastPoint );

        if ( !movableConnection )
        {
            // A fixed connection needs an existing connection point of the trace instance at
            // exactly the target position.
            return TryGetConnectionPoint( readAccess, traceInstance.Id, targetPosition, out connectionPoint );
        }

        // A target at either end, within Meter.Epsilon, reuses that end's own parameters and so
        // keeps its orientation.
        if ( firstPoint.Equals( targetPosition, Meter.Epsilon ) )
        {
            connectionPoint = geometry.BeginConnectionPoint;

            return true;
        }

        if ( lastPoint.Equals( targetPosition, Meter.Epsilon ) )
        {
            connectionPoint = geometry.EndConnectionPoint;

            return true;
        }

        // For an interior target, the begin point's frame has its Z direction reversed around Y
        // and is then moved to the target.
        connectionPoint = geometry.BeginConnectionPoint
                                  .RevertZDirectionAroundY()
                                  .ChangeTranslation( targetPosition );

        return true;
    }

    /// <summary>
    /// Looks the instance up again by id, then asks the provider for a connection point whose
    /// position equals the target within Meter.Epsilon; the family id is ignored by the predicate.
    /// </summary>
    private bool TryGetConnectionPoint( IRepositoryReadAccess readAccess,
                                        ProductInstanceId productInstanceId,
                                        Position3D targetPosition,
                                        out ConnectionPointParameters result )
    {
        // The out value must be assigned before the early returns.
        result = default;

        if ( !readAccess.TryGetProductInstance( productInstanceId, out var productInstance ) )
        {
            return false;
        }

        if ( !_connectionPointInstanceProvider.TryGetConnectionPointOfProductInstanceByPredicate( readAccess,
                                                                                                  productInstance,
                                                                                                  ( connectionPointParameters,
                                                                                                    familyId ) =>
                                                                                                      connectionPointParameters
                                                                                                          .Position
                                                                                                          .Equals( ref
                                                                                                                  targetPosition,
                                                                                                                   Meter.Epsilon ),
                                                                                                  out var connectionPointInstance ) )
        {
            return false;
        }

        result = connectionPointInstance.Parameters;

        return true;
    }
}
