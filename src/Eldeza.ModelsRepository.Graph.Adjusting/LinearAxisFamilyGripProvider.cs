/*
 * Grip provider for axes with linear trace interpolation. It gives at most two grips, the first
 * and last interpolation points. Before a move, the grip number is mapped to an interpolation
 * point index. The point is then moved in global space with the owning graphic model, or in the
 * axis's local space.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[AxisFamilyGripProvider]
internal sealed class LinearAxisFamilyGripProvider : IAxisFamilyGripProvider
{
    public Eldeza.ModelsRepository.BasicData.TraceSegmentInterpolation TraceSegmentInterpolation { get; } = TraceSegmentInterpolation.Linear;


    public GripGroup GetGripGroup(IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));

        IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;

        // With zero or one point, those points are used as the grips directly. For example, five
        // points give grips at indices 0 and 4.
        return interpolationPoints.Count < 2
            ? new GripGroup(interpolationPoints)
            : new GripGroup(
                new[]
                {
                    interpolationPoints.First(),
                    interpolationPoints.Last()
                }
            );
    }

    public void MoveGripAtIndexInFamilyComposition(
        PredefinedFamily<IAxis> axisFamily,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily,
        int gripNumber,
        SpaceVector shift
    )
    {
        int actualGripNumber = GetActualGripNumber(axisFamily, gripNumber);
        axisFamily.MoveGripPointInGlobalSpace(actualGripNumber, shift, graphicModelFamily);
    }

    public void MoveGripAtIndexInFamily(PredefinedFamily<IAxis> axisFamily, int gripNumber, SpaceVector shift)
    {
        int actualGripNumber = GetActualGripNumber(axisFamily, gripNumber);
        axisFamily.MoveGripPointInLocalSpace(actualGripNumber, shift);
    }
    
    /// <summary>
    /// Grip 0 maps to index 0 and any other grip number maps to the last index. With five points,
    /// grip 1 maps to 4; with a single point, both grips map to 0.
    /// </summary>
    private static int GetActualGripNumber(PredefinedFamily<IAxis> axisFamily, int gripNumber)
    {
        IReadOnlyList<Position3D> interpolationPoints = axisFamily.Facade().InterpolationPoints;
        
        // Throws for an axis with no points, since Count - 1 would be -1.
        Guard.ThrowIf.Precondition.Failed(interpolationPoints.Any(), "interpolationPoints is empty");

        return gripNumber == 0 ? 0 : interpolationPoints.Count - 1;
    }
}
