/*
 * Turns document-manager and input-context notifications into events on the concurrent event
 * publisher. A document about to be deactivated, or just activated, is reported by its database
 * identifier rather than by the document itself. When a quiescent state ends, the current view is
 * reported if the current-document provider yields one. All other callbacks are left empty. Every
 * event is published with typeof(object) as the sender type.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.CadPlatform.Reactors.InputContextReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

[CadReactor]
internal sealed class DocumentActivatedReactor : IDocManagerReactor<IProjectLifetimeTag>,
    IInputContextReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentCurrentDocumentProvider _currentDocumentProvider;

    public DocumentActivatedReactor(IConcurrentEventPublisher eventPublisher,
        IConcurrentCurrentDocumentProvider currentDocumentProvider)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(currentDocumentProvider);
        Contract.EndContractBlock();

        _eventPublisher = eventPublisher;
        _currentDocumentProvider = currentDocumentProvider;
    }

    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }

    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }

    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
    {
    }

    public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController,
        CadDocumentCookie document,
        Prisarix.CadInterop.Objects.Primitives.DocLockMode myPreviousMode,
        Prisarix.CadInterop.Objects.Primitives.DocLockMode myCurrentMode,
        Prisarix.CadInterop.Objects.Primitives.DocLockMode currentMode,
        string commandName)
    {
    }

    public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating)
    {
    }

    public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated)
    {
        // A null document raises no deactivation event, so subscribers never receive an event
        // without an identifier.
        if (documentActivated is not null)
        {
            _eventPublisher.Publish(typeof(object), new DocumentToBeDeactivatedEventArgs(documentActivated.Database.Id));
        }
    }

    public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation)
    {
    }

    public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        if (document is not null)
        {
            // Here the event carries only the database id. DocumentReactor reacts to the same
            // callback by publishing a view-based event, so subscribers to either event type are
            // notified on activation.
            _eventPublisher.Publish(typeof(object), new DocumentActivatedEventArgs(document.Database.Id));
        }
    }

    public void BeginQuiescentState(CadEnvironment cadEnvironment)
    {
    }

    public void EndQuiescentState(CadEnvironment cadEnvironment)
    {
        // No previous view is remembered. Each time a quiescent state ends and a view resolves,
        // the event is published again, so subscribers can see repeated events for an unchanged
        // view. When no current document resolves, nothing is published.
        if (_currentDocumentProvider.TryGetCurrentDocument(out ViewId viewId))
        {
            _eventPublisher.Publish(typeof(object), new ViewActivatedEventArgs(viewId));
        }
    }
}
