using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// A triangle mesh with its color, as a caller hands it to the graphics builder: Faces is a flat
/// index list into Vertices, three per triangle.
/// </summary>
public sealed class MeshGraphic
{
    public MeshGraphic(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces, Color color)
    {
        Guard.ThrowIf.Argument.IsNull(color);
        Guard.ThrowIf.Argument.IsNull(faces);
        Guard.ThrowIf.Argument.IsNull(vertices);

        Vertices = vertices;
        Faces = faces;
        Color = color;
    }

    /// <summary>
    /// The vertices.
    /// </summary>
    public IReadOnlyList<Position3D> Vertices { get; }

    /// <summary>
    /// The triangles' vertex indices.
    /// </summary>
    public IReadOnlyList<int> Faces { get; }

    /// <summary>
    /// The color.
    /// </summary>
    public Color Color { get; }
}
