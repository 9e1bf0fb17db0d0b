/*
 * Wraps another sphere tessellator in a least recently used cache keyed by radius, so repeated
 * requests for an equal radius return the stored mesh without tessellating again.
 */
using Eldeza.Common.Parameters;
using Eldeza.Mesh;
using Prisarix.Collections;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

internal sealed class CachingSphereTessellator : ISphereTessellator
{
    private readonly ISphereTessellator _tessellator;
    private readonly LruCache<Length, Mesh.Mesh> _geometryCache;

    public CachingSphereTessellator(
        ISphereTessellator tessellator,
        int cacheCapacity)
    {
        Guard.ThrowIf.Argument.IsNull(tessellator);
        _tessellator = tessellator;
        // Radii that the comparer treats as equal share one cache entry; the capacity bounds how
        // many meshes stay cached.
        _geometryCache = new LruCache<Length, Mesh.Mesh>(cacheCapacity, new LengthComparer(5));
    }

    public Mesh.Mesh Tessellate(Length radius)
    {
        Guard.ThrowIf.Argument.IsNull(radius);
        // A hit returns the same mesh instance to every caller asking for that radius.
        if (_geometryCache.TryGet(radius, out var mesh))
        {
            return mesh;
        }

        // On a miss the inner tessellator builds the mesh, and storing it can evict the least
        // recently used entry.
        mesh = _tessellator.Tessellate(radius);
        _geometryCache.Set(radius, mesh);
        return mesh;
    }
}
