using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Connection;

/// <summary>
/// Read-only connection to an external repository's data provider: it holds the read lock until it
/// is terminated or disposed, is never upgraded to write and belongs to no connections manager.
/// </summary>
internal sealed class ExternalRepositoryConnection : Disposable, IRepositoryConnection
{
    private readonly IRepositoryDataProvider _dataProvider;
    private          ReadLock?               _readLock;

    public ExternalRepositoryConnection( IRepositoryDataProvider dataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( dataProvider, nameof( dataProvider ) );

        _dataProvider = dataProvider;
        _readLock     = new ReadLock( dataProvider );
    }

    public Core.Container.ProjectScope.IProjectLocation ProjectLocation => _dataProvider.ProjectLocation;

    public bool HasPendingWriters => _dataProvider.RwLock.HasPendingWriters;

    /// <summary>
    /// An external repository is closed only by its owner, which disposes its connections first.
    /// </summary>
    public bool RepositoryToBeClosed => false;

    public IDataProviderReadAccess ReadAccess()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Variable.IsNull( _readLock, "The connection has been terminated" );
        return _readLock.ReadAccess;
    }

    public ITransientModelReadAccess TransientReadAccess()
    {
        ThrowIfDisposed();
        return _dataProvider.TransientModel;
    }

    public IDataProviderWriteAccess WriteAccess() =>
        throw new InvalidOperationException( "An external repository connection is read-only" );

    public ITransientModelWriteAccess TransientWriteAccess() =>
        throw new InvalidOperationException( "An external repository connection is read-only" );

    public UpgradeToWriteResult UpgradeToWrite( TransactionInfo transactionInfo ) => UpgradeToWriteResult.Failed;

    public void TerminateConnection()
    {
        _readLock?.Dispose();
        _readLock = null;
    }

    protected override void FreeManagedResources()
    {
        TerminateConnection();
    }
}
