// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's context executor (an in-memory queue run by the host).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Sent actions wait in a queue until the host runs them (RunPending); executed actions run at
    /// once on the calling thread. Each run gets a fresh environment and ends in one of the three
    /// events. The host has one main thread: runs from several threads take turns, one at a time.
    /// </summary>
    public sealed class CadContextExecutor : ICadContextExecutor
    {
        private readonly CadApplication _application;
        private readonly ConcurrentQueue<CadEnvironmentAction> _pending = new();
        private readonly object _mainThread = new();

        public CadContextExecutor(CadApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public event Action<ActionDoneEventArgs>? ActionDone;

        public event Action<ActionFailedEventArgs>? ActionFailed;

        public event Action<ActionCancelledEventArgs>? ActionCancelled;

        public int PendingCount => _pending.Count;

        public void Send(CadEnvironmentAction action)
        {
            ArgumentNullException.ThrowIfNull(action);
            _pending.Enqueue(action);
        }

        public void Execute(CadEnvironmentAction action, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(action);

            // The main thread is waited for as the host's dispatcher waits: a cancelled token ends the wait.
            var entered = false;
            while (!entered && !cancellationToken.IsCancellationRequested)
            {
                entered = Monitor.TryEnter(_mainThread, 50);
            }

            if (!entered)
            {
                ActionCancelled?.Invoke(new ActionCancelledEventArgs(action));
                return;
            }

            try
            {
                Run(action);
            }
            finally
            {
                Monitor.Exit(_mainThread);
            }
        }

        /// <summary>
        /// The host's idle loop: runs the actions queued so far, including ones resent while
        /// running, and returns how many ran.
        /// </summary>
        public int RunPending()
        {
            var count = 0;
            while (_pending.TryDequeue(out var action))
            {
                Run(action);
                count++;
            }

            return count;
        }

        private void Run(CadEnvironmentAction action)
        {
            try
            {
                lock (_mainThread)
                {
                    action(_application.CreateEnvironment());
                }
            }
            catch (Exception exception)
            {
                ActionFailed?.Invoke(new ActionFailedEventArgs(action, exception));
                return;
            }

            ActionDone?.Invoke(new ActionDoneEventArgs(action));
        }
    }
}
