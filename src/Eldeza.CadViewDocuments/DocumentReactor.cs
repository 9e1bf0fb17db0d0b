/*
 * Keeps view tracking in step with the CAD document lifecycle. On creation, a document is first
 * handed to the in-memory database holder; then, if its file path resolves to a view, it is
 * attached to that view. Before destruction, its database is detached. After destruction,
 * clip-reference source views are resynchronized with the open documents, and the holder is told
 * the file is gone. On activation, a document whose database id maps to a view in the container
 * raises a ViewActivatedEventArgs. The remaining callbacks are empty.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

[CadReactor]
internal sealed class DocumentReactor : IDocManagerReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDwgDocumentAttacher _openDwgExecutor;
    private readonly IConcurrentDwgDocumentsDetacher _documentsDetacher;
    private readonly IConcurrentInMemoryViewDatabaseHolder _databaseHolder;
    private readonly IConcurrentViewIdByDwgPathResolver _viewIdByDwgPathResolver;
    private readonly IConcurrentClipReferenceSourceViewsSynchronizer _sourceViewsSynchronizer;

    public DocumentReactor(
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, 
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDwgDocumentAttacher openDwgExecutor, 
        IConcurrentDwgDocumentsDetacher documentsDetacher,
        IConcurrentInMemoryViewDatabaseHolder databaseHolder,
        IConcurrentViewIdByDwgPathResolver viewIdByDwgPathResolver,
        IConcurrentClipReferenceSourceViewsSynchronizer sourceViewsSynchronizer)
    {
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);
        Guard.ThrowIf.Argument.IsNull(documentsDetacher);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(databaseHolder);
        Guard.ThrowIf.Argument.IsNull(viewIdByDwgPathResolver);
        Guard.ThrowIf.Argument.IsNull(sourceViewsSynchronizer);
        Contract.EndContractBlock();

        _documentContainer = documentContainer;
        _eventPublisher = eventPublisher;
        _openDwgExecutor = openDwgExecutor;
        _documentsDetacher = documentsDetacher;
        _databaseHolder = databaseHolder;
        _viewIdByDwgPathResolver = viewIdByDwgPathResolver;
        _sourceViewsSynchronizer = sourceViewsSynchronizer;
    }

    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        // A default, uninitialized CadEnvironment struct is rejected before any service sees it.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(document);

        // This runs before the view lookup, so the holder sees every created document, including
        // ones whose path matches no view.
        _databaseHolder.HandleUserDocumentCreatedBeforeAttach(cadEnvironment, document);

        // Only the view id is used and the view data output is discarded. A path that resolves to
        // no view leaves the document unattached without raising an error.
        if (_viewIdByDwgPathResolver.TryResolve(document.FileName, out var viewId, out IDwgViewData? _))
        {
            // Nothing catches here, so any exception from attaching propagates out of the reactor
            // callback.
            _openDwgExecutor.AttachToDocumentOrThrow(cadEnvironment, document, viewId);
        }
    }
    
    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(document);

        // Detaching happens while the document and its database still exist, ahead of
        // DocumentDestroyed, which receives only a file name.
        _documentsDetacher.Detach(cadEnvironment, document.Database);
    }

    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(fileName);
        // The finally block notifies the holder even if synchronization throws; the exception
        // still propagates afterwards.
        try
        {
            _sourceViewsSynchronizer.SynchronizeWithOpenDocuments(cadEnvironment);
        }
        finally
        {
            _databaseHolder.HandleUserDocumentDestroyedAfterDetach(cadEnvironment, fileName);
        }
    }

    public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController, CadDocumentCookie document, Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode, Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode, Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode, string commandName)
    {
    }

    public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating)
    {
    }

    public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated)
    {
    }

    public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation)
    {
    }

    public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        if (document is not null)
        {
            // Documents whose database the container does not map to a view, such as unattached
            // user documents, raise no event.
            if (_documentContainer.TryGetViewId(document.Database.Id, out var viewId))
            {
                _eventPublisher.Publish(typeof(object), new ViewActivatedEventArgs(viewId));
            }
        }
    }
}
