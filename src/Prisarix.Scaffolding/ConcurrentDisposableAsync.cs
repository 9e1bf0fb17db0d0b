using System;
using System.Threading.Tasks;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// The asynchronous ConcurrentDisposable: DisposeAsync marks the object disposed, waits for the
    /// open dispose blocker scopes, then frees its resources asynchronously.
    /// </summary>
    public abstract class ConcurrentDisposableAsync : IAsyncDisposable
    {
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager = new();

        public async ValueTask DisposeAsync()
        {
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }

            await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
            await FreeManagedResourcesAsync().ConfigureAwait(false);
            GC.SuppressFinalize(this);
        }

        protected IDisposable BeginDisposeBlockerScopeOrThrow() => _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        protected abstract ValueTask FreeManagedResourcesAsync();
    }
}
