/*
 * Tracks each observed layer table record's name and visibility, and reacts when a layer is
 * created, erased, unerased or modified. Any change to tracked state first rebuilds the view's
 * cached layers data and then invalidates the changed layer's representations. That order matters
 * because the invalidator takes the rebuilt data as input. Renames and removals also update
 * user-defined layer references. The `_layerStates` dictionary is the shared state: entries are
 * added when the reactor attaches or a layer appears, replaced on modification, and dropped on
 * erasure or detachment.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using ObservableLayersProvider = Eldeza.CadPlatform.Reactors.ObjectReactors.ObservableLayerTableRecordsProvider;

namespace Eldeza.CadLayers.Reactors;

[DbObjectReactor(typeof(IProjectLifetimeTag))]
internal sealed class UpdateEntitiesOnLayerModifiedReactor
    : DbObjectReactorBase<IDbLayerTableRecord>,
        IRegisterableDatabaseScopedDbObjectReactor<IDbLayerTableRecord, ObservableLayersProvider>,
        IRegisterableDbObjectReactor<IDbLayerTableRecord, ObservableLayersProvider>
{
    /// <summary>
    /// Snapshot compared on modification. Names compare case-insensitively, so renaming "Walls" to
    /// "WALLS" with unchanged visibility counts as equal and triggers nothing. The hash uses the
    /// same comparer to stay consistent with `Equals`.
    /// </summary>
    private readonly record struct LayerState(string Name, LayerVisibilityState Visibility)
    {
        public bool Equals(LayerState other)
            => string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && Visibility == other.Visibility;

        public override int GetHashCode()
            => HashCode.Combine(StringComparer.OrdinalIgnoreCase.GetHashCode(Name), Visibility);
    }

    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _dwgViewDocumentContainer;
    private readonly IConcurrentUserDefinedLayerReferencesUpdater _userDefinedLayerReferencesUpdater;
    private readonly IConcurrentLayersDataForDrawingCacheController _layersDataCacheController;
    private readonly IConcurrentChangedLayerRepresentationsInvalidator _changedLayerRepresentationsInvalidator;
    /// <summary>
    /// Last known state per layer id. A missing key means the layer is untracked, and `Modified`
    /// then does nothing for it.
    /// </summary>
    private readonly Dictionary<ObjectId, LayerState> _layerStates = [];

    public UpdateEntitiesOnLayerModifiedReactor(
        IConcurrentReadOnlyDwgViewDocumentContainer dwgViewDocumentContainer,
        IConcurrentUserDefinedLayerReferencesUpdater userDefinedLayerReferencesUpdater,
        IConcurrentLayersDataForDrawingCacheController layersDataCacheController,
        IConcurrentChangedLayerRepresentationsInvalidator changedLayerRepresentationsInvalidator)
    {
        Guard.ThrowIf.Argument.IsNull(changedLayerRepresentationsInvalidator);
        Guard.ThrowIf.Argument.IsNull(layersDataCacheController);
        Guard.ThrowIf.Argument.IsNull(userDefinedLayerReferencesUpdater);
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentContainer);

        _dwgViewDocumentContainer = dwgViewDocumentContainer;
        _userDefinedLayerReferencesUpdater = userDefinedLayerReferencesUpdater;
        _layersDataCacheController = layersDataCacheController;
        _changedLayerRepresentationsInvalidator = changedLayerRepresentationsInvalidator;
    }

    /// <summary>
    /// Seeds state for layers that already exist when the reactor attaches, without invalidating
    /// anything. `Dictionary.Add` throws if the id is already tracked.
    /// </summary>
    public override void ThisReactorWasAddedForExistingObject(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        Guard.ThrowIf.Argument.IsNull(dbLayer);

        if (dbLayer.IsErased())
        {
            return;
        }

        _layerStates.Add(dbLayer.ObjectId, GetLayerState(dbLayer));
    }

    /// <summary>
    /// Forgets the layer on detachment. Removing an id that is not tracked is a no-op.
    /// </summary>
    public override void ThisReactorWasRemovedForObject(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        Guard.ThrowIf.Argument.IsNull(dbLayer);

        _layerStates.Remove(dbLayer.ObjectId);
    }

    /// <summary>
    /// New layers go through `OnLayerAdded`, so the cache and representations are refreshed.
    /// Records that are already erased are skipped and stay untracked.
    /// </summary>
    public override void ThisReactorWasAddedForCreatedObject(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(dbLayer);

        if (dbLayer.IsErased())
        {
            return;
        }

        OnLayerAdded(cadEnvironment, dbLayer);
    }

    public override void Erased(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer, bool erased)
    {
        Guard.ThrowIf.Argument.IsNull(dbLayer);
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        // An `erased` value of false means the layer was unerased, and it is handled as if the
        // layer had been added back.
        if (erased)
        {
            OnLayerRemoved(cadEnvironment, dbLayer);
        }
        else
        {
            OnLayerAdded(cadEnvironment, dbLayer);
        }
    }

    public override void Modified(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(dbLayer);

        // Untracked layers, such as ones dropped from the map on erase, produce no work.
        if (!_layerStates.TryGetValue(dbLayer.ObjectId, out var oldState))
        {
            return;
        }

        var newState = GetLayerState(dbLayer);
        if (oldState.Equals(newState))
        {
            return;
        }
        // State is stored before invalidation. If `GetDocumentOrThrow` then throws, a repeat
        // notification with the same state is still ignored.
        _layerStates[dbLayer.ObjectId] = newState;

        InvalidateLayerDataCacheAndRepresentations(cadEnvironment, dbLayer, out var viewId);

        // A case-only rename does not count as a rename here. For example, "Walls" to "walls"
        // combined with hiding the layer refreshes the cache, but references are not updated.
        if (!oldState.Name.Equals(newState.Name, StringComparison.OrdinalIgnoreCase))
        {
            _userDefinedLayerReferencesUpdater.UpdateReferencesOnRenamedLayer(
                viewId,
                oldState.Name,
                newState.Name);
        }
    }

    private void OnLayerAdded(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        // `TryAdd` returns false when the id is already tracked, which avoids a second
        // invalidation for a layer that is already known.
        if (!_layerStates.TryAdd(dbLayer.ObjectId, GetLayerState(dbLayer)))
        {
            return;
        }
        InvalidateLayerDataCacheAndRepresentations(cadEnvironment, dbLayer, out _);
    }

    private void OnLayerRemoved(CadEnvironment cadEnvironment, IDbLayerTableRecord dbLayer)
    {
        // State is removed first, so later `Modified` notifications for the erased layer are
        // ignored.
        _layerStates.Remove(dbLayer.ObjectId);

        InvalidateLayerDataCacheAndRepresentations(cadEnvironment, dbLayer, out var viewId);

        var openService = cadEnvironment.OpenCadObjectService;
        // The database's layer names are passed to the updater along with the removed layer's name
        // and id.
        var availableLayers = dbLayer.GetDatabase().GetAvailableLayersNames(openService);

        _userDefinedLayerReferencesUpdater.UpdateReferencesOnRemovedLayer(
            viewId,
            dbLayer.Name,
            dbLayer.ObjectId,
            availableLayers);
    }

    /// <summary>
    /// Returns the document's view id to callers that need it for reference updates. It throws
    /// `InvalidOperationException` before touching any cache if no document is registered for the
    /// layer's database.
    /// </summary>
    private void InvalidateLayerDataCacheAndRepresentations(
        CadEnvironment cadEnvironment,
        IDbLayerTableRecord dbLayer,
        out ViewId viewId)
    {
        var openService = cadEnvironment.OpenCadObjectService;
        var databaseCookie = dbLayer.GetDatabase();

        // Resolving the document up front supplies both the view id for the cache and the
        // reference that the invalidator needs.
        var documentReference = GetDocumentOrThrow(databaseCookie.Id);
        viewId = documentReference.ViewId;

        // Apply changes to DwgLayersData cache
        var layersData = _layersDataCacheController.InvalidateLayersData(
            openService,
            databaseCookie,
            documentReference.ViewId);

        // Convert changes to entity changes
        _changedLayerRepresentationsInvalidator.InvalidateLayersAndScheduleAffectedInstancesUpdate(
            documentReference,
            layersData,
            dbLayer.ObjectId);
    }

    /// <summary>
    /// Looks up the view document registered for a database id and throws if none is found, with
    /// the id included in the message.
    /// </summary>
    private DwgViewDocumentReference GetDocumentOrThrow(CadDatabaseId databaseId)
    {
        if (!_dwgViewDocumentContainer.TryGetDocument(databaseId, out var documentReference))
        {
            throw new InvalidOperationException("Document not found for database: " + databaseId);
        }
        return documentReference;
    }

    /// <summary>
    /// Captures the two properties whose change triggers invalidation; other layer edits are
    /// ignored by `Modified`.
    /// </summary>
    private static LayerState GetLayerState(IDbLayerTableRecord dbLayer)
        => new(dbLayer.Name, dbLayer.GetVisibilityState());
}
