using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The arcs drawn while a grip is dragged, and the arrow directions at the arc line's end.
/// </summary>
internal abstract partial class CircularArcRepresentation
{
    /// <summary>
    /// Draws the arcs with the point of the dragged grip (by its index) moved by the offset; fewer
    /// than two points draw nothing.
    /// </summary>
    protected static void Draw(IReadOnlyList<Position3D> points, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(points, nameof(points));
        Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
        Guard.ThrowIf.Argument.IsNull(grip, nameof(grip));

        var shiftedPoints = points
            .Select((point, index) => index == grip.Index ? point + offset : point)
            .ToList();
        Draw(shiftedPoints, geometry);
    }

    /// <summary>
    /// The unit tangent of the circle at the point, along the turn the circle was found by, turned
    /// into the owner's axes.
    /// </summary>
    private static Vector3 CalculateTangent(in Position3D point, CircleBy3PointsResult circle,
        in TransformationMatrixStruct ownerTransformation)
    {
        var circleMatrix = circle.TransformationMatrix;
        var radial = (point - circleMatrix.Translation).Normalize(ZeroVectorStrategy.DoNothing);
        var tangent = circleMatrix.ZAxis().CrossProduct(radial);
        return TransformDirection(in tangent, in ownerTransformation);
    }

    /// <summary>
    /// The unit direction from the first point to the second in the owner's axes; zero when the
    /// points coincide.
    /// </summary>
    private static Vector3 CalculateDirection(in Position3D from, in Position3D to,
        in TransformationMatrixStruct ownerTransformation)
    {
        var direction = (to - from).Normalize(ZeroVectorStrategy.DoNothing);
        return TransformDirection(in direction, in ownerTransformation);
    }

    private static Vector3 TransformDirection(in Vector3 direction, in TransformationMatrixStruct transformation)
    {
        var xAxis = transformation.XAxis();
        var yAxis = transformation.YAxis();
        var zAxis = transformation.ZAxis();
        return new Vector3(
                direction.X * xAxis.X + direction.Y * yAxis.X + direction.Z * zAxis.X,
                direction.X * xAxis.Y + direction.Y * yAxis.Y + direction.Z * zAxis.Y,
                direction.X * xAxis.Z + direction.Y * yAxis.Z + direction.Z * zAxis.Z)
            .NormalizeIfNotZero();
    }
}
