/*
 * Keeps one drawing database in step with the repository objects shown in one view. The
 * constructor builds a per-view entity factory and associativity service, plus a scene update
 * controller owned by a nested lifetime. That controller reads the instance-to-object map through
 * the ProvideInstanceIds and TryConvertId callbacks. FullRefresh resolves the database and locks
 * its document when one is open. It then cleans unknown objects once, diffs the incoming objects
 * against the map, adds missing views, removes stale ones, resets scene graphics and schedules
 * redraws and removals. The disposed flag is rechecked between these steps, and disposal ends the
 * controller lifetime and clears entity representations.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;

namespace Eldeza.CadViewDocuments;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewDocument : Disposable, IDwgViewDocument
{
    /// <summary>
    /// Created per view in the constructor. It clears unknown objects, adds drawing entities for
    /// new representations and removes entities for stale ones.
    /// </summary>
    private readonly IViewEntityFactory _entityFactory;

    private readonly IConcurrentRepresentationFactory _representationFactory;

    private readonly IResettableSceneGraphicsController _sceneGraphicsController;
    private readonly IConcurrentSceneUpdateController    _sceneUpdateController;

    /// <summary>
    /// Maps repository instance ids to drawing objects. It is shared with the associativity
    /// service, read live by the scene update controller through callbacks, and changed only by
    /// AddAbsentObjects and RemoveOddObjects.
    /// </summary>
    private readonly IConcurrentDwgViewDocumentObjectIdMap _dwgViewDocumentObjectIdMap;

    /// <summary>
    /// Read once from the provider at construction and reused for every representation built in
    /// AddAbsentObjects.
    /// </summary>
    private readonly RepresentationCreationContext _representationCreationContext;

    private readonly IAssociativityCadObjectService         _associativityCadObjectService;
    private readonly ICurrentLockedDocumentSwitcher         _currentLockedDocumentSwitcher;

    private readonly ViewId              _viewId;
    private readonly CadDatabaseId       _dwgDatabaseId;
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// False until the first RunFullRefresh, so Clean runs once per document instance. The flag is
    /// set only after Clean returns, so if Clean throws, the next refresh retries it.
    /// </summary>
    private          bool                _isOpenSynchronizeDone;
    /// <summary>
    /// Set at the start of FreeManagedResources and checked by FullRefresh, between the steps of
    /// RunFullRefresh, and by TryConvertId.
    /// </summary>
    private          bool                _disposed;

    /// <summary>
    /// Created from the injected lifetime solely to own the scene update controller, and disposed
    /// in FreeManagedResources.
    /// </summary>
    private readonly INestedLifetime _sceneUpdateControllerLifetime;

    public DwgViewDocument(
        ILifetime                                                                  lifetime,
        CadDatabaseId                                                              databaseId,
        ViewId                                                                     viewId,
        IConcurrentRepresentationFactory                                           representationFactory,
        IResettableSceneGraphicsController                                         sceneGraphicsController,
        IConcurrentDwgViewDocumentObjectIdMap                                      dwgViewDocumentObjectIdMap,
        IFactory<IConcurrentReadOnlyDwgViewDocumentObjectIdMap,
            ViewId,
            IAssociativityCadObjectService> associativityCadObjectServiceFactory,
        IFactory<ViewId, IResettableSceneGraphicsController,
            Func<IReadOnlyCollection<InstanceId>>, EntityUpdateOptions,
            IConcurrentSceneUpdateController> sceneUpdateControllerFactory,
        IFactory<ViewId, IViewEntityFactory>                  entityFactoryCreator,
        IConcurrentRepresentationCreationContextProvider      representationCreationContextProvider,
        ICurrentLockedDocumentSwitcher                        currentLockedDocumentSwitcher, 
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(representationCreationContextProvider);
        Guard.ThrowIf.Argument.IsNull(entityFactoryCreator);
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentObjectIdMap);
        Guard.ThrowIf.Argument.IsNull(associativityCadObjectServiceFactory);
        Guard.ThrowIf.Argument.IsNull(sceneUpdateControllerFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(sceneGraphicsController);
        Guard.ThrowIf.Argument.IsNull(representationFactory);
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Guard.ThrowIf.Argument.IsNull(currentLockedDocumentSwitcher);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _dwgDatabaseId = databaseId;
        _viewId = viewId;
        _eventPublisher = eventPublisher;

        // The entity factory and associativity service are created with the injected lifetime;
        // only the scene update controller gets the nested one.
        _entityFactory  = entityFactoryCreator.Create(lifetime, viewId);
        _representationFactory = representationFactory;
        _sceneGraphicsController = sceneGraphicsController;
        _dwgViewDocumentObjectIdMap = dwgViewDocumentObjectIdMap;

        _representationCreationContext = representationCreationContextProvider.Context;

        _currentLockedDocumentSwitcher        = currentLockedDocumentSwitcher;

        _associativityCadObjectService = associativityCadObjectServiceFactory.Create(lifetime, dwgViewDocumentObjectIdMap, viewId);

        _sceneUpdateControllerLifetime     = lifetime.CreateLifetime();
        // The controller gets ProvideInstanceIds and TryConvertId as delegates, so every lookup
        // sees the map's current state. TryConvertId is passed through a target-typed new of
        // EntityUpdateOptions.
        _sceneUpdateController = sceneUpdateControllerFactory.Create(_sceneUpdateControllerLifetime, viewId, sceneGraphicsController, ProvideInstanceIds, new (TryConvertId));
    }

    #region IDwgViewDocument implementation

    /// <summary>
    /// Each property calls ThrowIfDisposed before returning its field.
    /// </summary>
    public CadDatabaseId DwgDatabaseId
    {
        get
        {
            ThrowIfDisposed();
            return _dwgDatabaseId;
        }
    }

    public ViewId ViewId
    {
        get
        {
            ThrowIfDisposed();
            return _viewId;
        }
    }

    public ISceneGraphicsController SceneGraphicsController
    {
        get
        {
            ThrowIfDisposed();
            return _sceneGraphicsController;
        }
    }

    public IConcurrentSceneUpdateController SceneUpdateController
    {
        get
        {
            ThrowIfDisposed();
            return _sceneUpdateController;
        }
    }

    public IAssociativityCadObjectService AssociativityCadObjectService
    {
        get
        {
            ThrowIfDisposed();
            return _associativityCadObjectService;
        }
    }

    public IConcurrentDwgViewDocumentObjectIdMap DwgViewDocumentObjectIdMap
    {
        get
        {
            ThrowIfDisposed();
            return _dwgViewDocumentObjectIdMap;
        }
    }

    public void UpdateEntities()
    {
        ThrowIfDisposed();
        // Only schedules work on the controller. The set of ids is whatever the map holds at the
        // moment of the call.
        _sceneUpdateController.ScheduleUpdateDataAndRedrawInstances(_dwgViewDocumentObjectIdMap.InstanceIds);
    }

    #endregion

    public void FullRefresh(CadEnvironment cadEnvironment, FullRefreshDrawingData fullRefreshDrawingData)
    {
        // An uninitialized environment throws even after disposal, because this guard runs before
        // the disposed check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        if (_disposed)
        {
            return;
        }

        // A database that cannot be provided ends the refresh silently with no changes.
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(_dwgDatabaseId, out var database))
        {
            return;
        }

        // With no open document for the database, the refresh runs without a lock and without
        // FlushGraphics.
        if (cadEnvironment.DocManager.Document(database) is not { } document)
        {
            RunFullRefresh(cadEnvironment, database, fullRefreshDrawingData);
            return;
        }

        // The using declaration keeps the document current and locked until the method returns, so
        // RunFullRefresh and FlushGraphics both run under the lock.
        using var currentDocumentCookie = _currentLockedDocumentSwitcher.WorkWithAndLock(cadEnvironment.CurrentDocumentSwitcher, document: document);

        RunFullRefresh(cadEnvironment, database, fullRefreshDrawingData);

        document
            .FlushGraphics();
    }

    /// <summary>
    /// Важно: весь метод должен исполняться в потоке, в котором в данный момент заблокирован документ.
    /// </summary>
    private void RunFullRefresh(CadEnvironment cadEnvironment, in CadDatabaseCookie database, FullRefreshDrawingData? fullRefreshDrawingData)
    {
        // Если документ открывается, то
        if (!_isOpenSynchronizeDone)
        {
            // Runs before the null check on the data, so the first refresh cleans unknown objects
            // even when no drawing data is given.
            Clean(cadEnvironment, database, fullRefreshDrawingData);
            _isOpenSynchronizeDone = true;
        }

        if (fullRefreshDrawingData is null)
        {
            return;
        }

        // Two diffs are computed from the same snapshot. With data keys {A,B} and map {B,C}, A
        // needs a view and C is stale.
        var instanceIdsAbsentInViews = GetInstanceIdsAbsentInCollection(fullRefreshDrawingData.ObjectsForRepresentation.Keys, _dwgViewDocumentObjectIdMap);
        var viewsWithoutObject = GetInstanceIdsAbsentInCollection(_dwgViewDocumentObjectIdMap.InstanceIds, fullRefreshDrawingData.ObjectsForRepresentation);

        #region Выход для критических случаев

        // Rechecked here because disposal during a preceding step must stop the refresh before the
        // scene is touched.
        if (_disposed)
        {
            return;
        }

        #endregion

        AddAbsentObjects(cadEnvironment, database, instanceIdsAbsentInViews, fullRefreshDrawingData);

        #region Выход для критических случаев

        if (_disposed)
        {
            return;
        }

        #endregion

        RemoveOddObjects(cadEnvironment, database, viewsWithoutObject);

        #region Выход для критических случаев

        if (_disposed)
        {
            return;
        }

        #endregion

        // The reset comes before scheduling. Redraw is scheduled for every absent id, even ones
        // whose representation or entity was not created.
        _sceneGraphicsController
            .Reset();
        _sceneUpdateController
            .ScheduleUpdateDataAndRedrawInstances(instanceIdsAbsentInViews);
        _sceneUpdateController
            .ScheduleRemoveInstances(viewsWithoutObject);
    }

    private void Clean(CadEnvironment cadEnvironment, in CadDatabaseCookie database, FullRefreshDrawingData? fullRefreshDrawingData)
    {
        // The data may be null here, on the first refresh only.
        _entityFactory
            .ClearUnknownObjects(cadEnvironment.OpenCadObjectService,database,_dwgViewDocumentObjectIdMap,fullRefreshDrawingData);
    }

    private void AddAbsentObjects(
        CadEnvironment cadEnvironment,
        in CadDatabaseCookie database, ReadOnlyList<InstanceId> instancesWithoutView,
        FullRefreshDrawingData fullRefreshDrawingData)
    {
        // Without cache-entry view data whose data can be read, nothing is added. The caller still
        // schedules redraws for these ids.
        if (fullRefreshDrawingData.DrawingViewData is not IDataCacheEntry<ISpaceDwgViewData> drawingViewDataWithEntry
            || !drawingViewDataWithEntry.TryGetData(out var drawingViewData))
        {
            return;
        }

        if (instancesWithoutView.IsEmpty)
        {
            return;
        }

        #region Создание репрезентаций объектов и сцены

        var newObjectRepresentations = new List<IViewRepresentation>(instancesWithoutView.Count);

        foreach (var instanceId in instancesWithoutView)
        {
            // The indexer cannot miss, because these ids were taken from this dictionary's keys.
            var objectDataEntry = fullRefreshDrawingData.ObjectsForRepresentation[instanceId];

            // An object whose representation cannot be created is skipped, and no entity or map
            // entry is made for it.
            if (!_representationFactory.TryCreateViewRepresentation(drawingViewDataWithEntry, objectDataEntry, _representationCreationContext, out var viewRepresentation))
            {
                continue;
            }

            newObjectRepresentations.Add(viewRepresentation);
        }

        #endregion

        // Goes through the public properties, which call ThrowIfDisposed, rather than through the
        // fields.
        var viewEntityInfos = _entityFactory
            .AddObjectViews(cadEnvironment, database, newObjectRepresentations, drawingViewData, SceneGraphicsController, AssociativityCadObjectService);

        // Заполнение карты идентификаторов: добавление результирующих объектов
        foreach (var (viewEntityInfo, runtimeId) in viewEntityInfos)
        {
            // TryAdd leaves an existing entry for the same id untouched.
            _dwgViewDocumentObjectIdMap
                .TryAdd(runtimeId, viewEntityInfo);
        }
    }

    private void RemoveOddObjects(
        CadEnvironment cadEnvironment,
        in CadDatabaseCookie database, ReadOnlyList<InstanceId> deadViewInstanceIds)
    {
        // The update event is published only when at least one view is removed.
        if (deadViewInstanceIds.IsEmpty)
        {
            return;
        }

        #region Расчет данных для удаления

        var removeViews = new List<RemoveViewInfo>(deadViewInstanceIds.Count);
        foreach (var instanceId in deadViewInstanceIds)
        {
            // The ids came from the map's own InstanceIds in this refresh, so the indexer lookup
            // is expected to succeed.
            var runtimeId         = _dwgViewDocumentObjectIdMap[instanceId];
            var repositoryBhObjId = new RemoveViewInfo(instanceId, runtimeId);

            removeViews.Add(repositoryBhObjId);

            // Удаление объекта из отображаемой карты
            _dwgViewDocumentObjectIdMap.Remove(repositoryBhObjId.ViewObjectId);

            _sceneGraphicsController.SceneObjectsController.RemoveObject(repositoryBhObjId.RepositoryObjectId);
        }

        #endregion

        _entityFactory
            .RemoveObjectViews(cadEnvironment.OpenCadObjectService, database, removeViews);

        PublishSourceSceneUpdated();
    }

    private void PublishSourceSceneUpdated()
    {
        // Published with typeof(object) as the sender type.
        _eventPublisher.
            Publish(typeof(object), new SourceSceneUpdatedEventArgs(_viewId));
    }
        
    private bool TryConvertId(InstanceId instanceId, out ObjectId objectId)
    {
        // After disposal, the controller's conversions fail with a default id instead of reading
        // the map.
        if (_disposed)
        {
            objectId = default;
            return false;
        }

        return _dwgViewDocumentObjectIdMap.TryGetObjectId(instanceId, out objectId);
    }

    private IReadOnlyCollection<InstanceId> ProvideInstanceIds()
    {
        // The spread copies the ids into a new collection, so the controller's snapshot does not
        // change with later map edits.
        return [.. _dwgViewDocumentObjectIdMap.InstanceIds];
    }


    /// <summary>
    /// Keeps the input order and collects each id that is not a key of the dictionary.
    /// </summary>
    private static ConstantList<InstanceId> GetInstanceIdsAbsentInCollection<T>(
        IEnumerable<InstanceId> instanceIds,
        ConstantDictionary<InstanceId, T> collection)
    {
        var absentInstanceIds = ConstantList.CreateBuilder<InstanceId>();

        foreach (var instanceId in instanceIds)
        {
            if (!collection.ContainsKey(instanceId))
            {
                absentInstanceIds
                    .Add(instanceId);
            }
        }

        return absentInstanceIds.MoveToConstant();
    }

    /// <summary>
    /// Same diff as the dictionary overload, but checks membership with ContainsInstanceId on the
    /// map.
    /// </summary>
    private static ConstantList<InstanceId> GetInstanceIdsAbsentInCollection(
        IEnumerable<InstanceId> instanceIds,
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap collection)
    {
        var absentInstanceIds = ConstantList.CreateBuilder<InstanceId>();

        foreach (var instanceId in instanceIds)
        {
            if (!collection.ContainsInstanceId(instanceId))
            {
                absentInstanceIds
                    .Add(instanceId);
            }
        }

        return absentInstanceIds.MoveToConstant();
    }

    #region Disposable implementation

    protected override void FreeManagedResources()
    {
        // The flag is set first, so TryConvertId and the checks in RunFullRefresh bail out before
        // the controller lifetime is disposed.
        _disposed = true;

        _sceneUpdateControllerLifetime.Dispose();
        _entityFactory
            .ClearEntityRepresentations(DwgDatabaseId);
    }
    #endregion
}
