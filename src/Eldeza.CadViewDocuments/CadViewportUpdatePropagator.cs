using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Re-expresses the viewport updates that a source dwg-view document raises about its own devices
/// as the viewport updates of every source placed under a target design view.
/// </summary>
/// <remarks>
/// The registries are mutated only under an internal lock. The clip reference traversal in
/// <see cref="ApplyLastAcceptedToSourceViewports"/> runs outside the lock.
/// </remarks>
internal sealed class CadViewportUpdatePropagator
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDataCache<IViewClipReferenceStructureData> _structureCache;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    /// <summary>
    /// Guards both registries, the retired flag and the snapshot republishing.
    /// </summary>
    private readonly object _syncRoot = new();

    // The latest viewport accepted for each device. Per-placement values are not
    // stored — they are resolved by ApplyLastAcceptedToSourceViewports.
    private readonly Dictionary<nuint, CadViewport> _latestViewportByViewPort = new();

    // Placed-controller index: which source each placed key belongs to.
    private readonly Dictionary<ClipReferenceViewportKey, ViewId> _sourceViewByPlacedKey = new();

    /// <summary>
    /// Set once by Retire and never cleared; after that every public call does nothing.
    /// </summary>
    private bool _retired;

    // An immutable snapshot of the devices that currently have an accepted viewport — see
    // SnapshotLiveViewPorts. Rebuilt (and published) under _syncRoot exactly when the key set changes.
    private IReadOnlyCollection<nuint> _liveViewPortsSnapshot = [];

    public CadViewportUpdatePropagator(
        ViewId target,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<IViewClipReferenceStructureData> structureCache,
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(structureCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);

        Target = target;
        _documentContainer = documentContainer;
        _structureCache = structureCache;
        _dwgViewDataCache = dwgViewDataCache;
    }

    /// <summary>The target design view this propagator reconciles its placements in.</summary>
    public ViewId Target { get; }

    /// <summary>
    /// Records <paramref name="viewport"/> as the device's latest accepted value and reports whether it
    /// differs from the previously accepted one, so the caller may suppress no-op work entirely.
    /// </summary>
    public bool TryAcceptChangedViewport(CadViewport viewport)
    {
        // The lock is taken without message pumping so that no reentrant call can run while it is
        // held.
        using var _ = NonPumpingScope.Enter();
        lock (_syncRoot)
        {
            if (_retired)
            {
                return false;
            }

            // A known device changes only its value, so the snapshot is rebuilt only when a new
            // device is added.
            if (_latestViewportByViewPort.TryGetValue(viewport.CadViewportId, out CadViewport previousViewport))
            {
                // An equal viewport reports false so the caller can skip propagation.
                if (previousViewport.Equals(viewport))
                {
                    return false;
                }

                _latestViewportByViewPort[viewport.CadViewportId] = viewport;
                return true;
            }

            _latestViewportByViewPort[viewport.CadViewportId] = viewport;
            UpdateLiveViewPortsSnapshot();
            return true;
        }
    }

    /// <summary>
    /// Resolves the device's last accepted viewport through its placements at every depth, applies each
    /// resolved viewport to its source scene, and retracts the placements the device no longer produces.
    /// </summary>
    /// <remarks>
    /// Nothing happens for a device without an accepted viewport (see <see cref="TryAcceptChangedViewport"/>).
    /// </remarks>
    public void ApplyLastAcceptedToSourceViewports(nuint viewPortId)
    {
        // Copied under the lock so the traversal below can run without holding it.
        CadViewport viewport;

        lock (_syncRoot)
        {
            if (_retired || !_latestViewportByViewPort.TryGetValue(viewPortId, out viewport))
            {
                return;
            }
        }

        // The traversal reads the data caches and may be slow, which is why it runs outside the
        // lock.
        ConstantList<ClipReferenceViewportPlacement> placements = ClipReferenceTraversal
            .CollectReferencesIncludingNested(Target, viewport, _structureCache, _dwgViewDataCache);

        lock (_syncRoot)
        {
            // The device may have been forgotten or recorded anew while the traversal ran unlocked.
            if (_retired || !_latestViewportByViewPort.TryGetValue(viewPortId, out CadViewport current)
                || !current.Equals(viewport))
            {
                return;
            }

            // Stale results are discarded above, so only the newest viewport for the device is
            // ever applied.
            ApplyDiff(viewport, placements);
        }
    }

    /// <summary>
    /// Reports an immutable snapshot of every device this propagator currently tracks — whether or not
    /// anything places a clip under it. The snapshot is maintained at the key-set mutation points
    /// (see <see cref="UpdateLiveViewPortsSnapshot"/>).
    /// </summary>
    public IReadOnlyCollection<nuint> SnapshotLiveViewPorts()
    {
        // Lock-free read; callers get an immutable copy that never changes after it is published.
        return Volatile.Read(ref _liveViewPortsSnapshot);
    }

    /// <summary>
    /// Forgets every device that is not in <paramref name="actualViewPortIds"/> and retracts every placed
    /// controller whose target device is not in it.
    /// </summary>
    public void Prune(IReadOnlySet<nuint> actualViewPortIds)
    {
        Guard.ThrowIf.Argument.IsNull(actualViewPortIds);

        using var _ = NonPumpingScope.Enter();
        lock (_syncRoot)
        {
            // Devices are forgotten before their placements are retracted; both run under one
            // lock, so no applied state is left for a device that has gone.
            ForgetViewPortsWhere(viewPortId => !actualViewPortIds.Contains(viewPortId));
            RetractWhere(key => !actualViewPortIds.Contains(key.TargetCadViewportId));
        }
    }

    /// <summary>
    /// Marks the propagator retired, releases every viewport registry and retracts every managed
    /// detail controller from its source.
    /// </summary>
    public void Retire()
    {
        using var _ = NonPumpingScope.Enter();
        lock (_syncRoot)
        {
            // Set first so that calls racing on other threads bail out once they take the lock.
            _retired = true;
            ForgetViewPortsWhere(static _ => true);
            RetractWhere(static _ => true);
        }
    }

    private void ApplyDiff(CadViewport viewport, ConstantList<ClipReferenceViewportPlacement> placements)
    {
        // The keys of the placements applied below, so that only placements this device no longer
        // produces are retracted.
        var placedKeys = new HashSet<ClipReferenceViewportKey>();

        foreach (ClipReferenceViewportPlacement placement in placements)
        {
            // A source document that is not open is skipped, so its key is not in placedKeys and
            // its earlier controller is retracted below.
            if (!_documentContainer.TryGetDocument(placement.SourceViewId, out var source))
            {
                continue;
            }

            IConcurrentGraphicDetailsController detailsController = source.SceneGraphicsController
                .ProvideClipReferenceDetailsController(placement.Viewport.Key);
            TransformationMatrixStruct sourceProjection = GetSourceProjectionTransformationMatrix(placement.SourceViewId);
            // Each source receives the shared geometry re-projected through its own projection
            // matrix.
            detailsController.Update(placement.Viewport.Geometry.ForContent(in sourceProjection));

            placedKeys.Add(placement.Viewport.Key);
            // Recording the source lets a later retract find the right document even after
            // placements change.
            _sourceViewByPlacedKey[placement.Viewport.Key] = placement.SourceViewId;
        }

        // Only keys aimed at this device are compared, so placements of other devices are left
        // alone.
        PruneStalePlacements(viewport.CadViewportId, placedKeys);
    }

    private TransformationMatrixStruct GetSourceProjectionTransformationMatrix(ViewId sourceViewId)
    {
        ISpaceDwgViewData? source = _dwgViewDataCache.TryGetCachedData(
            sourceViewId.AsUntyped(),
            out ISpaceDwgViewData? data)
            ? data
            : null;

        return source.GetProjectionTransformationMatrix();
    }

    private void PruneStalePlacements(nuint targetViewPortId, HashSet<ClipReferenceViewportKey> placedKeys)
    {
        // Keys are collected first because RetractKey removes from the dictionary being iterated.
        List<ClipReferenceViewportKey> stale = [];
        foreach (ClipReferenceViewportKey key in _sourceViewByPlacedKey.Keys)
        {
            if (key.TargetCadViewportId == targetViewPortId && !placedKeys.Contains(key))
            {
                stale.Add(key);
            }
        }

        foreach (ClipReferenceViewportKey key in stale)
        {
            RetractKey(key);
        }
    }

    private void RetractWhere(Func<ClipReferenceViewportKey, bool> predicate)
    {
        List<ClipReferenceViewportKey> matching = [];
        foreach (ClipReferenceViewportKey key in _sourceViewByPlacedKey.Keys)
        {
            if (predicate(key))
            {
                matching.Add(key);
            }
        }

        foreach (ClipReferenceViewportKey key in matching)
        {
            RetractKey(key);
        }
    }

    private void RetractKey(ClipReferenceViewportKey key)
    {
        // The index entry is removed even when the source document is no longer open; only the
        // controller removal needs the document.
        if (_sourceViewByPlacedKey.Remove(key, out ViewId sourceViewId)
            && _documentContainer.TryGetDocument(sourceViewId, out var source))
        {
            source.SceneGraphicsController.RemoveClipReferenceDetailsController(key);
        }
    }

    private void ForgetViewPortsWhere(Func<nuint, bool> predicate)
    {
        List<nuint> matchedViewPortIds = [];

        foreach (nuint viewPortId in _latestViewportByViewPort.Keys)
        {
            if (predicate(viewPortId))
            {
                matchedViewPortIds.Add(viewPortId);
            }
        }

        // Skips rebuilding the snapshot when nothing was removed.
        if (matchedViewPortIds.Count == 0)
        {
            return;
        }

        foreach (nuint viewPortId in matchedViewPortIds)
        {
            _latestViewportByViewPort.Remove(viewPortId);
        }

        UpdateLiveViewPortsSnapshot();
    }

    /// <summary>
    /// Republishes the live-viewport snapshot as an immutable copy of the current key set.
    /// Called once per key-set mutation (an addition in
    /// <see cref="TryAcceptChangedViewport"/>, a removal in <see cref="ForgetViewPortsWhere"/>).
    /// </summary>
    private void UpdateLiveViewPortsSnapshot()
    {
        // A new list is published instead of a live view of the keys, so readers never see later
        // mutations.
        Volatile.Write(ref _liveViewPortsSnapshot, new List<nuint>(_latestViewportByViewPort.Keys));
    }
}
