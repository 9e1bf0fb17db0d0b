/*
 * Builds an axis-aligned cube box by offsetting the center by half the side length along each
 * axis.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

internal static class CubeBoundingBox3DFactory
{
    public static BoundingBox3D CreateCubeBoundingBox(Position3D cubeCenter, Length sideLength)
    {
        Guard.ThrowIf.Argument.IsNull(sideLength, nameof(sideLength));

        // For example, with center (1, 1, 1) and side 2, the half side is 1, so the max corner is
        // (2, 2, 2) and the min corner is (0, 0, 0); the constructor takes the max corner first.
        var halfSideLength = sideLength / 2d;
        var maxCornerPosition3D = new Position3D(cubeCenter.X + halfSideLength, cubeCenter.Y + halfSideLength, cubeCenter.Z + halfSideLength);
        var minCornerPosition3D = new Position3D(cubeCenter.X - halfSideLength, cubeCenter.Y - halfSideLength, cubeCenter.Z - halfSideLength);

        return new BoundingBox3D(maxCornerPosition3D, minCornerPosition3D);
    }
}
