using Eldeza.Container;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Connection;

/// <summary>
/// Connection to a repository's data provider: a read connection holds the read lock, a write
/// connection (or one upgraded to write) the write lock, until it is terminated or disposed. On
/// disposal it runs the cleanup action it was given.
/// </summary>
internal sealed class RepositoryConnection : Disposable, IRepositoryConnection
{
    private readonly ILifetime                    _repositoryLifetime;
    private readonly IRepositoryDataProvider      _dataProvider;
    private readonly Action<RepositoryConnection> _cleanupAction;
    private          ReadLock?                    _readLock;
    private          WriteLock?                   _writeLock;

    public RepositoryConnection( ILifetime repositoryLifetime, IRepositoryDataProvider dataProvider,
        ConnectionSpecifier connectionSpecifier, Action<RepositoryConnection> cleanupAction )
    {
        Guard.ThrowIf.Argument.IsNull( repositoryLifetime, nameof( repositoryLifetime ) );
        Guard.ThrowIf.Argument.IsNull( dataProvider, nameof( dataProvider ) );
        Guard.ThrowIf.Argument.IsNull( cleanupAction, nameof( cleanupAction ) );

        _repositoryLifetime = repositoryLifetime;
        _dataProvider       = dataProvider;
        _cleanupAction      = cleanupAction;

        if( connectionSpecifier.ConnectionType == ConnectionType.Write )
            _writeLock = new WriteLock( dataProvider, connectionSpecifier.TransactionInfo );
        else
            _readLock = new ReadLock( dataProvider );
    }

    public Core.Container.ProjectScope.IProjectLocation ProjectLocation => _dataProvider.ProjectLocation;

    public bool HasPendingWriters => _dataProvider.RwLock.HasPendingWriters;

    public bool RepositoryToBeClosed => _repositoryLifetime.IsDisposing;

    public IDataProviderReadAccess ReadAccess()
    {
        ThrowIfDisposed();
        if( _writeLock is not null )
            return _writeLock.ReadAccess;

        Guard.ThrowIf.Variable.IsNull( _readLock, "The connection has been terminated" );
        return _readLock.ReadAccess;
    }

    public IDataProviderWriteAccess WriteAccess()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Variable.IsNull( _writeLock, "The connection holds no write lock" );
        return _writeLock.WriteAccess;
    }

    public ITransientModelReadAccess TransientReadAccess()
    {
        ThrowIfDisposed();
        return _dataProvider.TransientModel;
    }

    public ITransientModelWriteAccess TransientWriteAccess()
    {
        ThrowIfDisposed();
        return _dataProvider.TransientModel;
    }

    /// <summary>
    /// Trades the read lock for the write lock. A write made by another connection since the read
    /// lock was taken leaves the connection without a lock and asks the caller to retry.
    /// </summary>
    public UpgradeToWriteResult UpgradeToWrite( TransactionInfo transactionInfo )
    {
        ThrowIfDisposed();
        if( _writeLock is not null )
            return UpgradeToWriteResult.Success;
        if( _readLock is null || _dataProvider.IsRepositoryCorrupted() )
            return UpgradeToWriteResult.Failed;

        int readSeqWriteNumber = _readLock.SeqWriteNumber;
        TerminateConnection();
        if( _dataProvider.RwLock.SeqWriteNumber != readSeqWriteNumber )
            return UpgradeToWriteResult.WaitForLock;

        _writeLock = new WriteLock( _dataProvider, transactionInfo );
        return UpgradeToWriteResult.Success;
    }

    /// <summary>
    /// Releases the lock the connection holds; a write lock commits its transaction.
    /// </summary>
    public void TerminateConnection()
    {
        _readLock?.Dispose();
        _readLock = null;
        _writeLock?.Dispose();
        _writeLock = null;
    }

    protected override void FreeManagedResources()
    {
        try
        {
            TerminateConnection();
        }
        finally
        {
            _cleanupAction( this );
        }
    }
}
