using System.Collections.Generic;
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// A triangle mesh of the scene: its vertices, the vertex indices in triples (one triangle each) and
/// the id its visible segments are reported under.
/// </summary>
public sealed class Mesh
{
    public Mesh(IReadOnlyList<Vector3> vertices, IReadOnlyList<int> indices, int id)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(indices);

        Vertices = vertices;
        Indices = indices;
        Id = id;
    }

    public IReadOnlyList<Vector3> Vertices { get; }

    public IReadOnlyList<int> Indices { get; }

    public int Id { get; }
}
