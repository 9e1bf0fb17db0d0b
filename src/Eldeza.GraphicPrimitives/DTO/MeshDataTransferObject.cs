using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A triangle mesh: vertices and indices into them, three per triangle. Meshes are shared by
/// reference, so one mesh used by many shells travels once.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class MeshDataTransferObject
{
    public MeshDataTransferObject(IReadOnlyList<Position3DDataTransferObject> vertices, IReadOnlyList<int> faces)
    {
        ThrowIf.Argument.IsNull(vertices);
        ThrowIf.Argument.IsNull(faces);

        Vertices = vertices;
        Faces = faces;
    }

    public IReadOnlyList<Position3DDataTransferObject> Vertices { get; }

    /// <summary>
    /// Gets the vertex indices, three consecutive ones per triangle.
    /// </summary>
    public IReadOnlyList<int> Faces { get; }
}
