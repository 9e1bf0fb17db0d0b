/*
 * Registers the mouse-click reactor with the host during application initialization. It removes
 * that reactor again during deinitialization. Both steps go through the registrator exposed on the
 * extended environment.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;

namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentCadMouseClickReactorRegistrator : IConcurrentApplicationLifetimeReactor
{
    private readonly ICadMouseClickReactor _cadMouseClickReactor;

    public ConcurrentCadMouseClickReactorRegistrator(ICadMouseClickReactor cadMouseClickReactor)
    {
        Guard.ThrowIf.Argument.IsNull(cadMouseClickReactor);

        _cadMouseClickReactor = cadMouseClickReactor;
    }

    public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
    {
        // Only the extended environment is needed to attach the reactor.
        extendedCadEnvironment.MouseClickReactorRegistrator.Register(_cadMouseClickReactor);
    }

    public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
    {
        // Counterpart of the Register call in OnInitialize, made through the same registrator
        // property.
        extendedCadEnvironment.MouseClickReactorRegistrator.Deregister();
    }
}
