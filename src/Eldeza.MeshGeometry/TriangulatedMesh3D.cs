using Guard;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry;

/// <summary>
/// Represents a triangulated 3D mesh, consisting of vertices and faces that define the connectivity of the surface.
/// </summary>
public sealed class TriangulatedMesh3D
{
    #region .ctor

    /// <summary>
    /// Initializes mesh in right-handed Cartesian coordinates system <br/> (normals to faces are calculated using right hand convention).
    /// </summary>
    public TriangulatedMesh3D(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces)
    {
        ThrowIf.Argument.IsNull(vertices, nameof(vertices));
        ThrowIf.Argument.IsNull(faces, nameof(faces));

        Vertices = vertices;
        Faces    = faces;
        // Normals are computed once here, so they stay tied to the vertex and face lists captured
        // at this point.
        Normals  = CalculateNormals(vertices, faces);
    }

    #endregion

    #region Instance properties

    /// <summary>
    /// Gets the collection of vertices that define the mesh points in three-dimensional space.
    /// </summary>
    public IReadOnlyList<Position3D> Vertices { get; }

    /// <summary>
    /// Gets the collection of triangle faces that define the surface of the 3D object.
    /// </summary>
    public IReadOnlyList<int> Faces { get; }

    /// <summary>
    /// Gets <see cref="Vector3"/> normals calculated by triangles given as <see cref="Faces"/> over <see cref="Vertices"/> of this <see cref="TriangulatedMesh3D"/>.
    /// </summary>
    public IReadOnlyList<Vector3> Normals { get; }

    #endregion

    #region Static methods

    /// <summary>
    /// Reads faces as index triples; a count that is not a multiple of three makes the last partial
    /// triple read out of range.
    /// </summary>
    private static IReadOnlyList<Vector3> CalculateNormals
    (
        IReadOnlyList<Position3D> vertices,
        IReadOnlyList<int> faces
    )
    {
        var normals = new List<Vector3>(faces.Count / 3);

        // Produces one normal per triangle, in face order, so normal k belongs to faces 3k to
        // 3k+2.
        for(int i = 0; i < faces.Count; i += 3)
        {
            var a = vertices[faces[i]];
            var b = vertices[faces[i + 1]];
            var c = vertices[faces[i + 2]];

            var u = b.Subtract(in a);
            // Uses edges a to b and b to c; their cross product gives the right-hand normal of the
            // winding a, b, c.
            var v = c.Subtract(in b);

            var normalVector = u.CrossProduct(ref v);
            var length       = normalVector.Length();

            // Degenerate triangles with collinear or repeated vertices have zero length and get
            // Vector3.Zero instead of a division that would produce NaN.
            var normal = length.Equals(0D)
                ? Vector3.Zero
                : new(normalVector.X / length, normalVector.Y / length, normalVector.Z / length);

            normals.Add(normal);
        }

        return normals;
    }

    #endregion
}
