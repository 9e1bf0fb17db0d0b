using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// The adjuster's moves of a trace's ends (written: the first commit holds the clone only).
    /// </summary>
    internal sealed partial class ConcurrentTraceAdjuster
    {
        /// <summary>
        /// Moves the axis end the trace leaves through in <paramref name="endDirection"/> by the offset, given in the
        /// space the trace is placed in; then the axis is reset to the trace's origin and its parametric graphics follow.
        /// </summary>
        public void MoveTraceEnd(IProductInstance trace, Vector3 endDirection, SpaceVector offset)
        {
            Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));

            var axisFamily = trace.GetPredefinedFamilyOrThrow<IAxis>();
            var graphicModelFamily = trace.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            var (begin, end) = GetAxisEnds(trace);
            var pointIndex = endDirection.DotProduct((end - begin).Normalize()) > 0
                ? axisFamily.Facade().InterpolationPoints.Count - 1
                : 0;

            new PredefinedFamily<IAxis>(axisFamily.AsRepositoryObject()).MoveGripPointInGlobalSpace(pointIndex, offset, graphicModelFamily);

            _traceAxisResetter.ResetTraceAxisToZero(trace);
            _parametricUpdater.Update(trace);
        }

        /// <summary>
        /// Splits the trace into two at the new connection point (the connection point moved by the offset): the trace
        /// keeps its begin up to that point, a clone of it keeps its end from the point a trunk length further on, and
        /// the joint element's trunk fills the gap between them.
        /// </summary>
        public bool TrySplitTraceForIncut(
            TargetProductInfo target,
            ConnectionForJointElement connectionForJointElement,
            SpaceVector offsetAlongTrace,
            Distance jointElementTrunkLength,
            RepositoryWriteAccess writeAccess)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(target.IsInitialized, nameof(target));
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));

            if (!writeAccess.TryGetProductInstance(connectionForJointElement.TraceId, out var trace) ||
                !TryCloneTrace(target, trace, writeAccess, out var clonedTrace))
            {
                return false;
            }

            var (begin, end) = GetAxisEnds(trace);
            var direction = (end - begin).Normalize();
            var gapBegin = connectionForJointElement.ConnectionPoint.Position + offsetAlongTrace;
            var trunk = ToSpaceVector(direction, ValueObjectsAccess.Meter.ValueInMeter(jointElementTrunkLength.Meter));

            // Only the parts along the trace move its ends, so a connection point off the axis cuts it where it lies
            // across from it.
            MoveTraceEnd(trace, direction, (gapBegin - end).GetProjectionComponentOntoAxis(direction));
            MoveTraceEnd(clonedTrace, -direction, (gapBegin - begin + trunk).GetProjectionComponentOntoAxis(direction));

            return true;
        }

        /// <summary>
        /// The first and the last point of the trace's axis in the space the trace is placed in.
        /// </summary>
        private static (Position3D Begin, Position3D End) GetAxisEnds(IProductInstance trace)
        {
            var points = trace.GetPredefinedFamilyOrThrow<IAxis>().Facade().InterpolationPoints;
            var transformation = trace.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation;

            return (transformation.Transform(points[0]), transformation.Transform(points[points.Count - 1]));
        }

        private static SpaceVector ToSpaceVector(Vector3 direction, double lengthInMeters) =>
            new(ValueObjectsAccess.Meter.FromMeter(direction.X * lengthInMeters),
                ValueObjectsAccess.Meter.FromMeter(direction.Y * lengthInMeters),
                ValueObjectsAccess.Meter.FromMeter(direction.Z * lengthInMeters));
    }
}
