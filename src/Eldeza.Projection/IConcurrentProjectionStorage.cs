using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Projection
{
    /// <summary>
    /// Concurrent storage of the 2D vector projections of a view's top instances
    /// </summary>
    public interface IConcurrentProjectionStorage
    {
        /// <summary>
        /// Sets the projections of the given instances of the view
        /// </summary>
        /// <param name="viewId">View identifier</param>
        /// <param name="projectionsByInstance">Projections by top instance (initialized)</param>
        void UpdateProjection(
            ViewId viewId,
            ReadOnlyDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance);

        /// <summary>
        /// Removes all projections of the view
        /// </summary>
        /// <param name="viewId">View identifier</param>
        void RemoveProjections(ViewId viewId);

        /// <summary>
        /// Removes the projections of the given instances of the view
        /// </summary>
        /// <param name="viewId">View identifier</param>
        /// <param name="idsToRemove">Top instance identifiers (initialized)</param>
        void RemoveProjections(
            ViewId viewId,
            ReadOnlyList<InstanceId> idsToRemove);
    }
}
