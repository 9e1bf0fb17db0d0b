using System;
using System.Threading;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The repository read/write lock.
/// </summary>
public sealed class RepositoryReaderWriterLock : Prisarix.Scaffolding.Disposable, IRepositoryReaderWriterLock
{
    private int _seqWriteNumber;
    private readonly ReaderWriterLockSlim _rwLock;

    /// <summary>
    /// With recursion enabled, one thread can nest read locks. The checks below still forbid a read
    /// inside a write and a write inside any lock.
    /// </summary>
    public RepositoryReaderWriterLock() =>
        _rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    protected override void FreeManagedResources()
    {
        _rwLock.Dispose();
    }

    /// <summary>
    /// Positive number that increments when exiting write lock.
    /// </summary>
    public int SeqWriteNumber
    {
        get
        {
            ThrowIfDisposed();
            // The field is read without taking the lock.
            return _seqWriteNumber;
        }
        private set
        {
            // it's OK because of the write mode.
            _seqWriteNumber = value;
        }
    }

    /// <summary>
    /// Enter read lock.
    /// </summary>
    public void EnterReadLock()
    {
        ThrowIfDisposed();

        // Recursion support would otherwise let a thread that holds the write lock also take a
        // read lock.
        if (_rwLock.IsWriteLockHeld)
        {
            throw new InvalidOperationException("Read lock while write lock");
        }

        _rwLock.EnterReadLock();
    }

    /// <summary>
    /// Exit read lock.
    /// </summary>
    public void ExitReadLock()
    {
        ThrowIfDisposed();
        _rwLock.ExitReadLock();
    }

    /// <summary>
    /// Enter write lock.
    /// </summary>
    public void EnterWriteLock()
    {
        ThrowIfDisposed();

        // Rejects a second write lock and any upgrade from a read lock.
        if (_rwLock.IsWriteLockHeld || _rwLock.IsReadLockHeld)
        {
            throw new InvalidOperationException("Write lock while read or write lock");
        }

        _rwLock.EnterWriteLock();
        // Done while the write lock is held, so only one thread changes the counter at a time. It
        // counts once per write session.
        SeqWriteNumber++;
    }

    /// <summary>
    /// Exit write lock.
    /// </summary>
    public void ExitWriteLock()
    {
        ThrowIfDisposed();
        _rwLock.ExitWriteLock();
    }

    /// <summary>
    /// Shows if there is some thread that waits entering write lock.
    /// </summary>
    public bool HasPendingWriters
    {
        get
        {
            ThrowIfDisposed();
            // Counts only threads blocked waiting, not the thread that currently holds the lock.
            return _rwLock.WaitingWriteCount > 0;
        }
    }
}
