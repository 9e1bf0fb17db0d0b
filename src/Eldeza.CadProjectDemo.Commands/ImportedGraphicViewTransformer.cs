/*
 * Prepares an imported graphic view in two steps. First it either merges all meshes while sharing
 * vertices or only shares vertices within each mesh. Then, if requested, it translates the
 * resulting shell entities and wraps them in a new view.
 */
using Eldeza.Mesh;
using Eldeza.MeshDrawingOptimization;

namespace Eldeza.CadProjectDemo.Commands;

public static class ImportedGraphicViewTransformer
{
    public static TransformedGraphicView TransformAndShareVertices(TransformedGraphicView graphicView,
                                                                   Boolean mergeMeshes, Boolean translateMeshes)
    {
        // Either branch replaces graphicView, so the translation step works on vertex-shared
        // output.
        if (mergeMeshes) {
            graphicView = MeshMerger.MergeAndShareVertices(graphicView);
        } else {
            graphicView = graphicView.WithSharedVertices();
        }

        if (translateMeshes) {
            var entities = ShellEntitiesTranslator.Translate(graphicView.Entities);
            graphicView = new TransformedGraphicView(entities);
        }

        return graphicView;
    }
}
