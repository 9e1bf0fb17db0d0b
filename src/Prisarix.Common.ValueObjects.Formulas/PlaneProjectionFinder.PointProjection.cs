using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

public sealed partial class PlaneProjectionFinder
{
    /// <summary>
    /// The point's orthogonal projection onto the plane: its plane-local coordinate along the normal
    /// (the matrix's Z axis) is set to zero and the point is taken back to world coordinates.
    /// </summary>
    [Pure]
    public Position3D GetProjection(in Position3D point)
    {
        var local = _worldToPlaneTransform.Transform(point);
        return _planeToWorldTransform.Transform(new Position3D(local.X, local.Y, InternationalSystemOfUnits.Meter.Zero));
    }
}
