/*
 * Builds a triangle mesh for a volume swept straight between an in profile and an out profile, and
 * returns it with a bounding box of its vertices. GetMesh calls GenerateMesh. GenerateMesh creates
 * both contours and sizes one vertex array and one index array with GetProfileMeshSize. It then
 * fills the in cap into the first half of each and the out cap into the second half. Finally,
 * FillSurfaceFaces stitches the side walls into the indices after both caps.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewEntities;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class LinearVolumeMeshProvider : ILinearVolumeMeshProvider
{
    private static Mesh.Mesh GenerateMesh(in LinearVolumeMeshIdentifier data)
    {
        // if profiles are the same don't bother smoothing, because a contour on its own is quite simple but can create significant amount of geometry
        var inProfileContour = data.InProfile == data.OutProfile
            ? ProfileContour.Create(data.InProfile, data.InWidth, data.InHeight)
            : ProfileContour.Create(data.InProfile, data.InWidth, data.InHeight, segmentsCount: SegmentsCount);
        // The out contour uses the same segmentation choice as the in contour, so both can end up
        // with equal vertex counts, as the check below requires.
        var outProfileContour = data.InProfile == data.OutProfile
            ? ProfileContour.Create(data.OutProfile, data.OutWidth, data.OutHeight)
            : ProfileContour.Create(data.OutProfile, data.OutWidth, data.OutHeight, segmentsCount: SegmentsCount);

        // This rules out the three-vertex case of GetProfileMeshSize here.
        Guard.ThrowIf.Invariant.Failed(inProfileContour.Vertices.Count > 3, "contour.Vertices.Count should be greater than 3");
        // The side walls pair vertex i of one slice with vertex i of the other, so the two counts
        // must match.
        Guard.ThrowIf.Invariant.Failed(inProfileContour.Vertices.Count == outProfileContour.Vertices.Count, "inProfileContour.Vertices.Count should be equal to outProfileContour.Vertices.Count");

        var (verticesCount, facesCount) = GetProfileMeshSize(inProfileContour);
        // For example, 32 contour vertices need 192 side indices.
        var faceIndicesCount = 6 * inProfileContour.Vertices.Count; // each surface quad takes 2 triangles, every triangle takes 3 indices => 6 indices
        var vertices = new Position3D[verticesCount * 2];
        // Both caps come first, then the side walls. For 32 contour vertices that is 96 * 2 + 192
        // = 384 indices.
        var indices = new int[facesCount * 2 + faceIndicesCount];

        ContourToMesh(inProfileContour, data.InProfileTransformation, vertices.AsSpan(0, verticesCount), indices.AsSpan(0, facesCount), 0);
        // The offset verticesCount makes the out cap's indices point into the second half of the
        // vertex array.
        ContourToMesh(outProfileContour, data.OutProfileTransformation, vertices.AsSpan(verticesCount, verticesCount), indices.AsSpan(facesCount, facesCount), verticesCount);

        // Side indices use vertices 0..n-1 of each slice. The out slice starts at verticesCount,
        // which can be n + 1 rather than n.
        FillSurfaceFaces(indices.AsSpan(facesCount * 2), inProfileContour.Vertices.Count, firstSliceIndex: 0, secondSliceIndex: verticesCount);

        return new Mesh.Mesh(vertices, indices);
    }

    /// <summary>
    /// The sizes are vertices and indices per cap. A triangle gives (3, 3), a quad gives two
    /// triangles (4, 6), and any other n gives one extra vertex with n triangles. For example, 32
    /// gives (33, 96).
    /// </summary>
    private static (int verticesCount, int facesCount) GetProfileMeshSize(ProfileContour contour)
    {
        return contour.Vertices.Count switch
        {
            3 => (3, 3),
            4 => (4, 6),
            _ => (contour.Vertices.Count + 1, contour.Vertices.Count * 3)
        };
    }

    /// <summary>
    /// Used only when the in and out profiles differ.
    /// </summary>
    private const int SegmentsCount = 32;

    public (Mesh.Mesh Mesh, BoundingBox3D ModelSpaceBoundingBox) GetMesh(in LinearVolumeMeshIdentifier identifier)
    {
        var mesh = GenerateMesh(in identifier);
        var boundingBox = BoundingBox3D.Create(mesh.Vertices);
        return (mesh, boundingBox);
    }

    /// <summary>
    /// Emits two triangles per neighbouring vertex pair, then one closing quad from the last vertex
    /// back to the first. That is 6 * n indices, and the postcondition checks they fill the span
    /// exactly. For n = 4, first = 0 and second = 5, the closing quad is (3,0,5) and (3,5,8).
    /// </summary>
    private static void FillSurfaceFaces(Span<int> faces, int verticesCount, int firstSliceIndex, int secondSliceIndex)
    {
        var faceIndex = 0;
        for (int i = 0; i < verticesCount - 1; i++)
        {
            faces[faceIndex++] = firstSliceIndex + i;
            faces[faceIndex++] = firstSliceIndex + i + 1;
            faces[faceIndex++] = secondSliceIndex + i + 1;

            faces[faceIndex++] = firstSliceIndex + i;
            faces[faceIndex++] = secondSliceIndex + i + 1;
            faces[faceIndex++] = secondSliceIndex + i;
        }
        faces[faceIndex++] = firstSliceIndex + verticesCount - 1;
        faces[faceIndex++] = firstSliceIndex;
        faces[faceIndex++] = secondSliceIndex;

        faces[faceIndex++] = firstSliceIndex + verticesCount - 1;
        faces[faceIndex++] = secondSliceIndex;
        faces[faceIndex++] = secondSliceIndex + verticesCount - 1;

        Guard.ThrowIf.Postcondition.Failed(faceIndex == faces.Length, "faceIndex == faces.Length");
    }

    (Mesh.Mesh Mesh, BoundingBox3D ModelSpaceBoundingBox) ILinearVolumeMeshProvider.GetMesh(in LinearVolumeMeshIdentifier identifier)
    {
        return GetMesh(in identifier);
    }
}
