/*
 * Ties a document reactor to the application lifetime. Initialization registers it with the
 * document manager's reactor registrator, and deinitialization unregisters the same stored
 * instance it registered.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentInputContextReactorRegister : IConcurrentApplicationLifetimeReactor
{
    public ConcurrentInputContextReactorRegister(IInputContextDocumentReactor reactor)
    {
        Guard.ThrowIf.Argument.IsNull(reactor);
        _documentReactor = reactor;
    }

    readonly IInputContextDocumentReactor _documentReactor;

    /// <summary>
    /// The plain CadEnvironment argument goes unread; only the extended environment supplies the
    /// registrator.
    /// </summary>
    public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment) =>
    extendedCadEnvironment.DocManagerReactorRegistrator.Registrate(_documentReactor);

    public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment) =>
    extendedCadEnvironment.DocManagerReactorRegistrator.Unregistrate(_documentReactor);
}
