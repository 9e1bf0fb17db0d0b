using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Computes an orthonormal 2D basis spanning a plane defined by its normal vector.
/// </summary>
/// <remarks>
/// Crosses the normal with the world axis of its smallest-magnitude component to obtain <c>u</c>, then sets
/// <c>v = n × u</c> so the right-handed rule is preserved. Choosing the smallest-magnitude component axis keeps the
/// basis numerically stable for arbitrary normals.
/// </remarks>
internal static class PlaneBasis
{
    public static (Vector3 U, Vector3 V) Compute(in Vector3 normal)
    {
        // A near-zero normal has no plane to span, and the cross products below would fail to
        // normalize.
        if(normal.IsZero(1e-5))
        {
            throw new ArgumentException("Plane normal must be non-zero.", nameof(normal));
        }

        double axisX = Math.Abs(normal.X);
        double axisY = Math.Abs(normal.Y);
        double axisZ = Math.Abs(normal.Z);

        // If components tie, X is preferred over Y and Y over Z; the chosen axis is the one least
        // parallel to the normal.
        var seed = (axisX <= axisY && axisX <= axisZ)
            ? Vector3.XAxis
            : axisY <= axisZ ? Vector3.YAxis : Vector3.ZAxis;

        var u = normal.CrossProduct(seed).Normalize(epsilon: 1e-5);
        // Because n is perpendicular to u, v is already at right angles to both; it is normalized
        // to remove the effect of n's length.
        var v = normal.CrossProduct(u).Normalize(epsilon: 1e-5);

        return (u, v);
    }
}
