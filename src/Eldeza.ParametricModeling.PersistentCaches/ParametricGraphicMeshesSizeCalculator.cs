/*
 * Estimates the heap size of a set of meshes by nesting per-mesh builders inside list and
 * container builders, then building the total.
 */
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

internal static class ParametricGraphicMeshesSizeCalculator
{
    public static long Compute(ParametricGraphicMeshes value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        var meshes = value.Meshes;
        var meshBuilders = new HeapSizeUpperBoundBuilder[meshes.Count];
        for (var i = 0; i < meshes.Count; i++)
        {
            var mesh = meshes[i];
            // Vertices are counted as a raw array of 24 bytes each, for three doubles; 100
            // vertices give 2400 bytes.
            var verticesBuilder =
                HeapSizeUpperBoundBuilder.ForReferenceType<byte[]>(mesh.Vertices.Count * sizeof(double) * 3);
            // Faces count 4 bytes per index, so 150 indices give 600 bytes.
            var facesBuilder = HeapSizeUpperBoundBuilder.ForReferenceType<int[]>(mesh.Faces.Count * sizeof(int));

            meshBuilders[i] = HeapSizeUpperBoundBuilder.ForReferenceType<Eldeza.Mesh.Mesh>(verticesBuilder, facesBuilder);
        }

        return HeapSizeUpperBoundBuilder
            .ForReferenceType<ParametricGraphicMeshes>(
                HeapSizeUpperBoundBuilder.ForReferenceType<IReadOnlyList<Eldeza.Mesh.Mesh>>(meshBuilders))
            .Build();
    }
}
