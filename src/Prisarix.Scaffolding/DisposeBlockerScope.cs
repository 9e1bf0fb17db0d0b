using System;
using System.Threading;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// One call inside an object guarded by <see cref="DisposeBlockerScopeManager"/>: disposing it
    /// closes the scope once, however often it is disposed.
    /// </summary>
    public sealed class DisposeBlockerScope : IDisposable
    {
        private DisposeBlockerScopeManager? _owner;

        internal DisposeBlockerScope(DisposeBlockerScopeManager owner)
        {
            _owner = owner;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _owner, null)?.EndScope();
        }
    }
}
