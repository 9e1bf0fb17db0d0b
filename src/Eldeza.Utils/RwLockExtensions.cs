/*
 * Enters a read or write lock on a ReaderWriterLockSlim and returns a ref struct whose Dispose
 * exits that same lock, so a using statement pairs each enter with its exit. Because they are ref
 * structs, the handles live on the stack and cannot be boxed or kept in fields of classes.
 */
using System.Threading;

namespace Eldeza.Utils
{
    public static class RwLockExtensions
    {
        public static ReadLockDisposable UsingReadLock(this ReaderWriterLockSlim rwLock)
        {
            Guard.ThrowIf.Argument.IsNull(rwLock, nameof(rwLock));

            return new ReadLockDisposable(rwLock);
        }

        public static WriteLockDisposable UsingWriteLock(this ReaderWriterLockSlim rwLock)
        {
            Guard.ThrowIf.Argument.IsNull(rwLock, nameof(rwLock));

            return new WriteLockDisposable(rwLock);
        }

        public readonly ref struct WriteLockDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;

            public WriteLockDisposable(ReaderWriterLockSlim rwLock)
            {
                Guard.ThrowIf.Argument.IsNull(rwLock, nameof(rwLock));

                _rwLock = rwLock;
                // The lock is taken inside the constructor; if EnterWriteLock throws, no handle is
                // returned, so nothing will try to exit a lock that was never entered.
                _rwLock.EnterWriteLock();
            }

            public void Dispose()
            {
                _rwLock.ExitWriteLock();
            }
        }

        public readonly ref struct ReadLockDisposable
        {
            private readonly ReaderWriterLockSlim _rwLock;

            public ReadLockDisposable(ReaderWriterLockSlim rwLock)
            {
                Guard.ThrowIf.Argument.IsNull(rwLock, nameof(rwLock));

                _rwLock = rwLock;
                _rwLock.EnterReadLock();
            }

            public void Dispose()
            {
                _rwLock.ExitReadLock();
            }
        }
    }
}
