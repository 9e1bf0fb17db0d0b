/*
 * Hooks the quit reactor into the CAD environment's quit registrator on initialization and removes
 * it on deinitialization. The same injected instance is used both times, so the unregistration
 * matches what was registered.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors
{
    using Eldeza.CadPlatform.ApplicationLifetimeReactors;
    using Prisarix.CadInterop.Reactors.ApplicationReactors;

    [ApplicationLifetimeReactor]
    internal sealed class ConcurrentQuitReactorRegister : IConcurrentApplicationLifetimeReactor
    {
        private readonly ICadQuitReactor _cadQuitReactor;

        public ConcurrentQuitReactorRegister(ICadQuitReactor cadQuitReactor)
        {
            Guard.ThrowIf.Argument.IsNull(cadQuitReactor, nameof(cadQuitReactor));
            _cadQuitReactor = cadQuitReactor;
        }

        public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
        {
            // The cast requires the injected object to also implement IQuitReactor; otherwise an
            // InvalidCastException is thrown here.
            extendedCadEnvironment.QuitReactorRegistrator.Registrate((IQuitReactor)_cadQuitReactor);
        }

        public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
        {
            extendedCadEnvironment.QuitReactorRegistrator.Unregistrate((IQuitReactor)_cadQuitReactor);
        }
    }
}
