/*
 * Keeps the blanket hidden objects of every view and mirrors them into a per-instance cache that
 * lists the views hiding each product instance. Each Update call replaces the whole set for one
 * blanket type in one view: ids in the new set are added, ids missing from it are removed, and a
 * view left with no entries is dropped from the dictionary. The cache is touched only when an
 * instance gains its first or loses its last blanket type in a view, so an instance hidden by both
 * types counts the view once. All public methods take _syncRoot, and the private helpers run while
 * it is held.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using Prisarix.Extensions;
using System.Collections.Immutable;

using Eldeza.CollectionsObjectPools;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class
        ConcurrentBlanketObjectsOfInstanceDataCacheController :
            IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController,
            IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController
    {
        private readonly IConcurrentDataCacheInternal<BlanketObjectsOfInstanceData> _blanketObjectsCache;

        private readonly object _syncRoot = new object();
        /// <summary>
        /// Holds only views that have at least one blanket object; entries are created on demand
        /// and removed once empty.
        /// </summary>
        private readonly Dictionary<ViewId, BlanketObjectsOfView> _blanketObjectsByView = new Dictionary<ViewId, BlanketObjectsOfView>();

        public ConcurrentBlanketObjectsOfInstanceDataCacheController(
            IConcurrentDataCacheInternal<BlanketObjectsOfInstanceData> blanketObjectsCache)
        {
            Guard.ThrowIf.Argument.IsNull(blanketObjectsCache, nameof(blanketObjectsCache));
            _blanketObjectsCache = blanketObjectsCache;
        }

        public void UpdateUserDefinedBlanketObjectsObjectsForView(
            ViewId viewId,
            ReadOnlySet<ProductInstanceId> hiddenObjectIds)
        {
            // Rejects an uninitialized ReadOnlySet, checked through IsValid, before the lock is
            // taken.
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjectIds.IsValid, nameof(hiddenObjectIds));
            lock (_syncRoot)
            {
                UpdateBlanketObjectsForView(viewId, hiddenObjectIds, BlanketObjectType.UserDefined);
            }
        }

        public void UpdateDwgViewTemplateBlanketObjectsForView(
            ViewId viewId,
            ReadOnlySet<ProductInstanceId> hiddenObjectIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjectIds.IsValid, nameof(hiddenObjectIds));
            lock (_syncRoot)
            {
                UpdateBlanketObjectsForView(viewId, hiddenObjectIds, BlanketObjectType.ViewTemplateDefined);
            }
        }

        public void ClearDwgViewTemplateBlanketObjectsForView(ViewId viewId)
        {
            lock (_syncRoot)
            {
                if (!_blanketObjectsByView.TryGetValue(viewId, out var blanketObjectsOfView))
                {
                    return;
                }

                // Filtering against an empty set removes every view template entry of this view,
                // and updates the cache for each instance that is left with no blanket type.
                FilterBlanketObjectsForView(
                    blanketObjectsOfView,
                    ImmutableHashSet<ProductInstanceId>.Empty,
                    BlanketObjectType.ViewTemplateDefined);

                RemoveBlanketObjectsOfViewEntryIfEmpty(blanketObjectsOfView);
            }
        }

        private void UpdateBlanketObjectsForView(
            ViewId viewId,
            ReadOnlySet<ProductInstanceId> hiddenObjectIds,
            BlanketObjectType blanketObjectType)
        {
            // A new entry may be created here even when hiddenObjectIds is empty; the last step
            // then removes it again, so the dictionary keeps no empty views.
            if (!_blanketObjectsByView.TryGetValue(viewId, out var blanketObjectsOfView))
            {
                blanketObjectsOfView = new BlanketObjectsOfView(viewId);
                _blanketObjectsByView[viewId] = blanketObjectsOfView;
            }

            EnsureBlanketObjectsForView(blanketObjectsOfView, hiddenObjectIds, blanketObjectType);
            FilterBlanketObjectsForView(blanketObjectsOfView, hiddenObjectIds, blanketObjectType);
            RemoveBlanketObjectsOfViewEntryIfEmpty(blanketObjectsOfView);
        }

        private void EnsureBlanketObjectsForView(
            BlanketObjectsOfView blanketObjectsOfView,
            ReadOnlySet<ProductInstanceId> hiddenObjectIds,
            BlanketObjectType blanketObjectType)
        {
            foreach (var hiddenObjectId in hiddenObjectIds)
            {
                AddBlanketObjectForInstance(blanketObjectsOfView, hiddenObjectId, blanketObjectType);
            }
        }

        private void FilterBlanketObjectsForView(
            BlanketObjectsOfView blanketObjectsOfView,
            ReadOnlySet<ProductInstanceId> objectsToRemainHidden,
            BlanketObjectType blanketObjectType)
        {
            // The pooled list goes back to the pool when the handler is disposed at the end of the
            // method.
            using var inPoolListHandler = ListPool<ProductInstanceId>.Instance.GetHandler(out var objectsToRemove);
            var currentlyHidden = blanketObjectsOfView.GetInstancesHiddenByBlanketObjectOfType(blanketObjectType);
            foreach (var instanceId in currentlyHidden)
            {
                if (objectsToRemainHidden.Contains(instanceId))
                {
                    continue;
                }

                objectsToRemove.Add(instanceId);
            }

            // Removals happen in this second loop, after currentlyHidden has been fully
            // enumerated, so the view's set is not changed during that enumeration.
            foreach (var instanceId in objectsToRemove)
            {
                RemoveBlanketObjectForInstance(blanketObjectsOfView, instanceId, blanketObjectType);
            }
        }

        private void RemoveBlanketObjectsOfViewEntryIfEmpty(BlanketObjectsOfView blanketObjectsOfView)
        {
            if (blanketObjectsOfView.HasAnyBlanketObjects())
            {
                return;
            }

            _blanketObjectsByView.Remove(blanketObjectsOfView.ViewId);
        }

        private void AddBlanketObjectForInstance(
            BlanketObjectsOfView blanketObjectsOfView,
            ProductInstanceId productInstanceId,
            BlanketObjectType blanketObjectType)
        {
            // Example: instance P is user hidden in view V, so V is already in P's cache data. A
            // view template update that also lists P finds an existing blanket object and only
            // adds P to the second set, leaving the cache unchanged.
            if (!blanketObjectsOfView.HasAnyBlanketObjectsForProductInstance(productInstanceId))
            {
                AddBlanketObjectToCache(
                    blanketObjectsOfView.ViewId,
                    productInstanceId);
            }

            blanketObjectsOfView.AddBlanketObject(productInstanceId, blanketObjectType);
        }

        private void RemoveBlanketObjectForInstance(
            BlanketObjectsOfView blanketObjectsOfView,
            ProductInstanceId productInstanceId,
            BlanketObjectType blanketObjectType)
        {
            // Removing first means the check below sees only the other types. Continuing the
            // example, dropping P from the user set keeps V in the cache while the view template
            // still hides P.
            blanketObjectsOfView.RemoveBlanketObject(productInstanceId, blanketObjectType);
            if (!blanketObjectsOfView.HasAnyBlanketObjectsForProductInstance(productInstanceId))
            {
                RemoveBlanketObjectFromCache(blanketObjectsOfView.ViewId, productInstanceId);
            }
        }

        /// <summary>
        /// There are three cases. With no cache entry, one is pushed holding just this view. An
        /// entry without data gets data holding just this view. Existing data has this view
        /// appended to its view array, producing a new immutable array.
        /// </summary>
        private void AddBlanketObjectToCache(
            ViewId viewId,
            ProductInstanceId hiddenObjectId)
        {
            if (!_blanketObjectsCache.TryGetCacheEntry(
                hiddenObjectId.AsUntyped(),
                out var blanketObjectsOfInstance))
            {
                var newData = new BlanketObjectsOfInstanceData(ImmutableArray.Create(viewId));
                _blanketObjectsCache.PushData(hiddenObjectId.AsUntyped(), newData);
                return;
            }

            if (!blanketObjectsOfInstance.TryGetData(out var blanketObjectsOfInstanceData))
            {
                var newData = new BlanketObjectsOfInstanceData(ImmutableArray.Create(viewId));
                _blanketObjectsCache.UpdateData(blanketObjectsOfInstance, newData);
                return;
            }

            var dataToUpdate = new BlanketObjectsOfInstanceData(
                blanketObjectsOfInstanceData.ViewsWithBlanketObject.Add(viewId));

            _blanketObjectsCache.UpdateData(blanketObjectsOfInstance, dataToUpdate);
        }

        private void RemoveBlanketObjectFromCache(
            ViewId viewId,
            ProductInstanceId hiddenObjectId)
        {
            // Nothing is done when the instance has no entry or no data.
            if (!_blanketObjectsCache.TryGetCacheEntry(
                hiddenObjectId.AsUntyped(),
                out var blanketObjectsOfInstance))
            {
                return;
            }

            if (!blanketObjectsOfInstance.TryGetData(out var blanketObjectsOfInstanceData))
            {
                return;
            }

            var dataToUpdate = new BlanketObjectsOfInstanceData(
                blanketObjectsOfInstanceData.ViewsWithBlanketObject.Remove(viewId));

            // When the last view is removed, the entry's data is cleared instead of storing an
            // empty array; that is the no-data case AddBlanketObjectToCache handles on the next
            // add.
            if (dataToUpdate.ViewsWithBlanketObject.Length == 0)
            {
                _blanketObjectsCache.ClearData(blanketObjectsOfInstance);
                return;
            }

            _blanketObjectsCache.UpdateData(blanketObjectsOfInstance, dataToUpdate);
        }
    }
}
