using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// World-to-eye transform plus the device-coordinate corners of the viewport.
/// </summary>
public readonly record struct ViewportFrame(TransformationMatrixStruct WorldToEyeTransformation, Position2D LowerLeftDcCorner,
    Position2D UpperRightDcCorner)
{
    /// <summary>
    /// The same frame for content placed in the world by <paramref name="contentTransformation"/>:
    /// content coordinates go to the world first, then to the eye.
    /// </summary>
    public ViewportFrame ForContent(in TransformationMatrixStruct contentTransformation) =>
        this with { WorldToEyeTransformation = (TransformationMatrix)WorldToEyeTransformation * contentTransformation };
}
