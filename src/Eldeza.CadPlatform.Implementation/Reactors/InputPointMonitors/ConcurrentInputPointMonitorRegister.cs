/*
 * Ties the input-point monitor document reactor to the application lifetime: on initialization it
 * is registered with the document manager's reactor registrator, and on deinitialization the same
 * instance is unregistered.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors
{
    using Eldeza.CadPlatform.ApplicationLifetimeReactors;
    using Prisarix.Common.Guard;

    [ApplicationLifetimeReactor]
    internal sealed class ConcurrentInputPointMonitorRegister : IConcurrentApplicationLifetimeReactor
    {
        private readonly IInputPointMonitorDocumentReactor _documentReactor;

        public ConcurrentInputPointMonitorRegister(IInputPointMonitorDocumentReactor reactor)
        {
            ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            this._documentReactor = reactor;
        }

        public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
        {
            // From here on, document events reach the reactor, which attaches the monitor to each
            // created document.
            extendedCadEnvironment.DocManagerReactorRegistrator.Registrate(this._documentReactor);
        }

        public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
        {
            // Unregisters the exact instance registered in OnInitialize, so this must follow that
            // call.
            extendedCadEnvironment.DocManagerReactorRegistrator.Unregistrate(this._documentReactor);
        }
    }
}
