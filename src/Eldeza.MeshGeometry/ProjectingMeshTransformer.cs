using Eldeza.MeshGeometry.CollectionWrappers;

using Guard;

using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry;

/// <summary>
/// Provides functionality to transform 3D mesh and polyline geometry by projecting it onto a specified plane.
/// </summary>
public sealed class ProjectingMeshTransformer
{
    /// <summary>
    /// Mesh vertices get the transformation's rotation; polylines projected from them get its
    /// translation without the part along the plane's normal, so they stay on the plane.
    /// </summary>
    /// <param name="transformation">The transformation of the mesh into the view.</param>
    /// <param name="plane">The plane the projection lies on.</param>
    public ProjectingMeshTransformer(TransformationMatrix transformation, Plane3D plane)
    {
        ThrowIf.Argument.IsNull(transformation, nameof(transformation));

        PlaneRotation = new TransformationMatrix(Position3D.Zero, transformation.XAxis, transformation.YAxis, transformation.ZAxis);

        var normal = plane.Normal.Normalize();
        var translation = transformation.Translation.Subtract(Position3D.Zero);
        var alongNormal = translation.DotProduct(normal);
        _translationAndInPlaneRotation = new TransformationMatrix(
            new Position3D(
                ValueObjectsAccess.Meter.FromMeter(translation.X - alongNormal * normal.X),
                ValueObjectsAccess.Meter.FromMeter(translation.Y - alongNormal * normal.Y),
                ValueObjectsAccess.Meter.FromMeter(translation.Z - alongNormal * normal.Z)),
            Vector3.XAxis,
            Vector3.YAxis,
            Vector3.ZAxis);
    }

    /// <summary>
    /// Gets the transformation that rotates mesh vertices into the projection plane.
    /// </summary>
    public TransformationMatrix PlaneRotation { get; }

    /// <summary>
    /// Polylines go through this matrix while mesh vertices use only PlaneRotation, so the two
    /// outputs need not share an origin.
    /// </summary>
    private readonly TransformationMatrix _translationAndInPlaneRotation;

    /// <summary>
    /// Transforms the vertices of the specified polyline using the current geometric transformation.
    /// </summary>
    /// <param name="polyline">The polyline whose vertices will be transformed. Cannot be null.</param>
    /// <returns>A collection containing the transformed positions of the polyline's vertices.</returns>
    public TransformedPositionsCollection TransformPolyline(Polyline3D polyline)
    {
        ThrowIf.Argument.IsNull(polyline, nameof(polyline));

        // The polyline's vertices are handed over together with the matrix for the collection to
        // transform.
        return new(polyline.Vertices, _translationAndInPlaneRotation);
    }

    /// <summary>
    /// Transforms the specified collection of mesh vertices using the current plane rotation.
    /// </summary>
    /// <param name="vertices">A read-only list of 3D positions representing the mesh vertices to be transformed.</param>
    /// <returns>A <see cref="TransformedPositionsCollection"/> containing the transformed vertex positions.</returns>
    public TransformedPositionsCollection TransformMeshVertices(IReadOnlyList<Position3D> vertices)
    {
        ThrowIf.Argument.IsNull(vertices, nameof(vertices));

        // Mesh vertices get only the plane rotation, without the translation used for polylines.
        return new(vertices, PlaneRotation);
    }

    /// <summary>
    /// Nothing in the members shown here reads this set.
    /// </summary>
    private static readonly HashSet<Vector3> Axes = [Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis];
}
