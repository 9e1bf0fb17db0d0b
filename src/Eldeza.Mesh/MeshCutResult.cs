/*
 * Holds the two meshes a cut produces; default(MeshCutResult) skips the constructor and leaves
 * both null.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Mesh;

public readonly struct MeshCutResult
{
    public MeshCutResult(Mesh headMesh, Mesh tailMesh)
    {
        tailMesh.ThrowIf().Argument.IsNull();
        headMesh.ThrowIf().Argument.IsNull();

        HeadMesh = headMesh;
        TailMesh = tailMesh;
    }

    public Mesh HeadMesh { get; }

    public Mesh TailMesh { get; }
}
