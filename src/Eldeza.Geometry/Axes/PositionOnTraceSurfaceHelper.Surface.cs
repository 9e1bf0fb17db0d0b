using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Geometry.Axes
{
    public static partial class PositionOnTraceSurfaceHelper
    {
        /// <summary>
        /// Succeeds when the point lies on the trace's side surface (its profile around the local Z
        /// axis, between 0 and the trace's length); gives the axis point at the same length and the
        /// point in the trace's own coordinates.
        /// </summary>
        private static bool TryGetAxisPointAndTransformedOnPlaneSurfacePoint(in TraceParameters traceParameters,
            in Position3D surfacePointInWCS, out Position3D axisPointInWCS, out Position3D surfacePointInTraceCS)
        {
            surfacePointInTraceCS = traceParameters.Transformation.Inverse().Transform(in surfacePointInWCS);
            axisPointInWCS = traceParameters.Transformation.Transform(new Position3D(Meter.Zero, Meter.Zero, surfacePointInTraceCS.Z));

            var box = traceParameters.GetBoundingBoxWithoutTransformation();
            var z = surfacePointInTraceCS.Z.ValueInMeter();
            if (z.CompareWithEpsilon(0) < 0 || z.CompareWithEpsilon(box.Max.Z.ValueInMeter()) > 0)
            {
                return false;
            }

            var (x, y) = (Math.Abs(surfacePointInTraceCS.X.ValueInMeter()), Math.Abs(surfacePointInTraceCS.Y.ValueInMeter()));
            var (halfXSize, halfYSize) = (box.Max.X.ValueInMeter(), box.Max.Y.ValueInMeter());

            return traceParameters.Profile == PipeProfileType.Rect
                ? (x.CompareWithEpsilon(halfXSize) == 0 && y.CompareWithEpsilon(halfYSize) <= 0)
                  || (y.CompareWithEpsilon(halfYSize) == 0 && x.CompareWithEpsilon(halfXSize) <= 0)
                : halfXSize > 0 && halfYSize > 0
                  && (x * x / (halfXSize * halfXSize) + y * y / (halfYSize * halfYSize)).CompareWithEpsilon(1) == 0;
        }

        /// <summary>
        /// Succeeds when the point lies on the trace's side surface; gives the outward unit normal
        /// there (for a rectangle, of the side the point lies on).
        /// </summary>
        public static bool TryGetNormalAtSurfacePoint(in TraceParameters traceParameters, in Position3D surfacePointInWCS,
            out Vector3 normal)
        {
            normal = default;
            if (!TryGetAxisPointAndTransformedOnPlaneSurfacePoint(in traceParameters, in surfacePointInWCS, out _, out var pointInTraceCS))
            {
                return false;
            }

            var box = traceParameters.GetBoundingBoxWithoutTransformation();
            var (x, y) = (pointInTraceCS.X.ValueInMeter(), pointInTraceCS.Y.ValueInMeter());
            var (halfXSize, halfYSize) = (box.Max.X.ValueInMeter(), box.Max.Y.ValueInMeter());
            var localNormal = traceParameters.Profile == PipeProfileType.Rect
                ? Math.Abs(x).CompareWithEpsilon(halfXSize) == 0 ? new Vector3(Math.Sign(x), 0, 0) : new Vector3(0, Math.Sign(y), 0)
                : new Vector3(x / (halfXSize * halfXSize), y / (halfYSize * halfYSize), 0);

            var matrix = traceParameters.Transformation;
            normal = new Vector3(
                localNormal.X * matrix.XAxis().X + localNormal.Y * matrix.YAxis().X,
                localNormal.X * matrix.XAxis().Y + localNormal.Y * matrix.YAxis().Y,
                localNormal.X * matrix.XAxis().Z + localNormal.Y * matrix.YAxis().Z).NormalizeIfNotZero();
            return true;
        }
    }
}
