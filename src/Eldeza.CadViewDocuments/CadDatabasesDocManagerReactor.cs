/*
 * Reacts to CAD document manager events, and it acts on only one of them. When a document is
 * destroyed, it passes the file name, together with the document manager and the database provider
 * taken from the CAD environment, to the CAD database manager so the manager can record that the
 * database has closed. Every other document event callback has an empty body. The CadReactor
 * attribute, together with the application lifetime tag, ties this reactor to the application's
 * lifetime.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadViewDocuments;

[CadReactor]
public sealed class CadDatabasesDocManagerReactor : IDocManagerReactor<IApplicationLifetimeTag>
{
    private readonly IConcurrentCadDatabaseManager _cadDatabaseManager;

    public CadDatabasesDocManagerReactor(IConcurrentCadDatabaseManager cadDatabaseManager)
    {
        Guard.ThrowIf.Argument.IsNull(cadDatabaseManager);
        _cadDatabaseManager = cadDatabaseManager;
    }

    public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }

    public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
    {
    }

    public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
    {
        // An uninitialized environment struct would have no doc manager or database provider to
        // pass on, so it is rejected first.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(fileName);
        // The document has already been destroyed here, so only its file name identifies which
        // database has closed.
        _cadDatabaseManager.DatabaseClosed(cadEnvironment.DocManager, cadEnvironment.CadDatabaseProvider, fileName);
    }

    public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController, CadDocumentCookie document, DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode, string commandName)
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
    }
}
