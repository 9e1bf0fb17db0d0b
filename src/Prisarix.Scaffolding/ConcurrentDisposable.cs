using System;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// A disposable whose members open a dispose blocker scope: Dispose marks the object disposed,
    /// waits until the open scopes close, then frees its resources. A scope cannot be opened after
    /// disposal has begun.
    /// </summary>
    public abstract class ConcurrentDisposable : IDisposable
    {
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager = new();

        public void Dispose()
        {
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }

            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            FreeManagedResources();
            GC.SuppressFinalize(this);
        }

        protected IDisposable BeginDisposeBlockerScopeOrThrow() => _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        protected abstract void FreeManagedResources();
    }
}
