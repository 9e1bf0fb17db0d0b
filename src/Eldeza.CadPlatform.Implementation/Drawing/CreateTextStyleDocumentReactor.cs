/*
 * Ties document lifetime to the text style manager: it creates the styles when a document is
 * created and drops their cached ids just before the document is destroyed. The remaining document
 * manager callbacks do nothing.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[CadReactor]
internal sealed class CreateTextStyleDocumentReactor : IDocManagerReactor<IApplicationLifetimeTag>
{
    private readonly IConcurrentTextStyleCreator _textStyleCreator;

    public CreateTextStyleDocumentReactor(IConcurrentTextStyleCreator textStyleCreator)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleCreator);
        _textStyleCreator = textStyleCreator;
    }

    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        // The environment is checked only here because creating styles needs its open object
        // service.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(document);
        _textStyleCreator.CreateTextStyles(cadEnvironment.OpenCadObjectService, document.Database);
    }

    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(document);
        // Runs while the document still exists, so its database id is still reachable to key the
        // removal.
        _textStyleCreator.RemoveTextStyles(document.Database.Id);
    }

    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
    {
    }

    public void DocumentLockModeChanged(CadEnvironment cadEnvironment,
        IDocManagerReactorController reactorController,
        CadDocumentCookie document,
        DocLockMode myPreviousMode,
        DocLockMode myCurrentMode,
        DocLockMode currentMode,
        string commandName)
    {
    }

    public void DocumentToBeActivated(CadEnvironment cadEnvironment,
        CadDocumentCookie documentActivating)
    {
    }

    public void DocumentToBeDeactivated(CadEnvironment cadEnvironment,
        CadDocumentCookie documentActivated)
    {
    }

    public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation)
    {
    }

    public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }
}
