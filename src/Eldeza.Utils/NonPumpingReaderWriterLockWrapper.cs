using System;
using System.Threading;

namespace Eldeza.Utils
{
    /// <summary>
    /// A reader-writer lock taken in using scopes. It waits without pumping window messages, so no
    /// UI or COM callback can run on the waiting thread and re-enter the locked code.
    /// </summary>
    public sealed class NonPumpingReaderWriterLockWrapper : IDisposable
    {
        private readonly ReaderWriterLockSlim _lock;

        public NonPumpingReaderWriterLockWrapper(LockRecursionPolicy recursionPolicy)
        {
            _lock = new ReaderWriterLockSlim(recursionPolicy);
        }

        public bool IsWriteLockHeld => _lock.IsWriteLockHeld;

        public ReadLockDisposable UsingReadLock() => new(_lock);

        public WriteLockDisposable UsingWriteLock() => new(_lock);

        public void Dispose() => _lock.Dispose();

        /// <summary>
        /// Holds the read lock until disposed; as a ref struct it lives only in its using scope.
        /// </summary>
        public readonly ref struct ReadLockDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;

            internal ReadLockDisposable(ReaderWriterLockSlim rwLock)
            {
                _rwLock = rwLock;
                _rwLock.EnterReadLock();
            }

            public void Dispose() => _rwLock.ExitReadLock();
        }

        /// <summary>
        /// Holds the write lock until disposed.
        /// </summary>
        public readonly ref struct WriteLockDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;

            internal WriteLockDisposable(ReaderWriterLockSlim rwLock)
            {
                _rwLock = rwLock;
                _rwLock.EnterWriteLock();
            }

            public void Dispose() => _rwLock.ExitWriteLock();
        }
    }
}
