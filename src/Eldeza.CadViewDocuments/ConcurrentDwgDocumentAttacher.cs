/*
 * Keeps opened CAD documents and their databases registered against project views, and notifies
 * lists of reactors when a pair is attached or is about to be detached. Attaching goes through the
 * document container, which refuses a database that is already registered. Reactors are told only
 * after the container accepts the add: database reactors first, then document reactors when a
 * whole document was attached. Opened drawings are matched to views by building the file path from
 * cached view data, and their linetype scale is set from that cache before attaching. This
 * matching runs from the constructor, for given view ids, and for each batch of cache change
 * events, each time inside the context executor's Send. Detach notifies document reactors (only
 * for databases recorded as document-attached), then database reactors, and only then removes the
 * container entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Eldeza.CadViewDocuments
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Prisarix.CadInterop.Objects.Primitives;
    using Prisarix.CadInterop.Services;
    using CadPlatform;
    using CadPlatform.Services;
    using EventBroker;
    using EventBroker.Strategies;
    using Prisarix.Extensions;
    using Infrastructure.Model.Exceptions;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.ProductViews;
    using ModelsRepository.DataProvider;
    using Prisarix.Collections.WriteProtected;
    using Prisarix.Collections.WriteProtected.Constant.Set;
    using Prisarix.Collections.WriteProtected.ReadOnly;
    using Prisarix.Collections.WriteProtected.ReadOnly.List;
    using Prisarix.Common.Guard;
    using Prisarix.Common.InternationalSystemOfUnits;

    /// <summary>
    /// One instance per matching project lifetime scope, so the attached-database set below is
    /// shared by every caller within that scope.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDwgDocumentAttacher :
        IConcurrentDwgDocumentAttacher,
        IConcurrentDwgDocumentsDetacher,
        IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentCadContextExecutor _contextExecutor;
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
        private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;
        private readonly IConcurrentDwgViewDocumentContainer _documentContainer;
        private readonly IConcurrentCurrentDocumentInitializer _currentDocumentInitializer;
        private readonly IConcurrentViewIdByDwgPathResolver _viewIdByDwgPathResolver;
        private readonly IConcurrentExceptionLogger _exceptionLogger;

        /// <summary>
        /// Each list is notified in order, and each reactor call is wrapped so that a throwing
        /// reactor is logged and the remaining reactors still run.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentDatabaseAttachReactor> _databaseAttachReactors;
        private readonly IReadOnlyList<IConcurrentDatabaseDetachReactor> _databaseDetachReactors;
        private readonly IReadOnlyList<IConcurrentDocumentAttachReactor> _documentAttachReactors;
        private readonly IReadOnlyList<IConcurrentDocumentDetachReactor> _documentDetachReactors;

        /// <summary>
        /// Ids of databases attached through a whole document rather than a bare database; Detach
        /// uses this set to decide whether document detach reactors are called.
        /// </summary>
        private readonly HashSet<CadDatabaseId> _databasesAttachedWithDocument = new HashSet<CadDatabaseId>();

        public ConcurrentDwgDocumentAttacher(
            IConcurrentCadContextExecutor contextExecutor,
            IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache,
            IConcurrentClientRepository clientRepository,
            IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator,
            IConcurrentDwgViewDocumentContainer documentContainer,
            IConcurrentCurrentDocumentInitializer currentDocumentInitializer,
            IConcurrentViewIdByDwgPathResolver viewIdByDwgPathResolver,
            IConcurrentExceptionLogger exceptionLogger,
            IReadOnlyList<IConcurrentDatabaseAttachReactor> databaseAttachReactors,
            IReadOnlyList<IConcurrentDatabaseDetachReactor> databaseDetachReactors,
            IReadOnlyList<IConcurrentDocumentAttachReactor> documentAttachReactors,
            IReadOnlyList<IConcurrentDocumentDetachReactor> documentDetachReactors)
        {
            Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));
            Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
            Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator, nameof(projectDwgFilePathCreator));
            Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
            Guard.ThrowIf.Argument.IsNull(currentDocumentInitializer, nameof(currentDocumentInitializer));
            Guard.ThrowIf.Argument.IsNull(viewIdByDwgPathResolver, nameof(viewIdByDwgPathResolver));
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            Guard.ThrowIf.Argument.IsNull(databaseAttachReactors, nameof(databaseAttachReactors));
            Guard.ThrowIf.Argument.IsNull(databaseDetachReactors, nameof(databaseDetachReactors));
            Guard.ThrowIf.Argument.IsNull(documentAttachReactors, nameof(documentAttachReactors));
            Guard.ThrowIf.Argument.IsNull(documentDetachReactors, nameof(documentDetachReactors));

            _contextExecutor = contextExecutor;
            _dwgViewDataCache = dwgViewDataCache;
            _clientRepository = clientRepository;
            _projectDwgFilePathCreator = projectDwgFilePathCreator;
            _documentContainer = documentContainer;
            _currentDocumentInitializer = currentDocumentInitializer;
            _viewIdByDwgPathResolver = viewIdByDwgPathResolver;
            _exceptionLogger = exceptionLogger;
            _databaseAttachReactors = databaseAttachReactors;
            _databaseDetachReactors = databaseDetachReactors;
            _documentAttachReactors = documentAttachReactors;
            _documentDetachReactors = documentDetachReactors;

            // Runs once all fields are assigned, since it uses the cache, repository, container
            // and reactor lists; moving it higher would meet null fields.
            AttachOpenedDwgs();
        }

        /// <summary>
        /// Attaches a bare database: no scale update, no document reactors, and the id is not added
        /// to the document set.
        /// </summary>
        public void AttachToDatabaseOrThrow(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));

            // TryAttachDatabase yields false when the container refuses the pair, and the guard
            // reports that as an invariant failure with this message.
            Guard.ThrowIf.Invariant.Failed(
                TryAttachDatabase(cadEnvironment, database, viewId, out _),
                "Dwg database attach failed: the pair is already registered");
        }

        /// <summary>
        /// The scale is applied before the attach attempt, so a document whose database is already
        /// registered still gets the cached scale before the throw.
        /// </summary>
        public void AttachToDocumentOrThrow(CadEnvironment cadEnvironment, CadDocumentCookie document, ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            Guard.ThrowIf.Invariant.Failed(
                TryAttachDocumentAndUpdateScale(cadEnvironment, document, viewId),
                "Dwg document attach failed: the pair is already registered");
        }

        /// <summary>
        /// True only when the container accepts a new entry; the reactors are told only in that
        /// case, and the out reference is what they receive.
        /// </summary>
        private bool TryAttachDatabase(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            ViewId viewId,
            out DwgViewDocumentReference documentReference)
        {
            if (!_documentContainer.TryAddViewDocument(database.Id, viewId, out documentReference))
            {
                return false;
            }

            NotifyDatabaseAttached(cadEnvironment, database, documentReference);

            return true;
        }

        private bool TryAttachDocument(CadEnvironment cadEnvironment, CadDocumentCookie document, ViewId viewId)
        {
            if (!TryAttachDatabase(cadEnvironment, document.Database, viewId, out var documentReference))
            {
                return false;
            }

            // Recorded only after a successful attach; Add's result is discarded because a
            // repeated id leaves the set unchanged.
            _ = _databasesAttachedWithDocument.Add(document.Database.Id);
            NotifyDocumentAttached(cadEnvironment, document, documentReference);

            return true;
        }

        private bool TryAttachDocumentAndUpdateScale(CadEnvironment cadEnvironment, CadDocumentCookie document, ViewId viewId)
        {
            // The scale update comes first, so document reactors see the document with the
            // linetype scale of the cached view.
            UpdateScaleFromCacheIfAvailable(cadEnvironment, document, viewId);

            return TryAttachDocument(cadEnvironment, document, viewId);
        }

        private void NotifyDatabaseAttached(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            DwgViewDocumentReference documentReference)
        {
            // A reactor failure is posted to the exception logger and the loop moves on to the
            // next reactor.
            foreach (IConcurrentDatabaseAttachReactor reactor in _databaseAttachReactors.ToReadOnly())
            {
                try
                {
                    reactor.DatabaseAttached(cadEnvironment, database, documentReference);
                }
                catch (Exception exception)
                {
                    _exceptionLogger.Post(exception);
                }
            }
        }

        private void NotifyDocumentAttached(
            CadEnvironment cadEnvironment,
            CadDocumentCookie document,
            DwgViewDocumentReference documentReference)
        {
            foreach (IConcurrentDocumentAttachReactor reactor in _documentAttachReactors.ToReadOnly())
            {
                try
                {
                    reactor.DocumentAttached(cadEnvironment, document, documentReference);
                }
                catch (Exception exception)
                {
                    _exceptionLogger.Post(exception);
                }
            }
        }

        /// <summary>
        /// Without cached data for the view the scale is left as it is; callers still go on to
        /// attach.
        /// </summary>
        private void UpdateScaleFromCacheIfAvailable(CadEnvironment cadEnvironment, CadDocumentCookie uiDocument, ViewId viewId)
        {
            if (_dwgViewDataCache.TryGetCachedData(viewId.AsUntyped(), out var viewData))
            {
                UpdateDocumentScaleAndRegenIfChanged(uiDocument, viewData.DocumentScale, cadEnvironment.DocManager);
            }
        }

        /// <summary>
        /// Three outcomes: a name with no view detaches, a name for another view detaches and
        /// re-attaches, and a name for the same view only refreshes the scale.
        /// </summary>
        public void ReattachToViewForRenamedDocument(CadEnvironment cadEnvironment, CadDocumentCookie document, string newName)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));

            // Detach returns without effect when the database has no entry, so an unregistered
            // document with an unknown name is a no-op.
            if (!_viewIdByDwgPathResolver.TryResolve(newName, out var viewId, out _))
            {
                Detach(cadEnvironment, document.Database);

                return;
            }

            // A database still registered for another view is detached first, so it can be
            // attached to the view the new name maps to.
            if (_documentContainer.TryGetDocument(document.Database.Id, out var documentReference)
                && !documentReference.ViewId.Equals(viewId))
            {
                Detach(cadEnvironment, document.Database);
            }

            // The result is ignored: a renamed file whose database is still registered for the
            // same view keeps its existing view entry but gets the new scale.
            TryAttachDocumentAndUpdateScale(cadEnvironment, document, viewId);
        }

        /// <summary>
        /// Order matters: document reactors, then database reactors, then container removal, so the
        /// container entry still exists while every reactor runs.
        /// </summary>
        public void Detach(CadEnvironment cadEnvironment, CadDatabaseCookie database)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));

            // A database the container does not know is ignored: no reactors run and nothing
            // throws.
            if (!_documentContainer.TryGetDocument(database.Id, out var documentReference))
            {
                return;
            }

            // Remove returns true only for ids recorded by TryAttachDocument, so databases
            // attached bare never reach document detach reactors.
            if (_databasesAttachedWithDocument.Remove(database.Id))
            {
                NotifyDocumentWillBeDetached(cadEnvironment, database, documentReference.ViewId);
            }

            NotifyDatabaseWillBeDetached(cadEnvironment, database, documentReference.ViewId);

            // Reached after all reactors have run, so a failed removal throws with the
            // notifications already sent.
            if (!_documentContainer.TryRemoveDocument(database.Id))
            {
                throw new InvalidOperationException("Could not remove document");
            }
        }

        private void NotifyDocumentWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
        {
            foreach (IConcurrentDocumentDetachReactor reactor in _documentDetachReactors.ToReadOnly())
            {
                try
                {
                    reactor.DocumentWillBeDetached(cadEnvironment, database, viewId);
                }
                catch (Exception exception)
                {
                    _exceptionLogger.Post(exception);
                }
            }
        }

        private void NotifyDatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
        {
            foreach (IConcurrentDatabaseDetachReactor reactor in _databaseDetachReactors.ToReadOnly())
            {
                try
                {
                    reactor.DatabaseWillBeDetached(cadEnvironment, database, viewId);
                }
                catch (Exception exception)
                {
                    _exceptionLogger.Post(exception);
                }
            }
        }

        /// <summary>
        /// All views are handled in one Send call; a view without cached data or without a matching
        /// opened drawing is skipped silently.
        /// </summary>
        public void AttachOpenedDwgs(IReadOnlyList<ViewId> viewsIds)
        {
            Guard.ThrowIf.Argument.IsNull(viewsIds, nameof(viewsIds));

            _contextExecutor.Send(cadEnvironment =>
            {
                foreach (ViewId viewId in viewsIds.ToReadOnly())
                {
                    AttachToOpenedDwgAndUpdateScale(viewId, cadEnvironment);
                }
            });
        }

        /// <summary>
        /// The pack may hold several messages for one instance; ToConstantSet collapses them so
        /// each view is matched once per batch.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            _contextExecutor.Send(cadEnvironment =>
            {
                foreach (InstanceId instanceId in pack.ToConstantSet(message => message.EventArgs.InstanceId))
                {
                    AttachToOpenedDwgAndUpdateScale(new ViewId(instanceId), cadEnvironment);
                }
            });

            // The work is done inside Send, and an already completed task is returned once Send
            // returns.
            return Task.CompletedTask;
        }

        public void DetachAllAttachedDocuments(CadEnvironment cadEnvironment)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            // Created only on the first failure, so null afterwards means every detach succeeded.
            List<Exception> exceptions = null;
            
            // Each id is looked up again; entries that are gone or whose database the provider
            // cannot supply are skipped and left in place.
            foreach (ViewId viewId in _documentContainer.GetDocumentIds())
            {
                if (!_documentContainer.TryGetDocument(viewId, out var documentReference)
                    || !cadEnvironment.CadDatabaseProvider.TryProvide(documentReference.DwgDatabaseId, out var database))
                {
                    continue;
                }

                try
                {
                    Detach(cadEnvironment, database);
                }
                catch (Exception exception)
                {
                    (exceptions ??= new List<Exception>()).Add(exception);
                }
            }

            // Failures are gathered rather than thrown at once, so one failing detach does not
            // stop the rest, and all of them surface together.
            if (exceptions is not null)
            {
                throw new AggregateException(exceptions);
            }
        }

        /// <summary>
        /// The document is locked for the whole update, and Regen runs only when the stored scale
        /// actually changed.
        /// </summary>
        private static void UpdateDocumentScaleAndRegenIfChanged(
            CadDocumentCookie document,
            PositiveScalar documentScale,
            DocManager docManager)
        {
            using (document.LockIt())
            {
                if (UpdateLtScale(document.Database, documentScale))
                {
                    docManager.Regen();
                }
            }
        }

        /// <summary>
        /// Undo recording is off while the scale is written, so the change is not added to the
        /// drawing's undo history.
        /// </summary>
        private static bool UpdateLtScale(CadDatabaseCookie database, PositiveScalar documentScale)
        {
            using (database.DisableUndoRecording())
            {
                // Compared with a tolerance: stored 1.0 and cached 1.0 give no write and false;
                // stored 1.0 and cached 2.5 set 2.5 and return true, which triggers Regen.
                if (!database.GetLtScale().EqualsWithEpsilon((double)documentScale))
                {
                    database.SetLtScale((double)documentScale);

                    return true;
                }

                return false;
            }
        }

        private void AttachOpenedDwgs()
        {
            _contextExecutor.Send(cadEnvironment =>
            {
                // Views of every product are gathered; a product whose GetData returns null
                // contributes an empty array instead of failing.
                var viewsIds = _clientRepository.GetProductsData().Products
                    .SelectMany(x => x.GetData()?.Views ?? Array.Empty<IDataCacheEntry<IDwgViewData>>())
                    .Select(x => new ViewId(x.Id));

                foreach (ViewId viewId in viewsIds)
                {
                    AttachToOpenedDwgAndUpdateScale(viewId, cadEnvironment);
                }

                // The active document is initialized by its database id whether or not it matched
                // any view above.
                if (cadEnvironment.DocManager.ActiveDocument() is {} activeDocument)
                {
                    _currentDocumentInitializer.InitializeCurrentDocument(activeDocument.Database.Id);
                }
            });
        }

        private void AttachToOpenedDwgAndUpdateScale(ViewId viewId, CadEnvironment cadEnvironment)
        {
            // A view absent from the cache has no file name or scale to use, so nothing is
            // attached.
            if (!_dwgViewDataCache.TryGetCachedData(viewId.AsUntyped(), out var viewData))
            {
                return;
            }

            string documentPath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, viewData.DwgFileName);
            // The expected path is built from the view and its cached file name; if no opened
            // document has that path, the view is left unattached.
            if (!cadEnvironment.DocManager.TryFindOpenedDocument(documentPath, out var document))
            {
                return;
            }
            
            UpdateDocumentScaleAndRegenIfChanged(document, viewData.DocumentScale, cadEnvironment.DocManager);
            // The result is ignored: a drawing already registered keeps its entry but still
            // receives the fresh scale, which is what cache change events rely on.
            TryAttachDocument(cadEnvironment, document, viewId);
        }
    }
}
