/*
 * Decides whether the CAD application may quit when a quit is requested. BeginQuit lets the quit
 * go ahead only when no preparation is running and every listener allows it. Otherwise it vetoes
 * the quit and asks each listener in turn to prepare. If all of them succeed, it sends the quit
 * command again. The volatile flag stops a second quit request from starting a parallel
 * preparation while one is still being awaited.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors
{
    using System;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Threading.Tasks;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.EventBroker;
    using Eldeza.Notification;
    using Infrastructure.Model.Exceptions;
    using Prisarix.CadInterop.Reactors.ApplicationReactors;

    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadQuitReactor : ICadQuitReactor
    {
        private const string QuitCommand = "_quit";

        private readonly IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.QuitReactors.IQuitReactorListener> _reactorListenerHolder;
        private readonly IConcurrentCadCommandLineManager _commandLineManager;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IConcurrentEventPublisher _eventPublisher;

        /// <summary>
        /// True only while a preparation pass is being awaited; during that time every quit request
        /// is vetoed and then ignored.
        /// </summary>
        private volatile bool _isPrepareForQuitRunning = false;

        public CadQuitReactor(
            IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.QuitReactors.IQuitReactorListener> reactorListenerHolder,
            IConcurrentCadCommandLineManager commandLineManager,
            IConcurrentExceptionLogger exceptionLogger,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(reactorListenerHolder, nameof(reactorListenerHolder));
            Guard.ThrowIf.Argument.IsNull(commandLineManager, nameof(commandLineManager));
            Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            _reactorListenerHolder = reactorListenerHolder;
            _commandLineManager = commandLineManager;
            _exceptionLogger = exceptionLogger;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Being async void, everything before the first await runs synchronously for the caller,
        /// so the veto decision is made before it returns; callers cannot await the preparation or
        /// observe its exceptions.
        /// </summary>
        public async void BeginQuit(IQuitReactorController quitReactorController)
        {
            Guard.ThrowIf.Argument.IsNull(quitReactorController, nameof(quitReactorController));

            // Check if ALL listeners allow to quit
            if (_isPrepareForQuitRunning == false
                && _reactorListenerHolder.GetListeners().All(listener => listener.IsQuitAllowed()))
            {
                return;
            }

            // The veto is placed before any await, so it is in effect when BeginQuit returns to
            // the CAD caller.
            quitReactorController.Veto();

            if (_isPrepareForQuitRunning)
            {
                return;
            }

            _isPrepareForQuitRunning = true;
            var isCadShouldBeClosed = await TryPrepareForQuitAsync().ConfigureAwait(continueOnCapturedContext: false);
            // Cleared whether preparation succeeded or failed, so a later quit request can start a
            // new pass.
            _isPrepareForQuitRunning = false;

            if (isCadShouldBeClosed)
            {
                // The trailing newline ends the command so that it is executed; nothing is sent
                // when any listener reported failure.
                _commandLineManager.TrySendStringToExecute(QuitCommand + "\n", true, false, false);
            }
        }

        /// <summary>
        /// Asks listeners one at a time in holder order. For example, with A, B and C where B
        /// fails, C is never asked and false is returned after the warning. A listener that throws
        /// is only logged and the loop moves on, so the exception does not block the quit. With no
        /// listeners the result is true.
        /// </summary>
        private async Task<bool> TryPrepareForQuitAsync()
        {
            foreach (var listener in _reactorListenerHolder.GetListeners())
            {
                try
                {
                    var preparationResult = await listener.TryPrepareForQuitAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (preparationResult.IsSuccess == false)
                    {
                        _eventPublisher.PublishNotification(preparationResult.GetError(), NotificationLevel.Warning);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    _exceptionLogger.Post(ex);
                }
            }

            return true;
        }
    }
}
