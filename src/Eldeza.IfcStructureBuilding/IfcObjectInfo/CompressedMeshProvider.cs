/*
 * Compresses each mesh at most once per provider. A later request for any mesh the given comparer
 * deems equal returns the same CompressedMesh object without compressing again. Entries are never
 * removed, so the cache lives as long as the provider.
 */
using Eldeza.MeshCompression;
using Eldeza.Mesh;
using Eldeza.MeshDecimation.Comparers;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

internal sealed class CompressedMeshProvider
{
    private readonly Dictionary<Mesh.Mesh, CompressedMesh> _meshes;

    public CompressedMeshProvider(IDeterministicMeshEqualityComparer meshEqualityComparer)
    {
        Guard.ThrowIf.Argument.IsNull(meshEqualityComparer);

        _meshes = new Dictionary<Mesh.Mesh, CompressedMesh>(meshEqualityComparer);
    }

    public CompressedMesh GetOrCreateCompressedMesh(Mesh.Mesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        if (_meshes.TryGetValue(mesh, out var compressedMesh))
        {
            return compressedMesh;
        }

        compressedMesh = MeshCompressor.ToCompressedMesh(mesh);
        // The incoming mesh becomes the key that later lookups compare against.
        _meshes[mesh] = compressedMesh;

        return compressedMesh;
    }
}
