/*
 * Caches graphic mesh DTOs built from construction meshes, so that equal meshes share one DTO
 * during an export. Static meshes are matched by the mesh type's own equality. Parametric meshes
 * are matched by FuzzyMeshComparer with Distance.Epsilon, so meshes that differ only within that
 * tolerance reuse the first DTO created.
 */
using System.Collections.Generic;
using Eldeza.Mesh;
using Prisarix.Extensions;
using Prisarix.Common.ValueObjects.Common;
using ConstructionMesh = global::Eldeza.Mesh.Mesh;
using GraphicMesh = global::Eldeza.GraphicPrimitives.DTO.MeshDataTransferObject;

namespace Eldeza.Import.CommandHandlers;

internal sealed class IfcExportGraphicMeshCache
{
    private readonly Dictionary<ConstructionMesh, GraphicMesh> _staticMeshes = new();
    private readonly Dictionary<ConstructionMesh, GraphicMesh> _parametricMeshes =
        new(new FuzzyMeshComparer(Prisarix.Common.ValueObjects.Common.Distance.Epsilon));

    public GraphicMesh GetOrCreateStaticGraphicMeshDto(ConstructionMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        return _staticMeshes.GetOrAdd(mesh, () => GraphicMesh.FromMesh(mesh));
    }

    public GraphicMesh GetOrCreateParametricGraphicMeshDto(ConstructionMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        // Under the fuzzy key, the stored DTO comes from whichever near-equal mesh arrived first.
        return _parametricMeshes.GetOrAdd(mesh, () => GraphicMesh.FromMesh(mesh));
    }
}
