/*
 * Attaches one input-context reactor to each document as the document manager reports it, and
 * detaches it again before the document goes away. DocumentCreated adds the reactor to that
 * document's register, and DocumentToBeDestroyed removes it. The other document-manager
 * notifications are accepted and ignored, so activation, lock-mode and destruction-completed
 * events change nothing.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InputContextReactorSubscriptionApplier : IInputContextDocumentReactor
{
    public InputContextReactorSubscriptionApplier(ICadInputContextReactor inputContextReactor)
    {
        Guard.ThrowIf.Argument.IsNull(inputContextReactor);
        _inputContextReactor = inputContextReactor;
    }

    readonly ICadInputContextReactor _inputContextReactor;

    public void DocumentCreated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        // Both guards run before registration, so an uninitialized environment or a null document
        // throws and leaves the register untouched.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(document);

        // The same reactor instance is added for every document, so one object receives
        // input-context events from all open documents.
        cadEnvironment.InputContextReactorRegister.AddInputContextReactor(document, _inputContextReactor);
    }

    public void DocumentToBeDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(document);

        // Removal happens here rather than in DocumentDestroyed because that later notification
        // carries only a file name, with no document cookie to remove by.
        cadEnvironment.InputContextReactorRegister.RemoveInputContextReactor(document, _inputContextReactor);
    }

    public void DocumentDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string fileName)
    {
    }

    public void DocumentLockModeChanged(
        Prisarix.CadInterop.CadEnvironment cadEnvironment,
        Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactorController reactorController,
        CadDocumentCookie document,
        DocLockMode myPreviousMode,
        DocLockMode myCurrentMode,
        DocLockMode currentMode,
        string commandName)
    {
    }

    public void DocumentToBeActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie documentActivating)
    {
    }

    public void DocumentToBeDeactivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie documentActivated)
    {
    }

    public void DocumentActivationModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, bool activation)
    {
    }

    public void DocumentActivated(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }
}
