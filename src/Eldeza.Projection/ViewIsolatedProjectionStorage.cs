/*
 * Caches one projection per transformed mesh for a single view, so a lookup with an equal mesh
 * finds the stored result even when it is a different object.
 */
using System.Collections.Concurrent;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Projection
{
    internal sealed class ViewIsolatedProjectionStorage
    {
        public bool TryGetProjection(
            TransformedMesh transformedMesh,
            out ConstantList<Polyline3D> projection)
        {
            ThrowIf.Argument.IsNull(transformedMesh, nameof(transformedMesh));

            return _cache.TryGetValue(transformedMesh, out projection!);
        }

        public void SetProjection(
            TransformedMesh transformedMesh,
            ConstantList<Polyline3D> projection)
        {
            ThrowIf.Argument.IsNull(transformedMesh, nameof(transformedMesh));
            ThrowIf.Argument.IsStructNotInitialized(projection.IsValid, nameof(projection));

            // The indexer overwrites any earlier projection stored for an equal mesh.
            _cache[transformedMesh] = projection;
        }

        /// <summary>
        /// Keys compare by TransformedMesh value. Meshes with the same counts and the same first,
        /// middle and last items share a hash and are then told apart by a full Equals.
        /// </summary>
        private readonly ConcurrentDictionary<TransformedMesh, ConstantList<Polyline3D>> _cache = [];
    }
}
