/*
 * Extension helpers that turn a static graphic's cut direction, start and length into
 * MeshCuttingParameters and cut a mesh with them. The compressible variant cuts the mesh held in
 * CompressedMesh. The plain variant first builds a Mesh from its Vertices and Faces.
 */
using Eldeza.Mesh;

namespace Eldeza.ModelsRepository.BasicData;

public static class StaticGraphicExtensions
{
    public static MeshCuttingParameters GetMeshCuttingParameters(this IStaticGraphicBase graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);
        return new(graphic.CutDirection, graphic.CutStart, graphic.CutLength);
    }

    public static MeshCutResult CutMesh(this IStaticGraphicCompressible data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        return data.CompressedMesh.Mesh.Cut(data.GetMeshCuttingParameters());
    }

    public static MeshCutResult CutMesh(this IStaticGraphic data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        var mesh = new Mesh.Mesh(data.Vertices, data.Faces);
        return mesh.Cut(data.GetMeshCuttingParameters());
    }
}
