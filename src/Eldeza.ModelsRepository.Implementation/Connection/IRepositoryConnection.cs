/*
 * Defines the internal connection that hands out data-provider and transient-model read and write
 * accesses, upgrades itself to writing for a transaction, and can be terminated.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal enum UpgradeToWriteResult
{
    Success,
    WaitForLock,
    Failed
}

internal interface IRepositoryConnection : IRepositoryConnectionInterruptable, IDisposable
{
    Core.Container.ProjectScope.IProjectLocation ProjectLocation { get; }

    IDataProviderReadAccess ReadAccess();

    ITransientModelReadAccess TransientReadAccess();

    IDataProviderWriteAccess WriteAccess();

    ITransientModelWriteAccess TransientWriteAccess();

    /// <summary>
    /// RepositoryTransaction.Apply turns WaitForLock into RepositoryIsBusy and Failed into Failed.
    /// </summary>
    UpgradeToWriteResult UpgradeToWrite(TransactionInfo transactionInfo);

    void TerminateConnection();
}
