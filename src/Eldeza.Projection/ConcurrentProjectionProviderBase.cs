/*
 * Keeps projections per view in two concurrent dictionaries: one holds projections with precision
 * by instance, the other caches projections by transformed mesh. A view's storage is created on
 * its first update or set. Reads for a view never stored return null or false instead of throwing.
 * Removing a whole view clears both dictionaries, while removing instance ids touches only the
 * first.
 */
using NonBlocking;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Projection
{
    /// <summary>
    /// Concurrent provider of 2D vector projections
    /// </summary>
    public abstract class ConcurrentProjectionProviderBase : IConcurrentProjectionProvider, IConcurrentProjectionStorage
    {
        /// <inheritdoc/>
        public ProjectionWithPrecision ? GetTopInstanceProjectionWithPrecision(
            ViewId viewId,
            InstanceId representationId)
        {
            // take view projection from concurrent dictionary
            ViewProjectionStorage? viewProjection = _viewProjections.GetValueOrDefault(viewId);

            // Null means the view was never updated or was removed. A known view with an unknown
            // instance also yields null, from the storage.
            if (viewProjection is null)
                return null;

            // take top instance projection
            return viewProjection.GetTopInstanceProjectionWithPrecision(
                representationId);

        }

        /// <inheritdoc/>
        public void UpdateProjection(
            ViewId viewId,
            ReadOnlyDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance)
        {
            // A default, uninitialized dictionary struct is rejected here before any storage is
            // created for the view.
            ThrowIf.Argument.IsStructNotInitialized(projectionsByInstance.IsValid, nameof(projectionsByInstance));

            // Update overwrites only the instances present in the given dictionary. Instances
            // absent from it keep their earlier projections.
            _viewProjections
                .GetOrAdd(viewId, _ => new ViewProjectionStorage())
                .Update(projectionsByInstance);
        }

        /// <inheritdoc/>
        public void RemoveProjections(ViewId viewId)
        {
            _viewProjections.TryRemove(viewId, out _);
            // TryRemove on an absent key does nothing, so removing an unknown view leaves both
            // dictionaries as they were.
            _isolatedProjections.TryRemove(viewId, out _);
        }

        /// <inheritdoc/>
        public void RemoveProjections(
            ViewId viewId,
            ReadOnlyList<InstanceId> idsToRemove)
        {
            ThrowIf.Argument.IsStructNotInitialized(idsToRemove.IsValid, nameof(idsToRemove));

            // Only per-instance projections are removed. Isolated mesh projections for the view
            // remain until the whole view is removed.
            if (_viewProjections.TryGetValue(viewId, out ViewProjectionStorage? storage))
                storage.Remove(idsToRemove);
        }

        /// <inheritdoc/>
        public bool TryGetIsolatedProjection(
            ViewId viewId,
            TransformedMesh transformedMesh,
            out ConstantList<Polyline3D> projection)
        {
            ThrowIf.Argument.IsNull(transformedMesh, nameof(transformedMesh));

            if (_isolatedProjections.TryGetValue(viewId, out ViewIsolatedProjectionStorage? storage))
                return storage.TryGetProjection(transformedMesh, out projection);

            // With no storage for the view, the call is a miss: the out value is the default list
            // and the result is false.
            projection = default;
            return false;
        }

        /// <inheritdoc/>
        public void SetIsolatedProjection(
            ViewId viewId,
            TransformedMesh transformedMesh,
            ConstantList<Polyline3D> projection)
        {
            ThrowIf.Argument.IsNull(transformedMesh, nameof(transformedMesh));
            ThrowIf.Argument.IsStructNotInitialized(projection.IsValid, nameof(projection));

            _isolatedProjections
                .GetOrAdd(viewId, _ => new ViewIsolatedProjectionStorage())
                .SetProjection(transformedMesh, projection);
        }

        #region Private fields

        /// <summary>
        /// Mapping view identifiet to it projections.
        /// </summary>
        private readonly ConcurrentDictionary<ViewId, ViewProjectionStorage> _viewProjections = [];
        private readonly ConcurrentDictionary<ViewId, ViewIsolatedProjectionStorage> _isolatedProjections = [];
        #endregion
    }
}
