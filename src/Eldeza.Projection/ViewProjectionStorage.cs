using System.Collections.Concurrent;

using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Projection
{
    /// <summary>
    /// Dictionary "Instance" => "2D projection of the top instance". Operations with dictionary are thread safety
    /// </summary>
    internal sealed class ViewProjectionStorage
    {
        #region Internal methods

        public ProjectionWithPrecision? GetTopInstanceProjectionWithPrecision(InstanceId representationId)
        {
            // An instance with no stored projection gives null, the same as an unknown view at the
            // provider level.
            if (!_viewProjectionStorage.TryGetValue(representationId, out var projectionWithPrecision))
                return null;

            return projectionWithPrecision;
        }

        /// <summary>
        /// Update projections in dictionary
        /// </summary>
        /// <param name="projectionsByInstance">New projections by instance dictionary</param>
        public void Update(ReadOnlyDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance)
        {
            ThrowIf.Argument.IsStructNotInitialized(projectionsByInstance.IsValid, nameof(projectionsByInstance));

            // Entries are merged one at a time, not replaced as a batch: instances missing from
            // the input keep their old projection, and concurrent readers may see part of an
            // update.
            foreach (var (instanceId, projection) in projectionsByInstance)
                _viewProjectionStorage[instanceId] = projection;
        }

        /// <summary>
        /// Remove element from cache
        /// </summary>
        /// <param name="idsToInvalidate">Invalidate instance ids</param>
        public void Remove(ReadOnlySet<InstanceId> idsToInvalidate)
        {
            ThrowIf.Argument.IsStructNotInitialized(idsToInvalidate.IsValid, nameof(idsToInvalidate));

            // Ids that are not present are skipped silently, so duplicates and unknown ids are
            // harmless.
            foreach (InstanceId instanceId in idsToInvalidate)
                Remove(instanceId);  
        }

        /// <summary>
        /// Remove element from cache
        /// </summary>
        /// <param name="idsToInvalidate">Invalidate instance ids</param>
        public void Remove(ReadOnlyList<InstanceId> idsToInvalidate)
        {
            ThrowIf.Argument.IsStructNotInitialized(idsToInvalidate.IsValid, nameof(idsToInvalidate));

            foreach (InstanceId instanceId in idsToInvalidate)
                Remove(instanceId);
        }
        #endregion

        #region Private methods
        private void Remove(InstanceId instanceId)
        {
            // TryRemove never throws for a missing key, which lets removal be repeated safely.
            _viewProjectionStorage.TryRemove(instanceId, out _);
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Dictionary. Key - instance id,
        /// Value - projection with precision of the top subinstance of an instance
        /// </summary>
        private readonly ConcurrentDictionary<InstanceId, ProjectionWithPrecision> _viewProjectionStorage = [];
        #endregion
    }
}
