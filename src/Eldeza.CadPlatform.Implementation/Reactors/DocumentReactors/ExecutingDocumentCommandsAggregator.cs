/*
 * Feeds document lock-mode changes into the executing-commands count. On each
 * DocumentLockModeChanged it passes the command name and the document's database id to the
 * injected IConcurrentExecutingDocumentCommandsReactor. The other seven document callbacks have
 * empty bodies and do nothing.
 */
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

[CadReactor]
internal sealed class ExecutingDocumentCommandsAggregator :
    IDocManagerReactor<IApplicationLifetimeTag> {
    /// <summary>
    /// Receives every lock-mode change. ConcurrentExecutingLockingCommandsContainer is one
    /// implementation of this interface.
    /// </summary>
    private readonly IConcurrentExecutingDocumentCommandsReactor _commandsReactor;

    public ExecutingDocumentCommandsAggregator(IConcurrentExecutingDocumentCommandsReactor commandsReactor) {
        Guard.ThrowIf.Argument.IsNull(commandsReactor);
        _commandsReactor = commandsReactor;
    }

    /// <inheritdoc />
    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document) {
    }

    /// <inheritdoc />
    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document) {
    }

    /// <inheritdoc />
    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName) {
    }

    /// <inheritdoc />
    public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController,
        CadDocumentCookie document, DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode,
        string commandName) {
        // The controller and the three lock modes are ignored. Only the command name, including
        // any '#' prefix, and the document's database decide the update.
        Guard.ThrowIf.Argument.IsNull(document);
        Guard.ThrowIf.Argument.IsNull(commandName);
        // With ConcurrentExecutingLockingCommandsContainer as the reactor, a name such as "#SAVE"
        // here decrements the entry for this database, and "SAVE" increments it.
        _commandsReactor.Update(commandName, document.Database.Id);
    }

    /// <inheritdoc />
    public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating) {
    }

    /// <inheritdoc />
    public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated) {
    }

    /// <inheritdoc />
    public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation) {
    }

    /// <inheritdoc />
    public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document) {
    }
}
