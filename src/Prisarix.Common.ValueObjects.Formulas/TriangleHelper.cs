/*
 * Tests whether a point lies inside a triangle by three same-side checks.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public static class TriangleHelper
{
    [Pure]
    public static bool PointInTriangle(in Position3D pickPoint, in Position3D firstPoint, in Position3D secondPoint,
        in Position3D thirdPoint)
    {
        // Each edge tests the point against the opposite vertex; SameSide accepts zero, so points
        // on an edge count as inside.
        return SideHelper.SameSide(pickPoint, firstPoint, secondPoint, thirdPoint)
               && SideHelper.SameSide(pickPoint, secondPoint, firstPoint, thirdPoint)
               && SideHelper.SameSide(pickPoint, thirdPoint, firstPoint, secondPoint);
    }
}
