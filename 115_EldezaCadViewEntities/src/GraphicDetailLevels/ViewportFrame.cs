using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// World-to-eye transform plus the device-coordinate corners of the viewport.
/// </summary>
public readonly record struct ViewportFrame(TransformationMatrixStruct WorldToEyeTransformation, Position2D LowerLeftDcCorner,
    Position2D UpperRightDcCorner);
