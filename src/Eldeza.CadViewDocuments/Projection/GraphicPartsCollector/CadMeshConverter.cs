/*
 * Converts a list of CAD meshes into precise meshes, one for one and in the same order. Convert
 * computes the reciprocal of the drawing scale once, and ConvertMesh passes it to every vertex
 * conversion. Faces are handed over unchanged.
 */
namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

using System.Collections.Generic;
using Eldeza.CadGeometryConverters;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Guard = Prisarix.Common.Guard.Guard;

using CadMesh = Prisarix.CadInterop.Objects.Primitives.Mesh;
using PreciseMesh = Eldeza.Mesh.Mesh;

internal static class CadMeshConverter
{
    public static ConstantList<PreciseMesh> Convert(
        IReadOnlyList<CadMesh> cadMeshes,
        PositiveScalar dwgScale)
    {
        Guard.ThrowIf.Argument.IsNull(cadMeshes, nameof(cadMeshes));

        // An empty input returns the shared empty list without building anything.
        if (cadMeshes.Count == 0)
        {
            return ConstantList<PreciseMesh>.Empty;
        }

        // The scale is inverted once for the whole batch, so a scale of 1000 gives 0.001 for every
        // vertex.
        double inverseScale = 1 / (double)dwgScale;
        // The builder is sized to the input count because exactly one mesh is added per input
        // mesh.
        ConstantList<PreciseMesh>.Builder preciseMeshesBuilder = ConstantList.CreateBuilder<PreciseMesh>(cadMeshes.Count);
        for (int i = 0; i < cadMeshes.Count; i++)
        {
            PreciseMesh preciseMesh = ConvertMesh(cadMeshes[i], inverseScale);
            preciseMeshesBuilder.Add(preciseMesh);
        }

        return preciseMeshesBuilder.MoveToConstant();
    }

    private static PreciseMesh ConvertMesh(CadMesh cadMesh, double inverseScale)
    {
        IReadOnlyList<CadPoint3D> cadVertices = cadMesh.Vertices;
        Position3D[] vertices = new Position3D[cadVertices.Count];
        for (int i = 0; i < cadVertices.Count; i++)
        {
            vertices[i] = cadVertices[i].ToPoint(inverseScale);
        }

        // Only the vertices are rebuilt. The face list from the CAD mesh goes into the new mesh as
        // is.
        return new PreciseMesh(vertices, cadMesh.Faces);
    }
}
