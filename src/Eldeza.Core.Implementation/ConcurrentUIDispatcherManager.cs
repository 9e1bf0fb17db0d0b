using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Implementation
{
    /// <summary>
    /// Sends work to the dispatcher captured at start-up (the CAD main thread). Once disabled, work
    /// is dropped: calls return at once and their tasks are already complete.
    /// </summary>
    public sealed class ConcurrentUIDispatcherManager : IConcurrentUIDispatcherManager, IConcurrentUIDispatcherManagerController
    {
        private readonly Dispatcher _dispatcher;
        private volatile bool _isDisabled;

        public ConcurrentUIDispatcherManager(Dispatcher dispatcher)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            _dispatcher = dispatcher;
        }

        public void Invoke(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            if (_isDisabled)
            {
                return;
            }

            // On the UI thread itself the action runs in place, so a caller there cannot deadlock.
            if (_dispatcher.CheckAccess())
            {
                action();
                return;
            }

            _dispatcher.Invoke(action);
        }

        public Task InvokeAsync(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            if (_isDisabled)
            {
                return Task.CompletedTask;
            }

            return _dispatcher.InvokeAsync(action).Task;
        }

        public Task InvokeAsync(Func<Task> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            if (_isDisabled)
            {
                return Task.CompletedTask;
            }

            return _dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public void Disable()
        {
            _isDisabled = true;
        }
    }
}
