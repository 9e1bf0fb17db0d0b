/*
 * Finds the frame that lies a given offset along a trace segment made of interpolation points.
 * Linear segments use only the first and last point. Circular segments are walked arc by arc, and
 * a running length passed by ref grows until the piece holding the offset is reached. Fewer than
 * two points, or an offset beyond the total length, give the identity matrix.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Geometry.Axes
{
    public static partial class PositionOnAxisHelper
    {
        public static TransformationMatrix CalculateTransformation(TraceSegmentInterpolation traceSegmentInterpolation, 
            IReadOnlyList<Position3D> interpolationPoints, Meter offset)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints);
            // An unknown interpolation kind throws; the arc segment index that the arc path also
            // reports is discarded here.
            return traceSegmentInterpolation switch
            {
                TraceSegmentInterpolation.Linear => PositionOnLine(interpolationPoints, offset),
                TraceSegmentInterpolation.CircularArc => PositionOnArc(interpolationPoints, offset, out var _),
                _ => throw new ArgumentOutOfRangeException(nameof(traceSegmentInterpolation), traceSegmentInterpolation,
                    null)
            };
        }

        private static TransformationMatrix PositionOnLine(
            IReadOnlyCollection<Position3D> interpolationPoints, Meter offset)
        {
            if (interpolationPoints.Count < 2)
            {
                return TransformationMatrix.Identity;
            }

            // Any middle points are ignored, and the line runs straight from the first point to
            // the last.
            var firstPoint = interpolationPoints.First();
            var secondPoint = interpolationPoints.Last();
            var length = Distance.Zero;

            return TryCalculatePositionOnLine(firstPoint, secondPoint, offset, ref length, out var transformationMatrix)
                ? transformationMatrix
                : TransformationMatrix.Identity;
        }

        /// <summary>
        /// arcSegment ends as the number of pieces fully passed before the offset was found: 0 for
        /// the first piece, or the piece count when none matches.
        /// </summary>
        internal static TransformationMatrix PositionOnArc(IReadOnlyCollection<Position3D> interpolationPoints,
            Meter offset, out int arcSegment)
        {
            Guard.ThrowIf.Argument.IsNull(interpolationPoints);

            arcSegment = 0;
            if (interpolationPoints.Count < 2)
            {
                return TransformationMatrix.Identity;
            }

            var length = Distance.Zero;
            foreach (var pointSegment in interpolationPoints.GetArcSegments())
            {
                // A three-point piece that reduces to a line is measured as a line, so collinear
                // points never reach the circle fit.
                if (pointSegment.TryOmitPointToLine(out var arcLine))
                {
                    if (TryCalculatePositionOnLine(arcLine.Item1, arcLine.Item2, offset, ref length,
                            out var transformationMatrix))
                    {
                        return transformationMatrix;
                    }
                }
                else
                {
                    var (point1, point2, point3) = pointSegment;
                    if (TryCalculatePositionOnArcWithOffset(point1, point2, point3, offset, ref length,
                            out var arcTransformation))
                    {
                        return arcTransformation;
                    }
                }

                // Incremented only after a piece fails, so the count excludes the piece that
                // contains the offset.
                arcSegment++;
            }

            return TransformationMatrix.Identity;
        }

        internal static bool TryCalculatePositionOnArcWithOffset(Position3D point1, Position3D point2, Position3D point3,
            Meter offset, ref Distance currentLength, out TransformationMatrix transformationMatrix)
        {
            transformationMatrix = TransformationMatrix.Identity;
            // When no circle passes through the three points, the two straight legs are measured
            // instead.
            if (!CircleBy3PointsFinder.TryFind(ref point1, ref point2, ref point3, out var circleResult))
            {
                return TryCalculatePositionOnThreePointLineWithOffset(point1, point2, point3, offset, ref currentLength,
                    out transformationMatrix);
            }

            var arcLength = ArcHelper.ArcLength(point1, point3, circleResult);
            // Keeps the length at the start of this arc. currentLength still grows by the full arc
            // length when the offset lies further on, so the next piece starts from the right
            // total.
            var tempLength = currentLength;
            currentLength += arcLength;
            if (currentLength.Meter.LessThan(offset, Meter.Epsilon))
            {
                return false;
            }

            var length = circleResult.Radius;
            // The angle equals the distance into the arc divided by the radius. For example,
            // radius 2 and 1 metre into the arc give 1/(4π)·2π = 0.5 radians.
            var angle = (offset - tempLength) / (length.Meter * 2 * Math.PI) * Angle.TwoPi;
            transformationMatrix = ArcHelper.PositionOnArc(point1, point2, point3, circleResult, angle);
            return true;
        }

        private static bool TryCalculatePositionOnThreePointLineWithOffset(Position3D point1, Position3D point2,
            Position3D point3, Meter offset, ref Distance currentLength, out TransformationMatrix transformationMatrix)
        {
            // The second leg is tried only when the first fails; by then the first leg's length
            // has been added to currentLength.
            return TryCalculatePositionOnLine(point1, point2, offset, ref currentLength, out transformationMatrix) ||
                   TryCalculatePositionOnLine(point2, point3, offset, ref currentLength, out transformationMatrix);
        }
    }
}
