/*
 * Keeps per-instance lists of user-defined layer names, one per view, in the data cache.
 * UpdateIfNeeded gets the full layer list for one view and compares it, under one lock, with the
 * instance ids recorded for that view last time. Instances that dropped out lose that view's
 * layer, listed ones get theirs added or renamed, and the new id set is recorded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceUserDefinedLayersDataCacheController : IConcurrentProductInstanceUserDefinedLayersDataCacheController
{
    private readonly IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData> _dataCache;
    /// <summary>
    /// Instance ids that received a layer for each view on the last update; this is the only record
    /// used to find instances that dropped out of a view.
    /// </summary>
    private readonly Dictionary<ViewId, ConstantSet<ProductInstanceId>> _elementsWithDefinedLayersByView = new();
    /// <summary>
    /// Guards the dictionary and the read-then-write sequences on cache entries against concurrent
    /// UpdateIfNeeded calls.
    /// </summary>
    private readonly Object _syncRoot = new();


    public ConcurrentProductInstanceUserDefinedLayersDataCacheController(
        IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData> dataCache)
    {
        ThrowIf.Argument.IsNull(dataCache);
        _dataCache = dataCache;
    }

    #region IConcurrentProductInstanceUserDefinedLayersDataCacheController Members
    public void UpdateIfNeeded(ViewId viewId, ReadOnlyList<IProductInstanceUserDefinedLayer> productInstanceLayers)
    {
        // Rejects a default-constructed ReadOnlyList before taking the lock.
        ThrowIf.Argument.IsStructNotInitialized(productInstanceLayers.IsValid);
        lock (_syncRoot)
        {
            UpdateIfNeededWithoutLock(viewId, productInstanceLayers);
        }
    }
    #endregion

    #region Private Methods
    private void UpdateIfNeededWithoutLock(ViewId viewId,
        ReadOnlyList<IProductInstanceUserDefinedLayer> productInstanceLayers)
    {
        // Built from every layer, including ones whose ProductInstanceId is invalid, which are
        // skipped later when adding.
        var instanceIds = productInstanceLayers.ToConstantSet(l => l!.ProductInstanceId);
        // Example: view V recorded {A, B}; a new list for B and C removes A's V layer, adds or
        // renames B and C, and records {B, C}.
        if (_elementsWithDefinedLayersByView.TryGetValue(viewId, out var oldInstanceIds))
        {
            foreach (var productInstanceId in oldInstanceIds)
            {
                if(!instanceIds.Contains(productInstanceId))
                    RemoveLayer(productInstanceId, viewId);
            }
        }
        // An empty list forgets the view entirely, after the loop above has removed every old
        // instance's layer for it.
        if (instanceIds.IsEmpty)
        {
            _elementsWithDefinedLayersByView.Remove(viewId);
            return;
        }
        // If one instance appears twice, both calls target the same view slot and the later layer
        // name wins.
        foreach (var productInstanceLayer in productInstanceLayers)
        {
            if (productInstanceLayer!.ProductInstanceId.IsValid)
                AddOrUpdateLayer(productInstanceLayer.ProductInstanceId, viewId, productInstanceLayer.LayerName);
        }
        _elementsWithDefinedLayersByView[viewId] = instanceIds;
    }


    /// <summary>
    /// Four cases: no entry creates one through PushData, an entry without data gets a one-layer
    /// list, an existing layer for the view is replaced only when its name differs by ordinal
    /// comparison, and otherwise the layer is appended.
    /// </summary>
    private void AddOrUpdateLayer(ProductInstanceId productInstanceId, ViewId viewId, string layerName)
    {
        var layerByView = new ProductInstanceLayerByView(viewId, layerName);
        if (!_dataCache.TryGetCacheEntry(productInstanceId.AsUntyped(),
                out IDataCacheEntry<ProductInstanceUserDefinedLayersData>? cacheEntry))
        {
            _dataCache.PushData(productInstanceId.AsUntyped(), CreateLayersData(layerByView));
            return;
        }
        if (!cacheEntry.TryGetData(out ProductInstanceUserDefinedLayersData? layersData))
        {
            _dataCache.UpdateData(cacheEntry, CreateLayersData(layerByView));
            return;
        }
        if (TryGetIndexOfView(layersData,viewId,out var index))
        {
            if(layersData.Layers[index].LayerName.Equals(layerName, StringComparison.Ordinal))
                return;
            _dataCache.UpdateData(cacheEntry, SetItem(layersData, index, layerByView));
            return;
        }
        _dataCache.UpdateData(cacheEntry, Add(layersData, layerByView));
    }
    /// <summary>
    /// Does nothing when the entry, its data or the view's layer is missing; removing the only
    /// layer clears the data instead of leaving an empty list.
    /// </summary>
    private void RemoveLayer(ProductInstanceId productInstanceId, ViewId viewId)
    {
        if (!_dataCache.TryGetCacheEntry(productInstanceId.AsUntyped(),
                out IDataCacheEntry<ProductInstanceUserDefinedLayersData>? cacheEntry))
            return;
        if (!cacheEntry.TryGetData(out ProductInstanceUserDefinedLayersData? layersData))
            return;
        if (!TryGetIndexOfView(layersData, viewId, out var index))
        {
            return;
        }
        if (layersData.Layers.Length == 1)
        {
            _dataCache.ClearData(cacheEntry);
            return;
        }
        _dataCache.UpdateData(cacheEntry,RemoveAt(layersData,index));
    }
    /// <summary>
    /// These helpers return new data objects built on new ImmutableArray values, so data already
    /// stored in an entry is not altered.
    /// </summary>
    private static ProductInstanceUserDefinedLayersData CreateLayersData(ProductInstanceLayerByView productInstanceLayerByView)
    {
        var list = ImmutableArray.Create(productInstanceLayerByView);
        return new ProductInstanceUserDefinedLayersData(list);
    }

    private static ProductInstanceUserDefinedLayersData RemoveAt(ProductInstanceUserDefinedLayersData layersData, int index)
    {
        return new ProductInstanceUserDefinedLayersData(layersData.Layers.RemoveAt(index));
    }
    private static ProductInstanceUserDefinedLayersData Add(ProductInstanceUserDefinedLayersData layersData, ProductInstanceLayerByView layerByView)
    {
        return new ProductInstanceUserDefinedLayersData(layersData.Layers.Add(layerByView));
    }
    private static ProductInstanceUserDefinedLayersData SetItem(ProductInstanceUserDefinedLayersData layersData, int index, ProductInstanceLayerByView layerByView)
    {
        return new ProductInstanceUserDefinedLayersData(layersData.Layers.SetItem(index,layerByView));
    }
    /// <summary>
    /// Linear scan returning the first layer for the view, or -1 with false when none matches.
    /// </summary>
    private static bool TryGetIndexOfView(ProductInstanceUserDefinedLayersData layersData, ViewId viewId, out int index)
    {
        for (var i = 0; i < layersData.Layers.Length; i++)
        {
            if (layersData.Layers[i].ViewId == viewId)
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }
    #endregion
}
