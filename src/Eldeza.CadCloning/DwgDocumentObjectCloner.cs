/*
 * Turns placeholder view entities into a single repository clone command, tags cloned entities
 * with the view they came from, and erases the placeholders afterwards. SendCopyObjectsCommand
 * reads each placeholder's representation and transform under the destination document lock,
 * records its object id in an instance list, and sends one CloneObjectsCommand once the resolver
 * accepts the sources. SetCloneMetaDataToDestination copies a source view id from real-object
 * sources onto non-real destinations, pair by pair. CleanupTemporaryEntities erases the ids
 * recorded by sending and clears the list, so it must run on the same instance after sending for
 * those placeholders to go.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Cloning;
using Eldeza.EventBroker;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Eldeza.CadCloning
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgDocumentObjectCloner : IDwgDocumentObjectCloner
    {
        /// <summary>
        /// Maps a CadDatabaseId to a view document reference carrying the DWG database id and the
        /// view id used by both public entry points.
        /// </summary>
        private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        /// <summary>
        /// Keyed by the untyped view id; supplies the DWG scale of the destination view.
        /// </summary>
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
        private readonly ICloneSourcesResolver _cloneSourcesResolver;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IConcurrentEventPublisher _eventPublisher;

        /// <summary>
        /// Filled while sending, emptied only by CleanupTemporaryEntities.
        /// </summary>
        private readonly List<ObjectId> _notRealObjectIds = new();

        public DwgDocumentObjectCloner(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, IConcurrentRepositoryCommandsClient commandsClient, IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache, ICloneSourcesResolver cloneSourcesResolver, IConcurrentExceptionLogger exceptionLogger, IConcurrentEventPublisher eventPublisher)
        {
            // All dependencies are checked before any field is assigned, so a null argument throws
            // before the object is usable.
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);
            Guard.ThrowIf.Argument.IsNull(documentContainer);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(cloneSourcesResolver);
            Guard.ThrowIf.Argument.IsNull(exceptionLogger);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);

            _documentContainer = documentContainer;
            _commandsClient = commandsClient;
            _dwgViewDataCache = dwgViewDataCache;
            _cloneSourcesResolver = cloneSourcesResolver;
            _exceptionLogger = exceptionLogger;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Turns placeholder entities into one repository clone command; every missing lookup makes
        /// it a no-op.
        /// </summary>
        public void SendCopyObjectsCommand(OpenCadObjectService openService, CadDatabaseProvider databaseProvider, DocManager docManager, CadDatabaseId idMappingDestinationDatabase, IReadOnlyCollection<ObjectId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids);
            // An empty collection returns before any lookup, so no document gets locked.
            if (ids.IsEmpty())
            {
                return;
            }

            // The mapping database identifies the destination view document, whose DWG database id
            // and view id drive every step below.
            if (idMappingDestinationDatabase is null
                || !_documentContainer.TryGetDocument(idMappingDestinationDatabase, out var viewDocumentReference))
            {
                return;
            }

            if (!databaseProvider.TryProvide(viewDocumentReference.DwgDatabaseId, out var destinationDbCookie))
            {
                return;
            }

            // The database cookie may have no open document, in which case null comes back.
            var destinationDocCookie = docManager.Document(destinationDbCookie);

            if (destinationDocCookie is null)
            {
                return;
            }

            var destinationViewId = viewDocumentReference.ViewId;

            if (!_dwgViewDataCache.TryGetCacheEntry(destinationViewId.AsUntyped(), out var destinationViewDataEntry))
            {
                return;
            }

            // Local matrices are in drawing units; dividing by the scale brings them to model
            // units, e.g. scale 50 gives factor 0.02.
            var dwgScale = destinationViewDataEntry.GetDwgScaleOrDefault();

            var cloneSourcesBuilder = ConstantList.CreateBuilder<CloneSourceInfo>(0);
            // Stays null until an entity with clone metadata is found, and then stays fixed for
            // the rest of the loop.
            ViewId? sourceViewId = null;

            // The destination document is locked for the whole loop so entities can be opened
            // while iterating.
            using var destinationDocGuard = destinationDocCookie.LockIt();
            foreach (var id in ids)
            {
                // Ids that are not rigid view entities, or have no representation, are neither
                // cloned nor erased.
                if (!openService.TryOpen<SpaceRigidViewEntity>(id, OpenMode.ForRead, out var entity))
                    continue;

                // Disposing this cookie at the end of each iteration releases the entity opened
                // above.
                using var entityGuard = entity.ToCookie();

                var viewRepresentationMediator = entity.RepresentationMediator;
                if (viewRepresentationMediator is null)
                    continue;

                var viewRepresentationId = viewRepresentationMediator.ViewRepresentation.Id;

                var localMatrix = entity.LocalTransformMatrix;

                var transformationMatrix = localMatrix.ToMatrix(1.0 / dwgScale);

                // A new service per entity, because each representation carries its own view data
                // entry.
                var scalingService = new ProjectionTransformationService(viewDataEntry: viewRepresentationMediator.ViewRepresentation.DwgViewDataEntry);

                // The model-unit matrix is mapped into the initial coordinate system of the
                // entity's own representation view.
                transformationMatrix = scalingService.TransformationInInitialCoordinateSystem(in transformationMatrix);

                // All entities in one session must share a source view; a mismatch throws inside
                // TryGetValidSourceViewId.
                if (TryGetValidSourceViewId(entity.CloneMeta, sourceViewId, out var validSourceViewId))
                {
                    // Entities without metadata leave sourceViewId unchanged, so one tagged entity
                    // is enough to set the session's source view; with none tagged it stays null.
                    sourceViewId = validSourceViewId;
                }

                // Entities without clone metadata still contribute a source; only the view id
                // check depends on metadata.
                var cloneSourceInfo = new CloneSourceInfo(
                    SourceId: viewRepresentationId,
                    TransformBy: transformationMatrix);

                cloneSourcesBuilder.Add(cloneSourceInfo);

                // Recorded even if resolving fails below, so the placeholder is still erased.
                _notRealObjectIds.Add(entity.ObjectId);
            }

            // sourceViewId may still be null here when no entity carried metadata.
            var metaData = new CloningMultipleObjectsInfo(
                sources: cloneSourcesBuilder.MoveToConstant(),
                sourceViewId: sourceViewId,
                destinationViewId: destinationViewId);

            // Nothing is sent if resolving fails or leaves no sources.
            if (!TryResolve(metaData, destinationViewId, out var cloningInfo)
                || cloningInfo.Sources.Count == 0)
            {
                return;
            }

            // Only one command is sent per call; the placeholders stay in the document until
            // CleanupTemporaryEntities erases them.
            _commandsClient.SendCommand(new CloneObjectsCommand(cloningInfo));
        }

        /// <summary>
        /// Resolver errors are published as notifications and exceptions are logged; both yield
        /// false instead of propagating.
        /// </summary>
        private bool TryResolve(CloningMultipleObjectsInfo cloningInfo, ViewId destinationViewId, out CloningMultipleObjectsInfo resolvedInfo)
        {
            // Preset so the out value is assigned on every path; the caller reads it only when
            // true is returned.
            resolvedInfo = cloningInfo;

            try
            {
                var resolveResult = _cloneSourcesResolver.Resolve(
                    cloningInfo.DestinationProduct,
                    destinationViewId,
                    cloningInfo.Sources);

                // The result holds either the resolved sources or an error message, never both.
                if (!resolveResult.TryGetValue(out var resolvedSources, out var resultErrorMessage))
                {
                    _eventPublisher.PublishNotification(resultErrorMessage);
                    return false;
                }

                // On success the out value is the input info with its sources replaced by the
                // resolved ones.
                resolvedInfo = cloningInfo.SubstituteSourcesWith(resolvedSources);
            }
            catch (Exception exception)
            {
                _exceptionLogger.Post(exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false without metadata, keeping the previous source view id.
        /// </summary>
        private bool TryGetValidSourceViewId(CloningMetaData? metaData, ViewId? previousSourceViewId, out ViewId? sourceViewId)
        {
            // Cleared first, but the caller only copies it back on true, so a false return keeps
            // its previous value.
            sourceViewId = null;

            if (metaData is null)
            {
                return false;
            }

            // Example: the first tagged entity has view A, so A is returned; a second with A
            // passes; a third with B throws, leaving the ids recorded so far in the list and
            // sending nothing.
            if (previousSourceViewId.HasValue)
            {
                var actual = metaData.SourceViewId;
                var expected = previousSourceViewId.GetValueOrDefault();
                Guard.ThrowIf.Invariant.Failed(actual == expected, "Different source views found for objects in one cloning session");
            }

            sourceViewId = metaData.SourceViewId;
            return true;
        }

        /// <summary>
        /// Opens the document of the mapping's source database and writes metadata for each cloned
        /// pair.
        /// </summary>
        public void SetCloneMetaDataToDestination(OpenCadObjectService openService, CadDatabaseProvider databaseProvider, DocManager docManager, CadDatabaseId idMappingSourceDatabase, IReadOnlyCollection<ObjectIdPair> idPairs)
        {
            // A null collection throws; an empty one still runs the lookups and takes the lock but
            // processes no pairs.
            Guard.ThrowIf.Argument.IsNull(idPairs);

            // Unlike sending, the lookup starts from the mapping's source database.
            if (idMappingSourceDatabase is null
                || !_documentContainer.TryGetDocument(idMappingSourceDatabase, out var viewDocumentReference))
            {
                return;
            }

            if (!databaseProvider.TryProvide(viewDocumentReference.DwgDatabaseId, out var destinationDbCookie))
            {
                return;
            }

            var destinationDocCookie = docManager.Document(destinationDbCookie);

            if (destinationDocCookie is null)
            {
                return;
            }

            // The document stays locked across all pairs, so every open below happens while it is
            // held.
            using var destinationDocGuard = destinationDocCookie.LockIt();
            foreach (var (sourceId, destinationId) in idPairs)
            {
                // Each pair is handled on its own; a pair that cannot be opened or does not
                // qualify is skipped without affecting the others.
                SetCloneMetaDataToDestinationId(openService, sourceId, destinationId);
            }
        }

        /// <summary>
        /// Erases every recorded placeholder that can still be opened for write, then forgets all
        /// ids, including those that could not be opened.
        /// </summary>
        public void CleanupTemporaryEntities(OpenCadObjectService openService)
        {
            foreach (var id in _notRealObjectIds)
            {
                // Opened as ICadDbObject, so any recorded id can be erased whatever its entity
                // type.
                if (openService.TryOpen<ICadDbObject>(id, OpenMode.ForWrite, out var entity))
                    using (entity.ToCookie())
                    {
                        // The object stays open until its cookie is disposed at the end of the
                        // using block.
                        entity.Erase(true);
                    }
            }

            // Clearing after the loop means a second call with no sending in between does nothing.
            _notRealObjectIds.Clear();
        }

        /// <summary>
        /// Only a source that maps a real object hands its view to a destination that does not, so
        /// placeholders get metadata and real objects keep theirs.
        /// </summary>
        private static void SetCloneMetaDataToDestinationId(OpenCadObjectService openService, ObjectId sourceId, ObjectId destinationId)
        {
            // The source is only read, so read access is enough.
            if (!openService.TryOpen<SpaceRigidViewEntity>(sourceId, OpenMode.ForRead, out var source))
                return;

            using var sourceGuard = source.ToCookie();
            // A source that does not map a real object never passes metadata on.
            if (!source.IsRealObjectMapping)
                return;

            // The destination is opened for write only after the source qualifies, since the
            // metadata is written to it.
            if (!openService.TryOpen<SpaceRigidViewEntity>(destinationId, OpenMode.ForWrite, out var destination))
                return;

            using var destinationGuard = destination.ToCookie();
            if (destination.IsRealObjectMapping)
                return;

            SetCloneMetaDataToDestinationEntity(source, destination);
        }

        private static void SetCloneMetaDataToDestinationEntity(SpaceRigidViewEntity sourceEntity, SpaceRigidViewEntity destinationEntity)
        {
            // A source without a representation mediator leaves the destination unchanged.
            var viewRepresentationMediator = sourceEntity.RepresentationMediator;
            if (viewRepresentationMediator is null)
            {
                return;
            }

            // The view id comes from the source representation's DWG view data entry, the same
            // value SendCopyObjectsCommand later reads back through CloneMeta.SourceViewId.
            var viewId = new ViewId(viewRepresentationMediator.ViewRepresentation.DwgViewDataEntry.Id);
            var metaData = new CloningMetaData(sourceViewId: viewId);

            // Any metadata already on the destination is replaced.
            destinationEntity.CloneMeta = metaData;
        }
    }
}
