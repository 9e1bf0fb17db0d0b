/*
 * Builds the connection point parameters a joint element needs, taken from either a linear trace
 * segment or another joint element's outlet. For a trace, the description's geometry supplies the
 * connection point nearest to the expected axis position, the distances from that point to the
 * begin and end points, and a structure axis position, and the result is flagged true. For a joint
 * element, its To point is used with zero distances, no structure axis position and the flag
 * false. In both cases a second point is adjusted to the fixed trace axis position for the given
 * axis kind.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RouteTrace;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTraceConnectionPointProvider : IConcurrentTraceConnectionPointProvider
    {
        private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;

        public ConcurrentTraceConnectionPointProvider(IConcurrentTraceDescriptionProvider traceDescriptionProvider)
        {
            ThrowIf.Argument.IsNull(traceDescriptionProvider, nameof(traceDescriptionProvider));
            _traceDescriptionProvider = traceDescriptionProvider;
        }

        /// <summary>
        /// Returns false with a default result when the trace has no instance description.
        /// Otherwise it always succeeds.
        /// </summary>
        public bool TryGetFromLinearSegment(IProductInstance trace, TraceAxisKind traceAxisKind,
            Position3D expectedTraceAxisPosition, IRepositoryReadAccess readAccess,
            out TraceConnectionPointParameters result) 
        {
            ThrowIf.Argument.IsNull(trace, nameof(trace));
            ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(
                    trace.AsReadOnly(), readAccess, out var traceInstanceDescription))
            {
                result = default!;
                return false;
            }

            var traceGeometry = traceInstanceDescription.Geometry;
            // The connection point chosen is the one on the trace geometry nearest to the expected
            // axis position.
            var connectionPointParameters = traceGeometry.GetNearestConnectionPoint(expectedTraceAxisPosition);
            var connectionPointToFindTraceAxis = GetConnectionPointToFindTraceAxis(traceInstanceDescription, connectionPointParameters, expectedTraceAxisPosition, traceAxisKind);
            // If the nearest point is the begin point, the first distance is zero and the second
            // is the distance between the begin and end connection points. The reverse holds when
            // the end point is the nearest.
            var connection = new ConnectionForJointElement(
                trace.Id, connectionPointParameters, connectionPointToFindTraceAxis,
                GetDistanceBetweenConnectionPoints(connectionPointParameters, traceGeometry.BeginConnectionPoint),
                GetDistanceBetweenConnectionPoints(connectionPointParameters, traceGeometry.EndConnectionPoint),
                traceInstanceDescription.GetStructureAxisPosition(connectionPointParameters), true);
            result = new TraceConnectionPointParameters(connection);
            return true;
        }

        /// <summary>
        /// No read access or description is needed here. The joint element's To point serves as the
        /// connection point as it stands.
        /// </summary>
        public TraceConnectionPointParameters GetFromJointElement(JointElement jointElement,
            ProductInstanceId jointElementInstanceId, Position3D outletTraceAxisPosition,
            TraceAxisKind traceAxisKind)
        {
            var connectionPointParameters = jointElement.To;
            var adjustedConnectionPointParameters =
                connectionPointParameters.AdjustConnectionByFixedTraceAxisPosition(outletTraceAxisPosition, traceAxisKind);
            // The unadjusted point and the adjusted point are both kept. The distances are zero,
            // there is no structure axis position, and the flag is false, which sets this case
            // apart from the trace case.
            return new TraceConnectionPointParameters(new ConnectionForJointElement(
                jointElementInstanceId, connectionPointParameters, adjustedConnectionPointParameters,
                Distance.Zero, Distance.Zero, null, false));
        }

        /// <summary>
        /// First maps the trace connection point to the point used to find the trace axis position.
        /// It then pins that point to the expected position for the given axis kind.
        /// </summary>
        private static ConnectionPointParameters GetConnectionPointToFindTraceAxis(
            TraceInstanceDescription traceInstanceDescription,
            in ConnectionPointParameters traceConnectionPoint, Position3D expectedTraceAxisPosition,
            TraceAxisKind traceAxisKind) => traceInstanceDescription
            .GetConnectionPointToFindTraceAxisPosition(traceConnectionPoint)
            .AdjustConnectionByFixedTraceAxisPosition(expectedTraceAxisPosition, traceAxisKind);

        /// <summary>
        /// Only the Position of each point is compared, so no other parameter of the connection
        /// points affects the distance.
        /// </summary>
        private static Distance GetDistanceBetweenConnectionPoints(
            in ConnectionPointParameters first, in ConnectionPointParameters second) =>
            first.Position.DistanceTo(second.Position);
    }
}
