using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadGeometryConverters;

/// <summary>
/// Represents the geometric parameters of a viewport camera, including
/// the world-to-eye transformation, view direction, and viewport corners.
/// </summary>
/// <param name="WorldToEye">Transformation matrix from world coordinates to eye/camera space.</param>
/// <param name="WcsUpRight">World-space coordinates of the upper-right corner of the viewport.</param>
/// <param name="WcsDownLeft">World-space coordinates of the lower-left corner of the viewport.</param>
/// <param name="IsStrictTopView">True if the view is a strict top view (looking down the Z-axis with no twist).</param>
public readonly record struct ViewportCameraGeometry(
    TransformationMatrixStruct WorldToEye,
    Position3D WcsUpRight,
    Position3D WcsDownLeft,
    bool IsStrictTopView);
