using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Projection
{
    /// <summary>
    /// Concurrent provider of 2D vector projections of a view's instances and of isolated meshes
    /// </summary>
    public interface IConcurrentProjectionProvider
    {
        /// <summary>
        /// Projection of the top instance, or <see langword="null"/> when the view or the instance has none
        /// </summary>
        /// <param name="viewId">View identifier</param>
        /// <param name="representationId">Top instance (representation) identifier</param>
        ProjectionWithPrecision? GetTopInstanceProjectionWithPrecision(
            ViewId viewId,
            InstanceId representationId);

        /// <summary>
        /// Projection cached for a mesh equal to <paramref name="transformedMesh"/> in the view
        /// </summary>
        /// <param name="viewId">View identifier</param>
        /// <param name="transformedMesh">Mesh with its transformation (not null)</param>
        /// <param name="projection">Cached projection, default on a miss</param>
        /// <returns><see langword="true"/> if a projection is cached</returns>
        bool TryGetIsolatedProjection(
            ViewId viewId,
            TransformedMesh transformedMesh,
            out ConstantList<Polyline3D> projection);

        /// <summary>
        /// Caches the projection of a mesh in the view
        /// </summary>
        /// <param name="viewId">View identifier</param>
        /// <param name="transformedMesh">Mesh with its transformation (not null)</param>
        /// <param name="projection">Projection (initialized)</param>
        void SetIsolatedProjection(
            ViewId viewId,
            TransformedMesh transformedMesh,
            ConstantList<Polyline3D> projection);
    }
}
