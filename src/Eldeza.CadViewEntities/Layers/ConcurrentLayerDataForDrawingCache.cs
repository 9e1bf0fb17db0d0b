/*
 * Keeps per-view layer drawing data in a dictionary shared across threads, with one instance per
 * project scope. Lookups take a shared read lock, while add, update and remove take the exclusive
 * write lock, so a reader never sees the dictionary mid-change. The lock is created with no
 * recursion, so these methods must not be called while the same thread already holds the lock.
 */
using System.Collections.Generic;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;

namespace Eldeza.CadViewEntities.Layers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLayerDataForDrawingCache : IConcurrentLayerDataForDrawingCache, IConcurrentLayerDataForDrawingReadOnlyCache
{
    private readonly Dictionary<ViewId, LayersDataForRepresentationsDrawing> _layersDataForView = new();
    private readonly NonPumpingReaderWriterLockWrapper _syncRoot = new(System.Threading.LockRecursionPolicy.NoRecursion);

    public bool TryGetLayersDataForView(ViewId viewId, out LayersDataForRepresentationsDrawing layersData)
    {
        using NonPumpingReaderWriterLockWrapper.ReadLockDisposable syncRead = _syncRoot.UsingReadLock();
        return _layersDataForView.TryGetValue(viewId, out layersData);
    }

    public void AddLayersDataForView(ViewId viewId, LayersDataForRepresentationsDrawing layersDataForDrawing)
    {
        // Dictionary.Add throws when the view id is already present, so replacing existing data
        // must go through UpdateLayersDataForViewIfContains.
        Guard.ThrowIf.Argument.IsStructNotInitialized(layersDataForDrawing.IsValid, nameof(layersDataForDrawing));

        using (_syncRoot.UsingWriteLock())
            _layersDataForView.Add(viewId, layersDataForDrawing);
    }

    public void UpdateLayersDataForViewIfContains(ViewId viewId, LayersDataForRepresentationsDrawing layersDataForDrawing)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(layersDataForDrawing.IsValid, nameof(layersDataForDrawing));

        using (_syncRoot.UsingWriteLock())
        {
            // For a view that was never added this does nothing, so update never creates entries.
            if (_layersDataForView.ContainsKey(viewId))
                _layersDataForView[viewId] = layersDataForDrawing;
        }
    }

    public void RemoveLayersDataForView(ViewId viewId)
    {
        // Removing a view id that is not present does nothing.
        using (_syncRoot.UsingWriteLock())
            _layersDataForView.Remove(viewId);
    }
}
