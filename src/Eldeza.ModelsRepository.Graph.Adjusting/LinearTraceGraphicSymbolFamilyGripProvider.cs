/*
 * Serves trace graphic symbol families whose segments use linear interpolation. It keeps an
 * instance transformation provider given at construction, and reduces offset point lists to a
 * start and end pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[TraceGraphicSymbolFamilyGripProvider]
internal sealed partial class LinearTraceGraphicSymbolFamilyGripProvider : ITraceGraphicSymbolFamilyGripProvider
{
    /// <summary>
    /// Set once in the constructor and never null afterwards, because a null argument throws there.
    /// </summary>
    private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

    public LinearTraceGraphicSymbolFamilyGripProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));

        _instanceTransformationProvider = instanceTransformationProvider;
    }

    /// <summary>
    /// Linear for every instance, and it never changes after construction.
    /// </summary>
    public Eldeza.ModelsRepository.BasicData.TraceSegmentInterpolation TraceSegmentInterpolation { get; } = TraceSegmentInterpolation.Linear;
    
    /// <summary>
    /// Always returns exactly two points. With two or more, the first and last are kept; with one,
    /// Zero is added as the second; with none, both are Zero.
    /// </summary>
    private static List<Position3D> AdjustOffsetPoints(IReadOnlyList<Position3D> offsetPoints)
    {
        switch (offsetPoints.Count)
        {
            // Example: points A, B, C give [A, C]; the middle point B is dropped.
            case > 1:
                return new List<Position3D>
                {
                    offsetPoints.First(),
                    offsetPoints.Last(),
                };
            case 1:
                return new List<Position3D>
                {
                    offsetPoints.First(),
                    Position3D.Zero
                };
            // Only an empty list reaches here, because Count is never negative.
            default:
                return new List<Position3D>
                {
                    Position3D.Zero,
                    Position3D.Zero
                };
        }
    }
}
