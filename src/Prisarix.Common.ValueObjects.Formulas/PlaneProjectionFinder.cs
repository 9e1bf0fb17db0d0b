/*
 * Projects polylines onto a plane vertex by vertex, using a frame fixed to that plane. The
 * constructor builds the frame once and stores it both ways, plane-to-world and world-to-plane, so
 * each projection only reuses the two matrices.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed partial class PlaneProjectionFinder
{
    private readonly TransformationMatrixStruct _planeToWorldTransform;
    private readonly TransformationMatrixStruct _worldToPlaneTransform;

    public PlaneProjectionFinder(Plane3D plane)
    {
        Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
        var newXAxis = plane.Normal.Normalize(ZeroVectorStrategy.DoNothing);
        // Near a vertical normal (X and Y both under 1/64), world Y replaces world Z, since Z ×
        // normal would shrink towards zero.
        var newYAxis =
            Math.Abs(newXAxis.X) < Epsilon && Math.Abs(newXAxis.Y) < Epsilon
                ? Vector3.YAxis.CrossProduct(newXAxis).Normalize(ZeroVectorStrategy.DoNothing)
                : Vector3.ZAxis.CrossProduct(newXAxis).Normalize(ZeroVectorStrategy.DoNothing);
        var newZAxis = newXAxis.CrossProduct(newYAxis);
        // The normal fills the Z slot; u × (n × u) = n for unit u perpendicular to n, so the frame
        // is right-handed.
        _planeToWorldTransform = new TransformationMatrixStruct(
            plane.Origin,
            newYAxis,
            newZAxis,
            newXAxis);
        _worldToPlaneTransform = _planeToWorldTransform.Inverse();
    }

    [Pure]
    public Polyline3D GetProjection(Polyline3D polyline)
    {
        Guard.ThrowIf.Argument.IsNull(polyline, nameof(polyline));
        return new Polyline3D(polyline.Vertices.Select(v => GetProjection(v)).ToList());
    }

    /// <summary>
    /// Small epsilon to provide safety on "equivalent near zero but not zero" comparisons
    /// </summary>
    private const double Epsilon = 1d / 64;
}
