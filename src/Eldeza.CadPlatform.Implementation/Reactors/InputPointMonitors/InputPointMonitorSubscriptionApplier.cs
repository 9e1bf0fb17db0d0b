/*
 * Attaches the CAD input-point monitor to each document through document-manager events. When a
 * document is created, the injected monitor is added to that document's input-point monitor
 * register, and just before it is destroyed the same monitor instance is removed. Every other
 * document event is accepted and ignored.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.CadInterop;
    using Prisarix.CadInterop.Objects.Primitives;
    using Prisarix.CadInterop.Reactors.ApplicationReactors;
    using Prisarix.Common.Guard;

    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class InputPointMonitorSubscriptionApplier : IInputPointMonitorDocumentReactor
    {
        /// <summary>
        /// A single monitor instance is shared across all documents; both adding and removing use
        /// it.
        /// </summary>
        private readonly ICadInputPointMonitor _cadInputPointMonitor;

        public InputPointMonitorSubscriptionApplier(ICadInputPointMonitor cadInputPointMonitor)
        {
            ThrowIf.Argument.IsNull(cadInputPointMonitor, nameof(cadInputPointMonitor));
            _cadInputPointMonitor = cadInputPointMonitor;
        }

        public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document)
        {
            ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            ThrowIf.Argument.IsNull(document, nameof(document));
            // Both arguments are checked first, so an uninitialized environment or a null document
            // throws before any registration.
            cadEnvironment.InputPointMonitorRegister.AddInputPointMonitor(document, _cadInputPointMonitor);
        }

        public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document)
        {
            ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            ThrowIf.Argument.IsNull(document, nameof(document));
            // Removal happens while the document still exists, which is why it uses the "to be
            // destroyed" event and not DocumentDestroyed.
            cadEnvironment.InputPointMonitorRegister.RemoveInputPointMonitor(document, _cadInputPointMonitor);
        }

        /// <summary>
        /// By this point only the file name is available, so there is no document to detach from;
        /// nothing happens here.
        /// </summary>
        public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName)
        {
        }

        /// <summary>
        /// Lock mode changes do not affect monitor registration and are ignored.
        /// </summary>
        public void DocumentLockModeChanged(
            CadEnvironment cadEnvironment,
            IDocManagerReactorController reactorController,
            CadDocumentCookie document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            string commandName)
        {
        }

        /// <summary>
        /// Activation events need no action because each document carries its own monitor from
        /// creation.
        /// </summary>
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
}
