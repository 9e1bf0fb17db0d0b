/*
 * Holds one busy flag that only one caller can claim at a time, handing the claim out as a
 * disposable scope whose disposal clears the flag again. Claiming and clearing both raise
 * IsBusyChanged.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.Project
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentProjectManagerBusyIndicator : IConcurrentProjectManagerBusyIndicator
    {
        private const long NotBusy = 0L;
        private const long Busy = 1L;
        /// <summary>
        /// Holds only NotBusy or Busy and is read and written only through Interlocked.
        /// </summary>
        private long _isBusy;

        public event EventHandler? IsBusyChanged;

        public bool IsProjectManagerBusy()
        {
            return Interlocked.Read(ref _isBusy) == Busy;
        }

        public bool TrySetProjectManagerBusy([MaybeNullWhen(false)] out IDisposable projectManagerBusyScope)
        {
            // Atomically swaps NotBusy for Busy; if the flag was already Busy, another holder owns
            // the claim, and this caller gets false and a null scope.
            if (Interlocked.CompareExchange(ref _isBusy, Busy, NotBusy) != NotBusy)
            {
                projectManagerBusyScope = null;
                return false;
            }

            projectManagerBusyScope = new ProjectManagerBusyScope(this);

            try
            {
                // If a handler throws, the scope is disposed so the flag does not stay Busy, and
                // the exception is rethrown; handlers then see a second change notification.
                IsBusyChanged?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
                projectManagerBusyScope.Dispose();
                throw;
            }

            return true;
        }

        private void SetProjectManagerNotBusy()
        {
            // The flag is cleared before the event is raised, so handlers already read not busy.
            Interlocked.Exchange(ref _isBusy, NotBusy);
            IsBusyChanged?.Invoke(this, EventArgs.Empty);
        }

        private sealed class ProjectManagerBusyScope : Disposable
        {
            private readonly ConcurrentProjectManagerBusyIndicator _parent;

            public ProjectManagerBusyScope(ConcurrentProjectManagerBusyIndicator parent)
            {
                Guard.ThrowIf.Argument.IsNull(parent);
                _parent = parent;
            }

            /// <summary>
            /// The only caller of SetProjectManagerNotBusy, so releasing a scope is the only way
            /// the flag returns to NotBusy.
            /// </summary>
            protected override void FreeManagedResources() => _parent.SetProjectManagerNotBusy();
        }
    }
}
