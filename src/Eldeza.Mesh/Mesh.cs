/*
 * Triangle mesh made of vertex positions and a flat list of vertex indices, three per triangle.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed record Mesh(
    IReadOnlyList<Position3D> Vertices,
    IReadOnlyList<int> Faces)
{
    public const int VerticesInTriangle = 3;

    public static readonly Mesh Empty = new(
        Array.Empty<Position3D>(),
        Array.Empty<int>());
}
