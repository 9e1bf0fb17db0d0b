using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// A service which implements a process of repeater edge (begin and/or end) relocating along the repeater axis away from
    /// relevant surface incut point the edge is snapped to towards the bounding box center of the repeater to target place:
    /// endpoint of a source trace, to which the repeater is going to be oriented and snapped to.
    /// </summary>
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentRepeaterEndpointRelocator : IConcurrentRepeaterEndpointRelocator
    {
        /// <summary>
        /// Find distance to the nearest surface incut point over all incut points of tracy repeater instance.
        /// </summary>
        /// <param name="referencePosition">Position to which distance is being measured.</param>
        /// <param name="repeaterInstance">Tracy repeater product instance.</param>
        private static Distance? FindDistanceToNearestSurfaceIncutPoint(in Position3D referencePosition, IReadOnlyProductInstance repeaterInstance)
        {
            // Stays null when no nested part carries surface incut points, so callers must handle
            // the no-boundary case.
            Distance? distance = null;
            foreach (var repeaterPart in repeaterInstance.NestedInstances)
            {
                if (repeaterPart.TryGetPredefinedFacade<ITraceSurfaceIncutPoints>(out var surfaceIncutPoints))
                {
                    foreach (var surfaceIncutPosition in surfaceIncutPoints.Points.AsPointsList().Select(point => point.Position))
                    {
                        var partDistance = referencePosition.DistanceTo(in surfaceIncutPosition);
                        // A new point replaces the current minimum only when it is closer by more
                        // than Distance.Epsilon, so near-ties keep the first point found.
                        if (distance == null || distance.Value.GreaterThan(partDistance, Distance.Epsilon))
                            distance = partDistance;
                    }
                }
            }

            return distance;
        }

        /// <summary>
        /// Throws unless the point, with its Z direction reverted around Y, connects to the begin
        /// or end connection point of the trace geometry.
        /// </summary>
        private static void ThrowIfConnectionPointIsNotEndpoint(in ConnectionPointParameters connectionPoint, TraceGeometry traceGeometry)
        {
            // The reverted copy is what gets compared, since an endpoint joined to another faces
            // it in the opposite direction.
            var reversedConnectionPoint = connectionPoint.RevertZDirectionAroundY();
            var beginEndpoint = traceGeometry.BeginConnectionPoint;
            Guard.ThrowIf.Invariant.Failed(
                ConnectionPointsHelper.ArePointsConnected(in reversedConnectionPoint, in beginEndpoint) ||
                ConnectionPointsHelper.ArePointsConnected(in reversedConnectionPoint, traceGeometry.EndConnectionPoint),
                "Provided connection point is not a trace endpoint"
            );
        }

        /// <inheritdoc cref="IConcurrentRepeaterEndpointRelocator.RelocateAlongAxisToNearestBoundary"/>
        ConnectionPointParameters IConcurrentRepeaterEndpointRelocator.RelocateAlongAxisToNearestBoundary(
            in ConnectionPointParameters repeaterEndpoint,
            IReadOnlyProductInstance repeaterInstance,
            TraceGeometry repeaterGeometry,
            Distance preservedDistanceToBoundary
        )
        {
            // The explicit interface member only forwards to the class's own implementation of the
            // same name.
            return RelocateAlongAxisToNearestBoundary(in repeaterEndpoint, repeaterInstance, repeaterGeometry, preservedDistanceToBoundary);
        }
    }
}
