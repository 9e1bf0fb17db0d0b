/*
 * Puts a bounded least-recently-used cache in front of another linear volume mesh provider. A
 * request is served from the cache when its identifier is already stored; otherwise the wrapped
 * provider builds the mesh and bounds, which are stored before being returned.
 */
using Eldeza.Mesh;
using Prisarix.Collections;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Caching mechanism using <see cref="ILinearVolumeMeshProvider"/> as a base provider, which uses LRU caching
/// </summary>
public sealed class LinearVolumeCachingMeshProvider : ILinearVolumeMeshProvider
{
    private readonly ILinearVolumeMeshProvider _meshProvider;
    private readonly LruCache<LinearVolumeMeshIdentifier, (Eldeza.Mesh.Mesh, BoundingBox3D)> _geometryCache;
    public LinearVolumeCachingMeshProvider(ILinearVolumeMeshProvider meshProvider, int cacheCapacity)
    {
        Guard.ThrowIf.Argument.IsNull(meshProvider, nameof(meshProvider));
        _meshProvider = meshProvider;
        _geometryCache = new LruCache<LinearVolumeMeshIdentifier, (Eldeza.Mesh.Mesh, BoundingBox3D)>(cacheCapacity);
    }


    public (Eldeza.Mesh.Mesh Mesh, BoundingBox3D ModelSpaceBoundingBox) GetMesh(in LinearVolumeMeshIdentifier identifier)
    {
        // Identifiers compare by value, so equal profile types, sizes and transformations share
        // one cached mesh.
        if (_geometryCache.TryGet(identifier, out var volumeData))
        {
            return (volumeData.Item1, volumeData.Item2);
        }

        var (linearVolumeMesh, geometricalBounds) = _meshProvider.GetMesh(in identifier);

        // Storing a new entry may evict the least recently used one once the capacity is reached.
        _geometryCache.Set(identifier, (linearVolumeMesh, geometricalBounds));

        return (linearVolumeMesh, geometricalBounds);
    }
}
