using Prisarix.Common.Guard;

namespace Eldeza.Mesh;

/// <summary>
/// The face lists of meshes.
/// </summary>
public static class FaceIndicesExtensions
{
    /// <summary>
    /// The faces' vertex indices as a list of their own, <see cref="Mesh.VerticesInTriangle"/> per triangle (a mesh
    /// keeps them so); throws when the list does not split into triangles or holds a negative index.
    /// </summary>
    public static IReadOnlyList<int> CreateIndices(this IReadOnlyList<int> faces)
    {
        ThrowIf.Argument.IsNull(faces, nameof(faces));
        if (faces.Count % Mesh.VerticesInTriangle != 0 || faces.Any(index => index < 0))
        {
            throw new ArgumentException("The faces do not split into triangles of vertex indices.", nameof(faces));
        }

        return faces.ToArray();
    }
}
