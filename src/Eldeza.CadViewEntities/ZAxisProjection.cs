/*
 * Shared static constants: a transformation matrix with an all-zero third vector, and a plane
 * through the origin.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public static class ZAxisProjection
{
    private const double EpsilonVectorLength = 1e-15;
    public static readonly TransformationMatrixStruct Transformation = new(
        Position3D.Zero,
        new Vector3(1, 0, 0),
        new Vector3(0, 1, 0),
        new Vector3(0, 0, 0));
    /// <summary>
    /// Plane through the origin with normal (0, 0, 1), which is the XY plane.
    /// </summary>
    public static readonly Plane3D Plane = new(
        Position3D.Zero,
        new Vector3(0, 0, 1));
}
