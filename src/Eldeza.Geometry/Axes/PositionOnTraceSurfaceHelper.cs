/*
 * Thin wrappers over the surface projection of a trace: getting the axis point for a surface
 * point, testing whether a point lies on the surface, and testing whether a direction points into
 * the surface.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.GraphicPrimitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes
{
    public static partial class PositionOnTraceSurfaceHelper
    {
        public static bool TryGetAxisPointForSurfacePoint(in TraceParameters traceParameters, 
            in Position3D surfacePointInWCS, out Position3D axisPointInWCS)
        {
            return TryGetAxisPointAndTransformedOnPlaneSurfacePoint(
                in traceParameters, in surfacePointInWCS, out axisPointInWCS, out var _);
        }

        /// <summary>
        /// Both the axis point and the projected point are discarded; only the success flag
        /// matters.
        /// </summary>
        public static bool ContainsPointOnSurface(in TraceParameters traceParameters, in Position3D surfacePointInWCS)
        {
            return TryGetAxisPointAndTransformedOnPlaneSurfacePoint(
                in traceParameters, in surfacePointInWCS, out var _, out var _);
        }

        public static bool ContainsPointOnSurfaceDirectedInward(in TraceParameters traceParameters, 
            in Position3D surfacePointInWCS, in Vector3 direction)
        {
            // Only a strictly negative dot product counts as inward. A direction perpendicular to
            // the normal, or a point with no normal, gives false.
            return TryGetNormalAtSurfacePoint(in traceParameters, in surfacePointInWCS, out var normal) 
                   && normal.DotProduct(direction) < 0.0;
        }
    }
}
