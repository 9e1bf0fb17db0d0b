/*
 * Keeps the CAD database behind each held view open in memory, and hands a view over to a user
 * document when one exists for the same file. HoldViewOpen first counts another hold on a tracked
 * view. Otherwise it adopts a user document, and failing that it opens the view's DWG file as a
 * database and attaches the view; if all three fail, the view is parked as pending. User document
 * open and close handlers and batched data cache events move views between holder-owned,
 * user-owned and pending-reopen states in the shared _store. Every release goes through
 * DetachAndDeleteByDatabaseId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewDocuments;

/// <summary>
///     Concurrent in-memory view database holder.
///     </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInMemoryViewDatabaseHolder : IConcurrentInMemoryViewDatabaseHolder,
    IConcurrentInMemoryViewDatabaseReleaser,
    IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;
    private readonly IConcurrentDwgDocumentAttacher _attacher;
    private readonly IConcurrentDwgDocumentsDetacher _detacher;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDwgTemplateProvider _templateProvider;

    /// <summary>
    /// Holds per-view hold counts and database ownership for all methods here. Every call into it
    /// is made inside a _contextExecutor.Execute callback or from a method that receives a
    /// CadEnvironment.
    /// </summary>
    private readonly InMemoryViewEntryStore _store = new();

    /// <summary>
    ///     Constructs concurrent in-memory view database holder.
    /// </summary>
    public ConcurrentInMemoryViewDatabaseHolder(IConcurrentCadContextExecutor contextExecutor,
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache,
        IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator,
        IConcurrentDwgDocumentAttacher attacher,
        IConcurrentDwgDocumentsDetacher detacher,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDwgTemplateProvider templateProvider)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);
        Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator);
        Guard.ThrowIf.Argument.IsNull(attacher);
        Guard.ThrowIf.Argument.IsNull(detacher);
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(templateProvider);

        _contextExecutor = contextExecutor;
        _dwgViewDataCache = dwgViewDataCache;
        _projectDwgFilePathCreator = projectDwgFilePathCreator;
        _attacher = attacher;
        _detacher = detacher;
        _documentContainer = documentContainer;
        _templateProvider = templateProvider;
    }

    /// <inheritdoc />
    public void HoldViewOpen(ViewId viewId)
    {
        // The checks short-circuit in order. An existing hold is counted first, so a held view is
        // not opened a second time, and a user document is preferred over a database this holder
        // would own.
        _contextExecutor.Execute(cadEnvironment =>
        {
            if (_store.TryIncrementHoldCount(viewId)
                || TryAdoptUserDocument(cadEnvironment, viewId)
                || TryOpenInMemoryAndAttach(cadEnvironment, viewId))
            {
                return;
            }

            _store.AddPendingView(viewId);
        }, CancellationToken.None);
    }

    /// <inheritdoc />
    public void ReleaseView(ViewId viewId)
    {
        // Nothing is detached here, because ReleaseHold receives no CAD environment; freeing the
        // database is left to DropUnheldViews.
        _contextExecutor.Execute(_ => _store.ReleaseHold(viewId), CancellationToken.None);
    }

    /// <inheritdoc />
    public void DropUnheldViews()
    {
        // Every drained database is processed even when some fail, and the failures are rethrown
        // together afterwards.
        _contextExecutor.Execute(cadEnvironment =>
            DetachAndDeleteAllOrThrowAggregate(cadEnvironment, _store.DrainUnheld()), CancellationToken.None);
    }

    /// <inheritdoc />
    public void HandleUserDocumentCreatedBeforeAttach(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(document);

        // When the user opens a file the store tracks, the view switches to user-owned and the
        // holder's own database is detached and released, leaving only the user's document.
        // Untracked file names return here unchanged.
        if (!_store.TryFlipToUserOwned(document.FileName, out var userDatabaseId))
        {
            return;
        }

        DetachAndDeleteByDatabaseId(cadEnvironment, userDatabaseId);
    }

    /// <inheritdoc />
    public void HandleUserDocumentDestroyedAfterDetach(CadEnvironment cadEnvironment, string fileName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(fileName);

        if (!_store.TryGetUserOwnedView(fileName, out var viewId))
        {
            return;
        }

        // If the view's data has left the cache or its file is gone, there is nothing to reopen,
        // so the view is moved to pending reopen for a later cache event.
        if (!_dwgViewDataCache.ContainsDataEntry(viewId.AsUntyped()) || !File.Exists(fileName))
        {
            _store.MoveToPendingReopen(viewId);
            return;
        }

        // Takes the view back by reopening the closed file as a database and attaching the view to
        // it. If no database can be provided for the id, the view is also left pending reopen.
        var freshDatabaseId = cadEnvironment.DocManager.OpenOrCreateDatabase(fileName);
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(freshDatabaseId, out var cadDatabaseCookie))
        {
            _store.MoveToPendingReopen(viewId);
            return;
        }

        // The store is rebound only after a successful attach; on any failure the fresh database
        // is detached and released before the exception propagates.
        try
        {
            _attacher.AttachToDatabaseOrThrow(cadEnvironment, cadDatabaseCookie, viewId);
            _store.RebindToHolderOwnedDatabase(viewId, freshDatabaseId, fileName);
        }
        catch
        {
            DetachAndDeleteByDatabaseId(cadEnvironment, freshDatabaseId);

            throw;
        }
    }

    /// <summary>
    /// Receives a timer-batched set of data cache change messages, possibly on any thread. Repeated
    /// instance ids collapse into one set entry, so each view is handled once per batch. The work
    /// is passed to the CAD context executor, and a completed task is returned.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
         .OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        var instanceIds = pack
            .ToConstantSet(message => message.EventArgs.InstanceId);

        _contextExecutor.Execute(cadEnvironment =>
        {
            foreach (var instanceId in instanceIds)
            {
                var viewId = new ViewId(instanceId);
                if (!_store.IsTracked(viewId))
                {
                    continue;
                }

                // Data present in the cache restores the view, while removed data clears the
                // view's holder database.
                if (_dwgViewDataCache.TryGetCachedData(instanceId, out var dwgViewData))
                {
                    RestoreView(cadEnvironment, viewId, dwgViewData);
                }
                else
                {
                    ClearView(cadEnvironment, viewId);
                }
            }
        }, CancellationToken.None);

        return Task.CompletedTask;
    }

    private void ClearView(CadEnvironment cadEnvironment, ViewId viewId)
    {
        // A holder database is released only when the store hands back its id; otherwise nothing
        // is detached.
        if (!_store.TryDetachToPendingReopen(viewId, out var holderDatabaseId))
        {
            return;
        }

        DetachAndDeleteByDatabaseId(cadEnvironment, holderDatabaseId);
    }

    private void RestoreView(CadEnvironment cadEnvironment, ViewId viewId, ISpaceDwgViewData dwgViewData)
    {
        if (!_store.HasPendingReopen(viewId))
        {
            return;
        }

        var dwgFilePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgViewData.DwgFileName);

        // A document already registered for the view in the container wins, and the view is only
        // recorded as user-owned, with nothing attached.
        if (_documentContainer.TryGetDocument(viewId, out _))
        {
            _store.CommitPendingReopenAsUserOwned(viewId, dwgFilePath);

            return;
        }

        // Next comes a document DocManager still has open at the same path, which is attached and
        // adopted as user-owned.
        if (TryAttachSurvivingUserDocument(cadEnvironment, viewId, dwgFilePath))
        {
            _store.CommitPendingReopenAsUserOwned(viewId, dwgFilePath);

            return;
        }

        // A missing file is created from a template first; if that fails, the store is left
        // unchanged and the view stays pending reopen.
        if (!TryEnsureFileMaterialized(cadEnvironment, dwgFilePath, dwgViewData.ShowProjection))
        {
            return;
        }

        var freshDatabaseId = cadEnvironment.DocManager.OpenOrCreateDatabase(dwgFilePath);
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(freshDatabaseId, out var cadDatabaseCookie))
        {
            return;
        }

        try
        {
            _attacher.AttachToDatabaseOrThrow(cadEnvironment, cadDatabaseCookie, viewId);
            _store.CommitPendingReopenAsHolderOwned(viewId, freshDatabaseId, dwgFilePath);
        }
        catch
        {
            DetachAndDeleteByDatabaseId(cadEnvironment, freshDatabaseId);

            throw;
        }
    }

    private bool TryAdoptUserDocument(CadEnvironment cadEnvironment, ViewId viewId)
    {
        // User documents are tried in order: first the document registered in the container, then
        // one DocManager still has open for the view's file.
        return TryAdoptOpenedUserDocument(cadEnvironment, viewId)
               || TryAdoptSurvivingUserDocument(cadEnvironment, viewId);
    }

    private bool TryAdoptOpenedUserDocument(CadEnvironment cadEnvironment, ViewId viewId)
    {
        if (!_documentContainer.TryGetDocument(viewId, out var reference))
        {
            return false;
        }

        // The path comes from the opened document rather than from cached data, so this adoption
        // works even when the view has no cache entry.
        var dwgFilePath = GetOpenedDocumentFilePathOrThrow(cadEnvironment, reference.DwgDatabaseId);
        _store.AddUserOwned(viewId, dwgFilePath);

        return true;
    }

    private bool TryAdoptSurvivingUserDocument(CadEnvironment cadEnvironment, ViewId viewId)
    {
        // Without cached data no path can be built. TryOpenInMemoryAndAttach needs the same data
        // and fails as well, so HoldViewOpen ends by parking the view as pending.
        if (!_dwgViewDataCache.TryGetCachedData(viewId.AsUntyped(), out var view))
        {
            return false;
        }

        var dwgFilePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, view.DwgFileName);
        if (!TryAttachSurvivingUserDocument(cadEnvironment, viewId, dwgFilePath))
        {
            return false;
        }

        _store.AddUserOwned(viewId, dwgFilePath);

        return true;
    }

    private bool TryAttachSurvivingUserDocument(CadEnvironment cadEnvironment, ViewId viewId, string dwgFilePath)
    {
        if (!cadEnvironment.DocManager.TryFindOpenedDocument(dwgFilePath, out var survivingDocument))
        {
            return false;
        }

        // An attach exception propagates unhandled here; no database was opened on this path that
        // would need releasing.
        _attacher.AttachToDocumentOrThrow(cadEnvironment, survivingDocument, viewId);

        return true;
    }

    private bool TryOpenInMemoryAndAttach(CadEnvironment cadEnvironment, ViewId viewId)
    {
        if (!_dwgViewDataCache.TryGetCachedData(viewId.AsUntyped(), out var view))
        {
            return false;
        }

        var dwgFilePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, view.DwgFileName);

        // If the file is missing and cannot be created from the template, this returns false
        // without opening any database.
        if (!TryEnsureFileMaterialized(cadEnvironment, dwgFilePath, view.ShowProjection))
        {
            return false;
        }

        var holderDatabaseId = cadEnvironment.DocManager.OpenOrCreateDatabase(dwgFilePath);
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(holderDatabaseId, out var cadDatabaseCookie))
        {
            return false;
        }

        try
        {
            // The view is recorded as holder-owned only after the attach succeeds; a failure
            // releases the new database and rethrows.
            _attacher.AttachToDatabaseOrThrow(cadEnvironment, cadDatabaseCookie, viewId);
            _store.AddHolderOwned(viewId, holderDatabaseId, dwgFilePath);

            return true;
        }
        catch
        {
            DetachAndDeleteByDatabaseId(cadEnvironment, holderDatabaseId);

            throw;
        }
    }

    /// <inheritdoc />
    public void ReleaseAllHeldDatabases(CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        DetachAndDeleteAllOrThrowAggregate(cadEnvironment, _store.CloseAndDrain());
    }

    /// <summary>
    /// Detaches and releases each id, collecting every failure instead of stopping at the first.
    /// For example, with three ids where the second throws, the third is still processed and then
    /// one AggregateException holding one inner exception is thrown. An empty list does nothing.
    /// </summary>
    private void DetachAndDeleteAllOrThrowAggregate(
        CadEnvironment cadEnvironment,
        ReadOnlyList<CadDatabaseId> databaseIdsToDetach)
    {
        List<Exception>? aggregate = null;

        foreach (var cadDatabaseId in databaseIdsToDetach)
        {
            try
            {
                DetachAndDeleteByDatabaseId(cadEnvironment, cadDatabaseId);
            }
            catch (Exception exception)
            {
                (aggregate ??= new List<Exception>()).Add(exception);
            }
        }

        if (aggregate is not null)
        {
            throw new AggregateException(aggregate);
        }
    }

    /// <summary>
    /// Returns true at once when the file exists, so an existing file is never replaced. Otherwise
    /// it creates a new document at the path, using the template and visual styles chosen by
    /// showProjection, and returns whether that worked.
    /// </summary>
    private bool TryEnsureFileMaterialized(CadEnvironment cadEnvironment, string dwgFilePath, bool showProjection)
    {
        if (File.Exists(dwgFilePath))
        {
            return true;
        }

        return cadEnvironment.DocManager.TryNewDocument(
            dwgFilePath,
            _templateProvider.GetDocumentTemplatePath(showProjection),
            ViewDwgVisualStyles.For(showProjection));
    }

    /// <summary>
    /// Detach runs before ReleaseDatabase so the view is unbound before its database is released.
    /// An id the provider cannot resolve is skipped silently, which keeps the cleanup paths free of
    /// errors for such ids.
    /// </summary>
    private void DetachAndDeleteByDatabaseId(CadEnvironment cadEnvironment, CadDatabaseId databaseId)
    {
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(databaseId, out var cadDatabaseCookie))
        {
            return;
        }

        _detacher.Detach(cadEnvironment, cadDatabaseCookie);
        cadEnvironment.DocManager.ReleaseDatabase(cadDatabaseCookie);
    }

    private static string GetOpenedDocumentFilePathOrThrow(
        CadEnvironment cadEnvironment,
        CadDatabaseId databaseId)
    {
        if (!cadEnvironment.DocManager.TryFindOpenedDocument(databaseId, out var document))
        {
            // A document taken from the container is required to be open in DocManager; otherwise
            // the invariant guard fails.
            Guard.ThrowIf.Invariant.Failed(
                false,
                "Document attached to the container must be opened in DocManager");
        }

        return document.FileName;
    }
}
