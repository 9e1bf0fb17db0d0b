/*
 * Keeps an instance transformation provider, checked for null and set once in the constructor, and
 * reports CircularArc as its interpolation kind. A static helper builds a new offset list sized to
 * the interpolation points. It pads missing offsets with Position3D.Zero or drops surplus ones,
 * keeping offsets paired with interpolation points by index.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [TraceGraphicSymbolFamilyGripProvider]
    sealed partial class CircularArcTraceGraphicSymbolFamilyGripProvider : ITraceGraphicSymbolFamilyGripProvider
    {
        private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

        public CircularArcTraceGraphicSymbolFamilyGripProvider(
            IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider);

            _instanceTransformationProvider = instanceTransformationProvider;
        }

        public TraceSegmentInterpolation TraceSegmentInterpolation => TraceSegmentInterpolation.CircularArc;

        /// <summary>
        /// Pads or trims offsetPoints to the length of interpolationPoints. With 3 interpolation
        /// points, 1 offset becomes [o0, 0, 0] and 5 offsets become [o0, o1, o2].
        /// </summary>
        private static List<Position3D> AdjustOffsetPoints(IReadOnlyList<Position3D> interpolationPoints,
            IReadOnlyList<Position3D> offsetPoints)
        {
            // A new list is always returned, so the caller's offsetPoints is left unchanged.
            var modified = new List<Position3D>();

            // Fewer offsets than points: copy all offsets, then fill the remaining slots with
            // zero.
            if (interpolationPoints.Count > offsetPoints.Count)
            {
                modified.AddRange(offsetPoints);
                for (var i = offsetPoints.Count; i < interpolationPoints.Count; ++i)
                {
                    modified.Add(Position3D.Zero);
                }
            }
            else
            {
                // Equal or more offsets: copy the first interpolationPoints.Count of them. Equal
                // counts give a plain copy.
                for (var i = 0; i < interpolationPoints.Count; ++i)
                {
                    modified.Add(offsetPoints[i]);
                }
            }

            return modified;
        }
    }
}
