/*
 * Fans CAD document-manager callbacks out to every registered platform document-manager listener.
 * Each callback first validates its arguments, then returns at once when the listener holder
 * reports no listeners. Otherwise it converts the interop environment into one platform
 * CadEnvironment through the factory. It passes that same instance, with the other arguments
 * unchanged, to each listener in the order GetListeners yields them. No state changes between
 * calls, so callbacks need no particular order. A listener that throws ends the loop and the
 * exception reaches the caller, so later listeners miss that event.
 */
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using IDocManagerReactor = Eldeza.CadPlatform.Reactors.DocumentReactors.IDocManagerReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadDocManagerReactor : ICadDocManagerReactor
    {
        /// <summary>
        /// Queried on every callback, both for the empty check and for the listeners to call.
        /// </summary>
        private readonly IConcurrentReactorListenerHolder<IDocManagerReactor> _reactorListenerHolder;
        /// <summary>
        /// Turns the interop environment passed by the host into the platform CadEnvironment that
        /// listeners receive; it is called at most once per callback, and not at all when no
        /// listener is registered.
        /// </summary>
        private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

        /// <summary>
        /// Both dependencies are required; a null throws before any field is set.
        /// </summary>
        public CadDocManagerReactor(
            IConcurrentReactorListenerHolder<IDocManagerReactor> reactorListenerHolder,
            IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
        {
            Guard.ThrowIf.Argument.IsNull(reactorListenerHolder, nameof(reactorListenerHolder));
            Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));

            _reactorListenerHolder = reactorListenerHolder;
            _cadEnvironmentFactory = cadEnvironmentFactory;
        }

        public void DocumentCreated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            // The interop environment is a struct, so it cannot be null; its IsInitialized flag is
            // checked instead, and an uninitialized value throws here before any listener runs.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // Checking first skips building an environment wrapper when nobody is listening.
            if (_reactorListenerHolder.NoListeners())
                return;

            // One wrapper is built per event and shared by all listeners of that event.
            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentCreated(environment, document);
        }

        public void DocumentToBeDestroyed(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentToBeDestroyed(environment, document);
        }

        public void DocumentDestroyed(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            string fileName)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            // Here the document is identified by file name rather than a cookie; only null is
            // rejected, so an empty name still reaches listeners.
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentDestroyed(environment, fileName);
        }

        public void DocumentLockModeChanged(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            IDocManagerReactorController reactorController,
            CadDocumentCookie document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            string commandName)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(reactorController, nameof(reactorController));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            // Every reference argument is required here, the command name included; the three lock
            // modes are values and pass through unchecked.
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentLockModeChanged(
                    environment,
                    reactorController,
                    document,
                    myPreviousMode,
                    myCurrentMode,
                    currentMode,
                    commandName);
        }

        public void DocumentToBeActivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDocumentCookie documentActivating)
        {
            // The activation callbacks check only the environment; the document cookie reaches
            // listeners as received, null included.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentToBeActivated(environment, documentActivating);
        }

        public void DocumentToBeDeactivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDocumentCookie documentActivated)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentToBeDeactivated(environment, documentActivated);
        }

        public void DocumentActivationModified(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            bool activation)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentActivationModified(environment, activation);
        }

        public void DocumentActivated(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDocumentCookie document)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

            if (_reactorListenerHolder.NoListeners())
                return;

            CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);
            foreach (IDocManagerReactor docManagerReactor in _reactorListenerHolder.GetListeners())
                docManagerReactor.DocumentActivated(environment, document);
        }
    }
}
