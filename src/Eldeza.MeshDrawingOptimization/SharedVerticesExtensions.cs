using Eldeza.Mesh;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshDrawingOptimization;

/// <summary>
/// Shares the vertices of imported meshes: a vertex that stands more than once in a mesh (at the same position) is kept
/// once, and the faces point at that one.
/// </summary>
public static class SharedVerticesExtensions
{
    /// <summary>
    /// The view with each shell's mesh sharing its vertices; colours and transformations are kept.
    /// </summary>
    public static TransformedGraphicView WithSharedVertices(this TransformedGraphicView graphicView)
    {
        Guard.ThrowIf.Argument.IsNull(graphicView);

        return new TransformedGraphicView(graphicView.Entities
            .Select(entity => entity with { Entity = entity.Entity with { Mesh = ShareVertices(entity.Entity.Mesh) } })
            .ToList());
    }

    /// <summary>
    /// The mesh with each position kept once, in the order the positions first stand, and the faces renumbered.
    /// </summary>
    internal static Eldeza.Mesh.Mesh ShareVertices(Eldeza.Mesh.Mesh mesh)
    {
        var vertices = new List<Position3D>();
        var indexByPosition = new Dictionary<Position3D, int>();
        var newIndices = new int[mesh.Vertices.Count];
        for (var i = 0; i < mesh.Vertices.Count; i++)
        {
            if (!indexByPosition.TryGetValue(mesh.Vertices[i], out var index))
            {
                index = vertices.Count;
                indexByPosition.Add(mesh.Vertices[i], index);
                vertices.Add(mesh.Vertices[i]);
            }

            newIndices[i] = index;
        }

        return new Eldeza.Mesh.Mesh(vertices, mesh.Faces.Select(face => newIndices[face]).ToList());
    }
}
