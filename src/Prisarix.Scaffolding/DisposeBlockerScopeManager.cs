using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// Keeps an object from being disposed while calls are inside it: each call opens a scope, which
    /// fails once the object is marked disposed; disposal waits until the open scopes are closed.
    /// </summary>
    public sealed class DisposeBlockerScopeManager
    {
        private readonly object _syncRoot = new();
        private int _openScopes;
        private bool _disposed;
        private TaskCompletionSource? _allScopesCompleted;

        public DisposeBlockerScope BeginDisposeBlockerScopeOrThrow()
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(DisposeBlockerScopeManager));
                }

                _openScopes++;
            }

            return new DisposeBlockerScope(this);
        }

        /// <summary>
        /// Marks the object disposed; false if it already was.
        /// </summary>
        public bool TryMarkDisposed()
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    return false;
                }

                _disposed = true;
                return true;
            }
        }

        public void WaitForAllScopesToComplete()
        {
            lock (_syncRoot)
            {
                while (_openScopes > 0)
                {
                    Monitor.Wait(_syncRoot);
                }
            }
        }

        public Task WaitForAllScopesToCompleteAsync()
        {
            lock (_syncRoot)
            {
                if (_openScopes == 0)
                {
                    return Task.CompletedTask;
                }

                _allScopesCompleted ??= new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                return _allScopesCompleted.Task;
            }
        }

        internal void EndScope()
        {
            TaskCompletionSource? completed = null;
            lock (_syncRoot)
            {
                if (--_openScopes == 0)
                {
                    Monitor.PulseAll(_syncRoot);
                    completed = _allScopesCompleted;
                    _allScopesCompleted = null;
                }
            }

            completed?.TrySetResult();
        }
    }
}
