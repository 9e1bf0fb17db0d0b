using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Grips;

/// <summary>
/// Moves one interpolation point of an axis family by a grip drag.
/// </summary>
public static class AxisGripPointExtensions
{
    /// <summary>
    /// Shifts the interpolation point at the index by the shift, given in the axis' own space.
    /// </summary>
    public static void MoveGripPointInLocalSpace(this PredefinedFamily<IAxis> axisFamily, int pointIndex, SpaceVector shift)
    {
        axisFamily.EditableFacade().SetProperty(f => f.InterpolationPoints,
            points => points.Select((point, index) => index == pointIndex ? Shift(point, shift) : point).ToList());
    }

    /// <summary>
    /// Shifts the interpolation point at the index by the shift, given in the space the graphic model's
    /// transformation maps the axis into.
    /// </summary>
    public static void MoveGripPointInGlobalSpace(this PredefinedFamily<IAxis> axisFamily, int pointIndex, SpaceVector shift,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily)
    {
        TransformationMatrix transformation = graphicModelFamily.Facade().Transformation;
        TransformationMatrix inverse = transformation.Inverse();

        axisFamily.EditableFacade().SetProperty(f => f.InterpolationPoints,
            points => points.Select((point, index) =>
                index == pointIndex ? inverse.Transform(Shift(transformation.Transform(point), shift)) : point).ToList());
    }

    private static Position3D Shift(Position3D point, SpaceVector shift) =>
        new(point.X + shift.X, point.Y + shift.Y, point.Z + shift.Z);
}
