/*
 * Holds the provider's write lock for its whole lifetime: the constructor enters the lock and
 * takes read and write accesses, and disposal commits the transaction and exits the lock. The
 * corruption flag is sampled once, right after the lock is entered, and a repository that was
 * corrupted at that point is never committed.
 */
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed class WriteLock : Disposable, IConnectionLock
{
    private readonly IDataProviderReadAccess    _readAccess;
    private readonly IDataProviderWriteAccess   _writeAccess;
    private readonly IRepositoryDataProvider    _repositoryDataProvider;
    private readonly TransactionInfo             _transactionInfo;
    private readonly bool                        _repositoryWasCorrupted;

    internal WriteLock( IRepositoryDataProvider repositoryDataProvider, TransactionInfo transactionInfo )
    {
        Guard.ThrowIf.Argument.IsNull( repositoryDataProvider, nameof( repositoryDataProvider ) );

        _repositoryDataProvider = repositoryDataProvider;
        _transactionInfo        = transactionInfo;

        _repositoryDataProvider.RwLock.EnterWriteLock();
        _repositoryWasCorrupted = _repositoryDataProvider.IsRepositoryCorrupted();
        _readAccess = repositoryDataProvider.GetReadAccess();
        _writeAccess = repositoryDataProvider.GetWriteAccess();
    }

    public IDataProviderReadAccess ReadAccess
    {
        get
        {
            // These accessors throw once the lock is disposed, because the lock no longer guards
            // the accesses then.
            ThrowIfDisposed();
            return _readAccess;
        }
    }

    public IDataProviderWriteAccess WriteAccess
    {
        get
        {
            ThrowIfDisposed();
            return _writeAccess;
        }
    }

    protected override void FreeManagedResources()
    {
        try
        {
            if( !_repositoryWasCorrupted ) _writeAccess.CommitTransaction( _transactionInfo );
        }
        finally
        {
            // Placed in finally so that a throwing commit still releases the lock.
            _repositoryDataProvider.RwLock.ExitWriteLock();
        }
    }

    public int SeqWriteNumber
    {
        get
        {
            ThrowIfDisposed();
            // Read from the provider's lock each time rather than stored, so it reflects the
            // lock's current value.
            return _repositoryDataProvider.RwLock.SeqWriteNumber;
        }
    }
}
