/*
 * Holds the data for drawing a slot: its radius, and an arc approximated as a polyline. The
 * vertices are computed once in the constructor from the centre, normal, start direction and sweep
 * angle.
 */
namespace Eldeza.CadViewDocuments;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Geometries of slot for drawing
/// </summary>
internal readonly partial struct SlotViewGeometry
{
    private const int PolylineInterpolationVerticesCount = 17;

    public SlotViewGeometry(
        in Position3D center,
        Distance radius,
        in Vector3 normal,
        in Vector3 beginAngleVector,
        Angle sweepAngle)
    {
        Radius = radius;
        // The vertices are computed eagerly, so every read of PolylineVertices returns the list
        // built here.
        PolylineVertices = GetPolylineInterpolation(in center, radius, in normal, in beginAngleVector, sweepAngle);
    }

    public Distance Radius { get; }

    public ConstantList<Position3D> PolylineVertices { get; }
}
