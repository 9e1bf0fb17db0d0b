using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Connection;

/// <summary>
/// Holds the repository read lock from construction until disposal.
/// </summary>
internal sealed class ReadLock : Disposable, IConnectionLock
{
    private readonly IRepositoryDataProvider _repositoryDataProvider;
    private readonly IDataProviderReadAccess _readAccess;

    internal ReadLock( IRepositoryDataProvider repositoryDataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( repositoryDataProvider, nameof( repositoryDataProvider ) );

        _repositoryDataProvider = repositoryDataProvider;
        _repositoryDataProvider.RwLock.EnterReadLock();
        SeqWriteNumber = _repositoryDataProvider.RwLock.SeqWriteNumber;
        _readAccess = repositoryDataProvider.GetReadAccess();
    }

    public IDataProviderReadAccess ReadAccess
    {
        get
        {
            ThrowIfDisposed();
            return _readAccess;
        }
    }

    /// <summary>
    /// Sequence number of the last write before the lock was taken.
    /// </summary>
    public int SeqWriteNumber { get; }

    protected override void FreeManagedResources()
    {
        _repositoryDataProvider.RwLock.ExitReadLock();
    }
}
