using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace.Merge {
    /// <summary>
    /// The other half of <see cref="ConcurrentTraceMerger"/>: the stretch of the kept trace over the removed one, written
    /// from its caller and the helpers beside it; no file of the first commit holds it.
    /// </summary>
    internal sealed partial class ConcurrentTraceMerger
    {
        /// <summary>
        /// Moves the end of the stretched trace nearer to the removed trace, along its own direction, onto the removed
        /// trace's far end, so that the stretched trace runs over both.
        /// </summary>
        private void Stretch(IProductInstance traceToStretch, TraceGeometry geometryToStretch, TraceGeometry geometryToRemove) {
            var connectionPointToStretch = GetConnectionPointToStretch(geometryToStretch, geometryToRemove);
            var farEnd = GetFarEnd(connectionPointToStretch.Position, geometryToRemove);
            _traceAdjuster.MoveTraceEnd(traceToStretch, connectionPointToStretch.Direction, farEnd - connectionPointToStretch.Position);
        }

        /// <summary>
        /// Returns the end of the geometry farther from the position; on a tie within Distance.Epsilon the begin point,
        /// the counterpart of <see cref="GetDistanceToNearestEnd"/>'s choice of the end point.
        /// </summary>
        private static Position3D GetFarEnd(Position3D position, TraceGeometry geometry) {
            var begin = geometry.BeginConnectionPoint.Position;
            var end = geometry.EndConnectionPoint.Position;
            return position.DistanceTo(begin).LessThan(position.DistanceTo(end), Distance.Epsilon) ? end : begin;
        }
    }
}
