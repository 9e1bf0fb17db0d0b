/*
 * Creates, revives and removes the drawing entities that show repository objects in one drawing
 * view, and keeps the view data synchronizer informed of which objects the view holds.
 * AddObjectViews creates the special layers and gets one model-space entity per representation
 * from CreateEntities. It then sets each entity up with a mediator and registers the object for
 * this view. RemoveObjectViews and ClearUnknownObjects erase entities. Erased entities that carry
 * a persistent instance id are remembered in _erasedEntities, so a later CreateEntities for the
 * same instance un-erases and reuses the old entity instead of appending a new one. Each editing
 * pass runs with undo recording turned off.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.LongOperationProgress;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Фабрика объектов вида САПР.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ViewEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// Maps a persistent instance id to the ObjectId of its erased view entity.
        /// RemoveObjectViews and ClearUnknownObjects fill it and CreateEntities drains it, so an
        /// entry lives only until its instance is shown again. TryAdd keeps the first recorded id
        /// if the same instance is erased twice.
        /// </summary>
        private readonly Dictionary<InstanceId, ObjectId> _erasedEntities = new();

        private readonly IConcurrentDwgViewDataSynchronizer _viewDataSynchronizer;
        private readonly ICurrentLockedDocumentSwitcher _currentLockedDocumentSwitcher;
        private readonly IConcurrentEldezaLayersCreator _eldezaLayersCreator;
        private readonly ILifetime _lifetime;
        private readonly IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator> _mediatorFactory;
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        private readonly IConcurrentDeferredVisibilityProgressTracker _progressTracker;
        private readonly IConcurrentProductInstanceExplorerProvider _explorerProvider;
        /// <summary>
        /// The view whose object list is updated in the synchronizer on each add and remove.
        /// </summary>
        private readonly ViewId _viewId;

        /// <summary>
        /// Создаёт экземпляр <see cref="ViewEntityFactory"/>.
        /// </summary>
        /// <param name="viewDataSynchronizer">Синхронизатор данных видовых экранов.</param>
        /// <param name="currentLockedDocumentSwitcher">Переключатель текущего чертежа.</param>
        /// <param name="eldezaLayersCreator">Создатель слоёв специального назначения.</param>
        /// <param name="lifetime">Время жизни обеспечивающих функциональностей.</param>
        /// <param name="mediatorFactory">Фабрика посредников представления.</param>
        /// <param name="contextExecutor">Исполнитель операций в рамках модели САПР.</param>
        /// <param name="progressTracker">Отслеживатель прогресса.</param>
        /// <param name="explorerProvider">Провайдер <see cref="IProductInstanceExplorer"/></param>
        /// <param name="viewId">Id вида чертежа.</param>
        /// <exception cref="ArgumentNullException">Один из параметров равен <see langword="null"/>.</exception>
        public ViewEntityFactory(IConcurrentDwgViewDataSynchronizer viewDataSynchronizer,
            ICurrentLockedDocumentSwitcher currentLockedDocumentSwitcher, IConcurrentEldezaLayersCreator eldezaLayersCreator,
            ILifetime lifetime,
            IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator> mediatorFactory,
            IConcurrentCadContextExecutor contextExecutor, IConcurrentDeferredVisibilityProgressTracker progressTracker,
            IConcurrentProductInstanceExplorerProvider explorerProvider, ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsNull(viewDataSynchronizer, nameof(viewDataSynchronizer));
            Guard.ThrowIf.Argument.IsNull(currentLockedDocumentSwitcher, nameof(currentLockedDocumentSwitcher));
            Guard.ThrowIf.Argument.IsNull(eldezaLayersCreator, nameof(eldezaLayersCreator));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(mediatorFactory, nameof(mediatorFactory));
            Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            Guard.ThrowIf.Argument.IsNull(progressTracker, nameof(progressTracker));
            Guard.ThrowIf.Argument.IsNull(explorerProvider, nameof(explorerProvider));

            _viewDataSynchronizer = viewDataSynchronizer;
            _currentLockedDocumentSwitcher = currentLockedDocumentSwitcher;
            _lifetime = lifetime;
            _mediatorFactory = mediatorFactory;
            _contextExecutor = contextExecutor;
            _progressTracker = progressTracker;
            _explorerProvider = explorerProvider;
            _eldezaLayersCreator = eldezaLayersCreator;
            _viewId = viewId;
        }

        /// <inheritdoc cref="IViewEntityFactory.AddObjectViews" />
        public ConstantList<ViewEntityInfo> AddObjectViews(CadEnvironment cadEnvironment, CadDatabaseCookie database,
            ReadOnlyList<IViewRepresentation> representations,
            ISpaceDwgViewData spaceDwgViewData,
            ISceneGraphicsController sceneGraphicsController, IAssociativityCadObjectService objectService)
        {
            Guard.ThrowIf.Argument.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsStructNotInitialized(representations.IsValid, nameof(representations));
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(objectService, nameof(objectService));
            Guard.ThrowIf.Argument.IsNull(sceneGraphicsController, nameof(sceneGraphicsController));

            var openCadObjectService = cadEnvironment.OpenCadObjectService;
            // Undo recording stays off until the method returns, so creating and setting up the
            // entities leaves no undo steps.
            using var undo = database.DisableUndoRecording();

            // Layers are created before any entity is set up; the view data decides whether
            // projection layers are needed.
            _eldezaLayersCreator.CreateAllLayers(openCadObjectService, database, spaceDwgViewData.ShowProjection);
            var representationObjPairs = CreateEntities(openCadObjectService, representations, database);
            var entityMapBuilder = ConstantList.CreateBuilder<ViewEntityInfo>(representationObjPairs.Count);
            // The tracker is given the item count up front, and each pair reports exactly one
            // processed item, whether or not it opens.
            using var progress = _progressTracker.BeginIfHeavy(representationObjPairs.Count);

            foreach (var (representation, objectId) in representationObjPairs)
            {
                // A pair whose entity cannot be opened as SpaceRigidViewEntity is skipped, so the
                // returned list can be shorter than representations. It still counts toward
                // progress, with no product name.
                if (!openCadObjectService.TryOpen(objectId, OpenMode.ForWrite, out SpaceRigidViewEntity? viewEntity))
                {
                    progress.OnItemProcessed(null);
                    continue;
                }
                using (viewEntity.ToCookie())
                {
                    // The result maps each representation to its entity ObjectId, whether that
                    // entity was reused or newly appended.
                    var viewEntityInfo = new ViewEntityInfo(representation, objectId);
                    entityMapBuilder.Add(viewEntityInfo);

                    SetUpEntity(representation, viewEntity, sceneGraphicsController, objectService);
                    // Registers the object for this view in the synchronizer; RemoveObjectViews
                    // undoes this with RemoveViewForObject.
                    _viewDataSynchronizer.AddViewForObject(representation.Id.AsUntyped(), _viewId);
                    viewEntity.InvalidateCadParts(cadEnvironment);
                    // Progress shows the product name when one resolves, otherwise null.
                    progress.OnItemProcessed(TryResolveProductName(representation.Id));
                }
            }
            return entityMapBuilder.MoveToConstant();
        }

        /// <summary>
        /// Returns one (representation, ObjectId) pair per representation, in input order. A
        /// remembered erased entity is reused where one exists; otherwise a new
        /// SpaceRigidViewEntity is appended to model space. The ObjectIds are handed back unopened,
        /// and AddObjectViews reopens each one for write.
        /// </summary>
        private ReadOnlyList<(IViewRepresentation representation, ObjectId objectId)> CreateEntities(
            OpenCadObjectService openService, ReadOnlyList<IViewRepresentation> representations,
            CadDatabaseCookie database)
        {
            var resultList =
                new List<(IViewRepresentation representation, ObjectId objectId)>(representations.Count);
            using var blockTableCookie = openService.OpenBlockTableOrThrow(database);
            // Model space is opened for write because new entities are appended to it.
            using var blockTableRecordCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object, OpenMode.ForWrite);
            var modelSpace = blockTableRecordCookie.Object;

            foreach (var representation in representations)
            {
                // Remove takes the entry out even if the open that follows fails, so a stale id is
                // tried only once and the representation falls through to a new entity.
                if (_erasedEntities.Remove(representation.Id.AsUntyped(), out var entityId) &&
                    openService.TryOpen(entityId, OpenMode.ForWrite, true, out SpaceRigidViewEntity? erasedEntity))
                {
                    using var viewEntityCookie = erasedEntity.ToCookie();
                    // The entity was erased by RemoveObjectViews or ClearUnknownObjects;
                    // Erase(false) brings it back so it keeps its old ObjectId.
                    erasedEntity.Erase(false);
                    erasedEntity.SetLayer(ObjectId.Null, true, false);
                    resultList.Add((representation, entityId));
                    continue;
                }
                // The new entity is appended to model space and its cookie is disposed at the end
                // of the iteration; only its ObjectId is kept.
                using var appended = CadPrimitivesFactory.CreateEntity(modelSpace.NewEntry<SpaceRigidViewEntity>()).Append().ToCookie();
                resultList.Add((representation, appended.Object.ObjectId));
            }

            return resultList;
        }

        /// <inheritdoc cref="IViewEntityFactory.RemoveObjectViews" />
        public void RemoveObjectViews(OpenCadObjectService openService,
            CadDatabaseCookie database, IEnumerable<RemoveViewInfo> viewInfosToDelete)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(viewInfosToDelete, nameof(viewInfosToDelete));
            using var undo = database.DisableUndoRecording();
            foreach (var removeViewInfo in viewInfosToDelete)
            {
                // Ids that cannot be opened as SpaceRigidViewEntity are skipped, and for them the
                // synchronizer is not told to remove the view.
                if (openService.TryOpen(removeViewInfo.ViewObjectId, OpenMode.ForWrite, out SpaceRigidViewEntity? viewEntity))
                {
                    using (viewEntity.ToCookie())
                    {
                        // MapRealObject(false) reverses the MapRealObject(true) done in
                        // SetUpEntity, before the entity is erased.
                        viewEntity.MapRealObject(false);
                        viewEntity.Erase(true);
                        var instanceId = viewEntity.PersistInstanceId;
                        // Only entities with a persistent instance id are remembered for reuse;
                        // TryAdd leaves an earlier mapping for the same instance in place.
                        if (!instanceId.IsEmpty())
                        {
                            _erasedEntities.TryAdd(instanceId, removeViewInfo.ViewObjectId);
                        }
                        // The synchronizer is updated with the repository object id from the
                        // remove info, not with an id read from the entity.
                        _viewDataSynchronizer.RemoveViewForObject(removeViewInfo.RepositoryObjectId, _viewId);
                    }
                }
            }
        }

        /// <inheritdoc cref="IViewEntityFactory.ClearUnknownObjects" />
        public void ClearUnknownObjects(OpenCadObjectService openService,
            CadDatabaseCookie database, IConcurrentDwgViewDocumentObjectIdMap objectIdMap, FullRefreshDrawingData? fullRefreshDrawingData)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(objectIdMap, nameof(objectIdMap));
            using var undo = database.DisableUndoRecording();
            using var blockTableCookie = openService.OpenBlockTableOrThrow(database);
            using var blockTableRecordCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object);
            // Walks the entities in model space; entities that do not open as SpaceRigidViewEntity
            // are left alone.
            foreach (var entityId in blockTableRecordCookie.Object.NewIterator(onlyEntities: true))
            {
                if (openService.TryOpen(entityId, OpenMode.ForWrite, out SpaceRigidViewEntity? viewEntity))
                {
                    using (viewEntity.ToCookie())
                    {
                        var persistInstanceId = viewEntity.PersistInstanceId;
                        // An entity without a persistent instance id cannot be matched to an
                        // object, so it is erased and not remembered for reuse.
                        if (persistInstanceId.IsEmpty())
                        {
                            viewEntity.MapRealObject(false);
                            viewEntity.Erase(true);
                        }
                        else if (!EntityContainsInDrawingData(persistInstanceId, fullRefreshDrawingData, objectIdMap))
                        {
                            // An entity whose instance is missing from the refresh data or from
                            // the object id map is erased but remembered, so a later
                            // CreateEntities for that instance revives it.
                            _erasedEntities.TryAdd(persistInstanceId, entityId);
                            viewEntity.MapRealObject(false);
                            viewEntity.Erase(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when refresh data is given, lists the instance among the objects for
        /// representation, and the object id map also knows it. With null refresh data the result
        /// is always false, so every entity that has an instance id is erased.
        /// </summary>
        private static bool EntityContainsInDrawingData(InstanceId persistInstanceId, FullRefreshDrawingData? fullRefreshDrawingData,
            IConcurrentDwgViewDocumentObjectIdMap objectIdMap) =>
            fullRefreshDrawingData != null &&
            fullRefreshDrawingData.ObjectsForRepresentation.ContainsKey(persistInstanceId) &&
            objectIdMap.ContainsInstanceId(persistInstanceId);

        /// <inheritdoc cref="IViewEntityFactory.ClearEntityRepresentations" />
        public void ClearEntityRepresentations(CadDatabaseId databaseId)
        {
            // The work runs in the executor with CancellationToken.None, so no token can cancel it
            // once queued.
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            // The work is run through the CAD context executor.
            _contextExecutor.Execute(env =>
                ClearEntityRepresentations(databaseId, env.CadDatabaseProvider, env.OpenCadObjectService, env.DocManager, env.CurrentDocumentSwitcher), CancellationToken.None);
        }

        /// <summary>
        /// Yields a name only when the id converts to a product instance id whose explorer has an
        /// IProductOfProductInstance fragment; any other id gives null.
        /// </summary>
        private string? TryResolveProductName(ProductInstanceOrFamilyId id) =>
            id.TryGetProductInstanceId(out var prodInstId) &&
            _explorerProvider.ForInstance(prodInstId).TryGetFragment<IProductOfProductInstance>(out var prodFrg)
                ? prodFrg.ProductData.GetProductName()
                : null;

        private void SetUpEntity(IViewRepresentation representation, SpaceRigidViewEntity entity,
            ISceneGraphicsController sceneGraphicsController, IAssociativityCadObjectService associativityCadObjectService)
        {
            // The entity is mapped to its real object before the mediator is attached; the erase
            // paths call MapRealObject(false) first.
            entity.MapRealObject(true);
            // The mediator is bound to this factory's lifetime and links the representation with
            // the scene graphics controller.
            var mediator = _mediatorFactory.Create(_lifetime, representation, sceneGraphicsController);
            entity.SetUpEntity(mediator, associativityCadObjectService);
        }

        private void ClearEntityRepresentations(CadDatabaseId databaseId, CadDatabaseProvider databaseProvider,
            OpenCadObjectService openService, DocManager docManager,
            CurrentDocumentSwitcher documentSwitcher)
        {
            // Returns quietly when the database id cannot be resolved or no document is open on
            // it.
            if(!databaseProvider.TryProvide(databaseId, out var database)) { return; }
            var document = docManager.Document(database);
            if (document is null) { return; }
            // The document is made current and locked for the rest of the method; the lock is
            // released last, after the cookies below are disposed.
            using var onDocSwitch = _currentLockedDocumentSwitcher.WorkWithAndLock(documentSwitcher, document);
            using var undo = database.DisableUndoRecording();
            using var blockTableCookie = openService.OpenBlockTableOrThrow(database);
            // Model space is only read here; each entity is opened for write on its own.
            using var blockTableRecordCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object, OpenMode.ForRead);
            foreach (var entityId in blockTableRecordCookie.Object.NewIterator(onlyEntities: true))
            {
                if (openService.TryOpen(entityId, OpenMode.ForWrite, out SpaceRigidViewEntity? viewEntity))
                {
                    using (viewEntity.ToCookie())
                    {
                        // Entities are cleared in place, not erased, and _erasedEntities and the
                        // synchronizer are left unchanged.
                        viewEntity.ClearEntity(openService);
                    }
                }
            }
        }
    }
}
