/*
 * Holds a world-to-eye matrix and lower-left and upper-right display corners for culling.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

public readonly record struct ViewportCullingParameters(
    TransformationMatrix WorldToEye,
    Position2D LowerLeftDcCorner,
    Position2D UpperRightDcCorner);
