using System;
using System.Threading;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// The dispose pattern: the first Dispose frees managed, then unmanaged resources; later calls do
    /// nothing. Members of a disposed object call ThrowIfDisposed; while its resources are freed
    /// the object is not yet disposed, so the freeing may read its own members.
    /// </summary>
    public abstract class BaseDisposable : IDisposable
    {
        private int _disposeStarted;
        private int _disposed;

        protected bool IsDisposed => Volatile.Read(ref _disposed) != 0;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposeStarted, 1) != 0)
            {
                return;
            }

            try
            {
                FreeManagedResources();
            }
            finally
            {
                FreeUnmanagedResources();
                Volatile.Write(ref _disposed, 1);
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the objects this one owns; a type that owns none keeps this default.
        /// </summary>
        protected virtual void FreeManagedResources()
        {
            // Owns no managed resources unless a derived type says otherwise.
        }

        /// <summary>
        /// Releases what lives outside this object (handles, registrations in other objects).
        /// </summary>
        protected virtual void FreeUnmanagedResources()
        {
            // Holds no outside resources unless a derived type says otherwise.
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }
    }
}
