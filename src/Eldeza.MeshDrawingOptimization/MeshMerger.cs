using Eldeza.Mesh;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshDrawingOptimization;

/// <summary>
/// Merges the shells of an imported view into one.
/// </summary>
public static class MeshMerger
{
    /// <summary>
    /// One shell holding every shell's triangles, each placed by its transformation (so the merged shell stands where
    /// the shells stood, with no transformation of its own), its vertices shared; it takes the first shell's colour.
    /// An empty view is returned as it is.
    /// </summary>
    public static TransformedGraphicView MergeAndShareVertices(TransformedGraphicView graphicView)
    {
        Guard.ThrowIf.Argument.IsNull(graphicView);

        if (graphicView.Entities.Count == 0)
        {
            return graphicView;
        }

        var vertices = new List<Position3D>();
        var faces = new List<int>();
        foreach (var entity in graphicView.Entities)
        {
            var offset = vertices.Count;
            vertices.AddRange(entity.Entity.Mesh.Vertices.Select(vertex => entity.Transformation.Transform(vertex)));
            faces.AddRange(entity.Entity.Mesh.Faces.Select(face => face + offset));
        }

        var merged = SharedVerticesExtensions.ShareVertices(new Eldeza.Mesh.Mesh(vertices, faces));
        return new TransformedGraphicView(
        [
            new TransformedShellEntity(new ShellEntity(merged, graphicView.Entities[0].Entity.Color), TransformationMatrix.Identity)
        ]);
    }
}
